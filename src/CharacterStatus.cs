/*
 * Stores a character's max HP, HP, attack and defence in a StatusData record. These values change
 * only through SetData and the Change methods, which clamp them.
 */
using UnityEngine;
using System.Linq;

[System.Serializable]
public class StatusData
{
	public int HPMax;
	public int HP;
	public int ATK;
	public int DEF;

	public StatusData()
	{
		this.HPMax = this.HP = this.ATK = this.DEF = 0;
	}	

	public StatusData(int hpMax, int hp, int atk, int def)
	{
		this.HPMax = hpMax;
		this.HP = hp;
		this.ATK = atk;
		this.DEF = def;
	}
}

[System.Serializable]
public class CharacterStatus
{
	StatusData statusData = new StatusData();

	public int HPMax
	{
		get { return statusData.HPMax; }
		private set { statusData.HPMax = value; }
	}

	public int HP
	{
		get { return statusData.HP; }
		private set { statusData.HP = value; }
	}

	public int ATK
	{
		get { return statusData.ATK; }
		private set { statusData.ATK = value; }
	}

	public int DEF
	{
		get { return statusData.DEF; }
		private set { statusData.DEF = value; }
	}

	public CharacterStatus()
	{
		this.HPMax = this.HP = Defs.PLAYER_HP_START;
		this.ATK = Defs.PLAYER_ATK_START;
		this.DEF = Defs.PLAYER_DEF_START;
	}

	public void SetData(int hp, int atk, int def)
	{
		HPMax = HP = hp;
		this.ATK = atk;
		this.DEF = def;
	}

	/// <summary>
	/// Raising the maximum heals by the same amount, while lowering it only trims HP to the new
	/// cap. For example, 40/50 with +10 becomes 50/60, and then -30 gives 30/30. The maximum never
	/// drops below 1.
	/// </summary>
	public void ChangeHPMax(int val)
	{
		HPMax += val;
		if (val > 0)
		{
			HP += val;
		}
		HPMax = Mathf.Max(1, HPMax);
		HP = Mathf.Min(HPMax, HP); //HPが最大値を超える場合は調整
	}

	public void ChangeHP(int val)
	{
		HP += val;
		HP = Mathf.Min(HPMax, HP);
		HP = Mathf.Max(0, HP); //HPが0より下がるならば０に
	}

	public void ChangeATK(int val)
	{
		ATK += val;
		ATK = Mathf.Max(ATK, 0);    // 現在値が0より小さくならないように
	}

	public void ChangeDEF(int val)
	{
		DEF += val;
		DEF = Mathf.Max(DEF, 0);    // 現在値が0より小さくならないように
	}
}
