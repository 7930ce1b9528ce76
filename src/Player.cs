/*
 * Holds the player's money, item and skill slots and event flags, and sets up a new run from
 * stored difficulty and job settings. InitSetting reads those settings, grants the job's starter
 * object through PlayerObjManager, and reports the choices to StatisticsManager. Money and HP
 * changes are also reported to StatisticsManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;

[System.Serializable]
public class Player : Character
{
	public PlayerObjContainer playerItems = new PlayerObjContainer(Defs.PLAYER_ITEM_MAX, new Item());
	public PlayerObjContainer playerSkills = new PlayerObjContainer(Defs.PLAYER_SKILL_MAX, new Skill());

	//イベントのフラグ
	public List<Defs.EVENT_FLAG> eventFlags = new List<Defs.EVENT_FLAG>();

	public Player()
	{
		this.Money = 100;
	}

	public int Money { get; private set; }
	public Defs.DIFFICULTY_TYPE Difficulty { get; private set; }
	public Defs.JOB_TYPE Job { get; private set; }

	//難易度、職業選択をキャッシュから取得し、スタート時の聖遺物を設定する
	public void InitSetting()
	{
		Debug.Log("[InitSetting]");
		StatisticsManager.ClearAllData();

		//キャッシュから取得
		Difficulty = (Defs.DIFFICULTY_TYPE)PlayerPrefs.GetInt("SETTING_DIFFICULTY", 0);
		Job = (Defs.JOB_TYPE)PlayerPrefs.GetInt("SETTING_JOB", 0);

		//選択した職業に応じて初期所持アイテムを決定し、獲得する
		PlayerObj obj; //Item型変数に収まるもの(全て)

		var relicData = Resources.Load<RelicData>("RelicData");
		Debug.Log(Job);
		switch (Job)
		{
			case Defs.JOB_TYPE.warrior:
				obj = new Relic(relicData.RelicParameterList[(int)Defs.RELICS.warrior]);
				break;

			case Defs.JOB_TYPE.rogue:
				obj = new Relic(relicData.RelicParameterList[(int)Defs.RELICS.rogue]);
				Debug.Log(obj);
				break;
			case Defs.JOB_TYPE.priest:
				obj = new Relic(relicData.RelicParameterList[(int)Defs.RELICS.priest]);

				break;
			case Defs.JOB_TYPE.tourist:

				var itemData = Resources.Load<ItemData>("ItemData");
				obj = new Item(itemData.ItemParameterList[3]);

				break;
			// Any job outside the four handled here throws, so a new JOB_TYPE needs its own case.
			default: throw new System.InvalidOperationException("Unknown job: " + Job);
		}
		PlayerObjManager objManager = GameObject.Find("Managers").GetComponent<PlayerObjManager>();
		objManager.AddStarter(obj, this);

		Debug.Log("[Difficulty]" + Difficulty + ", [Job]" + Job);
		StatisticsManager.SetDifficulty(Difficulty);
		StatisticsManager.SetJob(Job);
	}

	public void ChangeMoney(int val)
	{
		// Statistics receive the requested amount before clamping. Spending more than the player
		// holds records the full value while Money stops at 0, and a change of 0 goes to GoldUsed.
		Money += val;
		if (val > 0)
		{
			StatisticsManager.GoldEarned(val);
		}
		else
		{
			StatisticsManager.GoldUsed(-val);
		}
		Money = Mathf.Max(Money, 0);    // 現在値が0より小さくならないように
	}

#region スキル・アイテムに関する処理
	public bool canActivateSkill(int button_num)
	{
		// A skill needs canAct, no silence effect, a filled slot, and a passing canActivate check
		// on the skill itself.
		if (!canAct()) return false;
		foreach (Effect eff in GetEffects()) {
			if (eff.effecttype == Defs.EFFECTS.silence) {
				return false;
			}
		}

		//クールダウン・制限ターン中
		if (!playerSkills.Items[button_num].IsValid() || !((Skill)playerSkills.Items[button_num]).canActivate())
			return false;

		return true;
	}

	public bool canActivateItem(int button_num)
	{
		//アイテム欄は破棄するまでクールダウンも制限ターンもない
		//空欄のアイテムボタンは使用不可
		if (!playerItems.Items[button_num].IsValid()) return false;


		return true;
	}

	//↑の事前判定処理をしてからの発動時のアサーション的な
	public Item GetItem(int num)
	{
		// Callers are expected to check canActivateItem or canActivateSkill first, and the cast
		// throws if the slot holds another type.
		return (Item)playerItems.Items[num];
	}

	public Skill GetSkill(int num)
	{
		return (Skill)playerSkills.Items[num];
	}
#endregion

	public void OnLoad()
	{
		NotifyChange();
	}

	public override void ChangeHP(int val, Defs.DAMAGE_TYPE damageType)
	{
		// Damage is capped at remaining HP and recorded before base.ChangeHP applies it.
		StatisticsManager.DamageTaken(Mathf.Min(-val, GetHP()));

		base.ChangeHP(val, damageType);
	}
}
