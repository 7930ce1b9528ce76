/*
 * Builds a battle enemy from its parameter record, scaling base stats down on normal difficulty,
 * and chooses the attack it will use next. DecideNextAttack picks, in priority order, the
 * turn-limit status change attack, an attack reserved by the previous one, or a weighted random
 * attack that is off cooldown. NextAttack then feeds CreateAttack and GetNextAttackDamageBase.
 * OnAttack and CountUpSkillTimers keep the cooldowns that the random pick filters on. Only the
 * attack list, ID and BaseRank are serialized, and the parameter record is reloaded by ID.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime;
using System.Runtime.Serialization;
using System.Linq;

[System.Serializable]
public class EnemyAttackData
{
	public AttackParameter attackParameter;
	public int frequency;   //攻撃の頻度
	public int coolDownMax;  //スキルに設定されたクールダウン値
	public int coolDownRemain; //現在のクールダウン値

	public EnemyAttackData(AttackParameter attack, int freq, int coolDown)
	{
		this.attackParameter = attack;
		this.frequency = freq;
		this.coolDownMax = coolDown;
		this.coolDownRemain = 0;
	}
}

[System.Serializable]
public class Enemy : Character, ISerializable
{
	List<EnemyAttackData> enemyAttackData;
	EnemyParameter enemyParameter;
	/// <summary>
	/// Attack ID chained by the last chosen attack; 0 means no reservation.
	/// </summary>
	int reservedAttackData; //予約された攻撃スキルのID
	/// <summary>
	/// Index into enemyAttackData, not an attack ID.
	/// </summary>
	int nextAttackID; //次に使うスキルのID

	#region Getter, Setter

	public string Name
	{
		get { return enemyParameter.Name; }
	}
	public int Rank
	{
		get { return enemyParameter.Rank; }
	}
	public int BaseRank { get; private set; }
	public Defs.ENEMY_STATUS_CHANGE_TYPE StatusChangeType
	{
		get { return enemyParameter.StatusChangeType; }
	}
	public Defs.RARITY Rarity
	{
		get { return enemyParameter.Rarity; }
	}
	public int ID { get; private set; }
	public AttackParameter NextAttack
	{
		get { return enemyAttackData[nextAttackID].attackParameter; }
	}

	/// <summary>
	/// The base value is read from the enemyParameter field, not from param, so that field must be
	/// set first; param only supplies the nerf type. Integer math truncates, so HP 55 with
	/// balanced_20 gives 44.
	/// </summary>
	private int CalcBaseHP(EnemyParameter param, bool isNormal)
	{
		int retHp = enemyParameter.HP;
		if (false == isNormal) return retHp;

		if (param.NerfType == Defs.ENEMY_NERF_TYPE.decrease_balanced_20) retHp = retHp * 80 / 100;

		return retHp;
	}

	private int CalcBaseATK(EnemyParameter param, bool isNormal)
	{
		int retAtk = enemyParameter.Atk;
		if (false == isNormal) return retAtk;

		if (param.NerfType == Defs.ENEMY_NERF_TYPE.decrease_attack_20) retAtk = retAtk * 80 / 100;
		if (param.NerfType == Defs.ENEMY_NERF_TYPE.decrease_balanced_20) retAtk = retAtk * 80 / 100;

		return retAtk;
	}

	/// <summary>
	/// NerfType holds a single value, so at most one of these cuts applies. For example, DEF 15
	/// with decrese_defence_30 gives 10.
	/// </summary>
	private int CalcBaseDEF(EnemyParameter param, bool isNormal)
	{
		int retDef = enemyParameter.Def;
		if (false == isNormal) return retDef;

		if (param.NerfType == Defs.ENEMY_NERF_TYPE.decrease_balanced_20) retDef = retDef * 80 / 100;
		if (param.NerfType == Defs.ENEMY_NERF_TYPE.decrease_defence_50) retDef = retDef * 50 / 100;
		if (param.NerfType == Defs.ENEMY_NERF_TYPE.decrese_defence_30) retDef = retDef * 70 / 100;

		return retDef;
	}
	#endregion

	#region 初期化
	public Enemy(EnemyParameter enemyParam, int baseRank)
	{
		enemyParameter = enemyParam;
		ID = enemyParameter.ID;

		bool isNormalDifficulty = GameObject.Find("Managers").GetComponent<PlayerManager>().GetPlayer().Difficulty == Defs.DIFFICULTY_TYPE.normal;
		characterStatus.SetData(CalcBaseHP(enemyParameter, isNormalDifficulty),
			 CalcBaseATK(enemyParameter, isNormalDifficulty),
			 CalcBaseDEF(enemyParameter, isNormalDifficulty));

		BaseRank = baseRank;

		enemyAttackData = new List<EnemyAttackData>();
		AttackData attackData = Resources.Load<AttackData>("AttackData");
		// AttackPattern, AttackPatternFrequency and AttackPatternCoolDown are read as parallel
		// arrays by index, so the last two must be at least as long as the first.
		for (int i = 0; i < enemyParameter.AttackPattern.Length; i++)
		{
			var attack = attackData.AttackParameterList[(int)enemyParameter.AttackPattern[i]];

			enemyAttackData.Add(new EnemyAttackData(attack,
				enemyParameter.AttackPatternFrequency[i],
				enemyParameter.AttackPatternCoolDown[i])
			);
		}

		//ステータス変更スキルを追加
		enemyAttackData.Add(new EnemyAttackData(attackData.AttackParameterList[(int)Defs.ATTACKS.GetSerious], 0, 0));

		// The GetSerious entry added just above must stay last. With frequency 0 the weighted pick
		// never lands on it, and IsTurnLimit selects it by index Count - 1. This call needs the
		// Managers object and its BattleManager.
		DecideNextAttack();

		// DaMoul starts with a permanent aura.
		if (this.ID == (int)Defs.ENEMYS.DaMoul)
		{
			AddSkillEffect(new Effect(Defs.EFFECTS.DarkLordAura ,0, 1));
		}
	}

	#endregion

	#region シリアライズ制御

	/// <summary>
	/// Rebuilds the enemy from saved data, so ID must index EnemyParameterList. nextAttackID and
	/// reservedAttackData are not stored and start at 0.
	/// </summary>
	private Enemy(SerializationInfo info, StreamingContext context)
	{
		enemyAttackData = (List<EnemyAttackData>)info.GetValue("enemyAttackData", typeof(List<EnemyAttackData>));
		ID = info.GetInt32("ID");

		BaseRank = info.GetInt32("BaseRank");
		EnemyData enemyData = Resources.Load<EnemyData>("EnemyData");
		enemyParameter = enemyData.EnemyParameterList[ID];
		characterStatus.SetData(enemyParameter.HP, enemyParameter.Atk, enemyParameter.Def);
	}

	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue("enemyAttackData", enemyAttackData);
		info.AddValue("ID", ID);
		info.AddValue("BaseRank", BaseRank);
	}
	#endregion


	#region スキル動作制御
	/// <summary>
	/// Returns true when the status change attack is due. With a limit of 5 (10 for Special
	/// rarity), turn 5 fires only at full HP, turn 10 only above half HP, and turns 15, 20 and
	/// later multiples always fire.
	/// </summary>
	bool IsTurnLimit()
	{
		BattleManager battleManager = GameObject.Find("Managers").GetComponent<BattleManager>();
		int turnNum = battleManager.TurnNum;
		int turnLimit = Rarity == Defs.RARITY.Special ? 10 : 5; //スペシャルは時間制限を厳しくする
		if (turnNum == turnLimit)
		{
			if (this.GetHP() == this.GetHPMax()) return true;
		}
		else if (turnNum == turnLimit * 2)
		{
			if (this.GetHP() > this.GetHPMax() * 0.5f) return true;
		}
		else if (turnNum > 0 && turnNum % turnLimit == 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 次に使用するスキル(攻撃)を決定する（処理の進行にともない変化する効果は適宜更新）
	/// 攻撃後にプレイヤーのターンが挟まれることがない場合はこのメソッドは呼ばれない
	/// </summary>
	public void DecideNextAttack()
	{
		bool isSilenced = IsEffect(Defs.EFFECTS.silence);

		//このターンに強制で使用するスキルが優先的に選択される
		var reservedAttacks = enemyAttackData.Where(x => x.attackParameter.ID == this.reservedAttackData && (x.attackParameter.EnableOnSilence || !isSilenced)).ToList();
		// The turn limit beats a reservation, and a reservation beats the random pick. A reserved
		// attack ignores cooldown but is skipped while silenced unless it can be used under
		// silence.
		if (IsTurnLimit())
		{
			this.nextAttackID = enemyAttackData.Count - 1;
		}
		else if (reservedAttackData != 0 && reservedAttacks.Count > 0)
		{
			nextAttackID = enemyAttackData.IndexOf(reservedAttacks[0]);
		}
		else
		{
			//ステータス禁止スキルかつ沈黙状態の場合そのスキルが選ばれなくなるメソッド
			DecideNextAttackNormal();
		}
		// Every call overwrites the reservation with the chosen attack's follow-up, so a
		// reservation that could not be honoured is lost.
		reservedAttackData = NextAttack.NextAttackData;
	}


	//予約スキル以外が選ばれる場合のメソッド
	public void DecideNextAttackNormal()
	{
		bool isSilenced = IsEffect(Defs.EFFECTS.silence);

		//使用可能(クールタイムが０)なスキルを抽出し、
		var validAttacks = enemyAttackData.Where(x => x.coolDownRemain == 0 && (x.attackParameter.EnableOnSilence || !isSilenced)).ToList();

		//その中から決められた確率情報に応じてスキルを抽選する
		int frequencyTotal = validAttacks.Sum(x => x.frequency);
		// With valid frequencies 3 and 1 the total is 4: ran 0 to 2 picks the first attack and 3
		// picks the second. Zero-frequency entries are never picked. If nothing is valid,
		// Random.Range(0, 0) returns 0, the loop picks nothing, and nextAttackID keeps its old
		// value.
		int ran = Random.Range(0, frequencyTotal);
		foreach (var attack in validAttacks)
		{
			ran -= attack.frequency;
			if (ran < 0)
			{
				nextAttackID = enemyAttackData.IndexOf(attack);
				break;
			}
		}
	}

	/// <summary>
	/// 選ばれた攻撃のクールダウンを更新し、
	/// 次に使用可能になるまでのターン数を設定する
	/// </summary>
	public void OnAttack()
	{
		// This reads nextAttackID, so it must run before the next DecideNextAttack.
		var attack = enemyAttackData[nextAttackID];
		attack.coolDownRemain = attack.coolDownMax;
	}

	/// <summary>
	/// 各スキルのクールダウンを１減少させる
	/// </summary>
	public void CountUpSkillTimers()
	{
		enemyAttackData.ForEach(x => x.coolDownRemain = Mathf.Max(0, x.coolDownRemain - 1));
	}
	#endregion


	//攻撃生成
	public override Attack CreateAttack()
	{
		// The damage base is ATK times the attack's Power percent, truncated; for example, ATK 12
		// with Power 150 gives 18.
		int power = GetNextAttackDamageBase();

		bool isNormalDifficulty = GameObject.Find("Managers").GetComponent<PlayerManager>().GetPlayer().Difficulty == Defs.DIFFICULTY_TYPE.normal;

		List <Defs.ELEMENTS> elements = NextAttack.Element.ToList();
		// List.Remove drops only the first PENETRATION entry.
		if (isNormalDifficulty) elements.Remove(Defs.ELEMENTS.PENETRATION);

		return new Attack(power
			, elements
			, NextAttack.EffectToOpponent.ToList()
			, NextAttack.EffectToSelf.ToList()
			, NextAttack.Motion
			, NextAttack.Power > 0
		);
	}

	//予約された次の攻撃のダメージの素値を算出する
	public int GetNextAttackDamageBase()
	{
		//プレイヤーの回避時に使用する
		return (GetAtk() * NextAttack.Power) / 100;
	}


	//属性耐性取得
	public override int GetElementRegistValue(List<Defs.ELEMENTS> elements)
	{
		return RegistFunc.GetElementRegistValue(elements, this);
	}
	public override int GetEffectRegistValue(Effect effect)
	{
		return RegistFunc.GetRegistValue(GetEffectRegist(effect.effecttype));
	}
	/// <summary>
	/// Elements other than fire, ice and thunder count as Middle, and GetEffectRegist does the same
	/// for effects other than the four it lists.
	/// </summary>
	public Defs.REGIST_STRENGTH GetElementRegist(Defs.ELEMENTS element)
	{
		switch(element)
		{
			case Defs.ELEMENTS.FIRE: return enemyParameter.RegistStrength_Fire;
			case Defs.ELEMENTS.ICE: return enemyParameter.RegistStrength_Ice;
			case Defs.ELEMENTS.THUNDER: return enemyParameter.RegistStrength_Thunder;
		}
		return Defs.REGIST_STRENGTH.Middle;
	}
	public Defs.REGIST_STRENGTH GetEffectRegist(Defs.EFFECTS effect)
	{
		switch (effect)
		{
			case Defs.EFFECTS.paralyze: return enemyParameter.RegistStrength_Paralyze;
			case Defs.EFFECTS.silence: return enemyParameter.RegistStrength_Silence;
			case Defs.EFFECTS.poison: return enemyParameter.RegistStrength_Poison;
			case Defs.EFFECTS.darkness: return enemyParameter.RegistStrength_Darkness;
		}
		return Defs.REGIST_STRENGTH.Middle;
	}

	/// <summary>
	/// Called when silence lands; it chooses again only if the current attack cannot be used while
	/// silenced.
	/// </summary>
	protected override void OnSilenced()
	{
		if(!NextAttack.EnableOnSilence)
		{
			DecideNextAttack();
		}
	}

	//見た目
	public Sprite GetSprite()
	{
		return enemyParameter.EnemySprite;
	}
	public Material GetMaterial()
	{
		return enemyParameter.EnemyMaterial;
	}

	public EnemyParameter GetEnemyParameter()
	{
		return enemyParameter;
	}

	public override void ChangeHP(int val, Defs.DAMAGE_TYPE damageType)
	{
		// Damage is capped at remaining HP so overkill is not counted, and it is recorded before
		// HP changes. For example, val -30 at HP 20 records 20.
		StatisticsManager.DamageDealed(Mathf.Min(-val, GetHP()));

		base.ChangeHP(val, damageType);
	}
}
