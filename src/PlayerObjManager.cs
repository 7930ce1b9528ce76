/*
 * Routes rewards, swaps and removals of player objects to the matching part of the current player,
 * refreshing the relic icons when relics change. The dispatchers compare exact runtime types with
 * ==, so a subclass of Skill, Item and the rest matches no branch. Removal puts a fresh empty
 * instance in the slot rather than shrinking the collection. IsMax reports whether a kind of
 * object has room, and status changes and relics never count as full.
 */
using UnityEngine;

public class PlayerObjManager : MonoBehaviour
{
	PlayerManager playerManager;

	[SerializeField]
	RelicIconUI relicIconUI;

	private void Start()
	{
		playerManager = GetComponent<PlayerManager>();
	}
	//obj Add
	public void AddObj(Item itemGet)
	{
		playerManager.GetPlayer().playerItems.Add(itemGet);
	}
	public void AddObj(Skill skillGet)
	{
		playerManager.GetPlayer().playerSkills.Add(skillGet);
	}
	public void AddObj(Equip equipGet)
	{
		playerManager.GetPlayer().AddEquip(equipGet);
	}
	/// <summary>
	/// Applies each field as a delta to HP, max HP, ATK, DEF and money, in that order.
	/// </summary>
	public void AddObj(StatusChange statusChange)
	{
		playerManager.GetPlayer().characterStatus.ChangeHP(statusChange.statusData.HP);
		playerManager.GetPlayer().characterStatus.ChangeHPMax(statusChange.statusData.HPMax);
		playerManager.GetPlayer().characterStatus.ChangeATK(statusChange.statusData.ATK);
		playerManager.GetPlayer().characterStatus.ChangeDEF(statusChange.statusData.DEF);
		playerManager.GetPlayer().ChangeMoney(statusChange.moneyChange);
	}

	public void AddObj(Relic relicGet)
	{
		playerManager.GetPlayer().AddRelic(relicGet);
		relicIconUI.OnDataChange(playerManager.GetPlayer());
	}

	/// <summary>
	/// Handles Skill, Equip, Item, StatusChange and Relic. Any other exact type throws.
	/// </summary>
	public void Add(PlayerObj playerObj)
	{
		if (playerObj.GetType() == typeof(Skill))
		{
			AddObj((Skill)playerObj);
		}
		else if (playerObj.GetType() == typeof(Equip))
		{
			AddObj((Equip)playerObj);
		}
		else if (playerObj.GetType() == typeof(Item))
		{
			AddObj((Item)playerObj);
		}
		else if (playerObj.GetType() == typeof(StatusChange))
		{
			AddObj((StatusChange)playerObj);
		}
		else if (playerObj.GetType() == typeof(Relic))
		{
			AddObj((Relic)playerObj);
		}
		else
		{
			throw new System.NotImplementedException();
		}
	}
	/// <summary>
	/// Writes to the given player instead of the managed one. Types other than Relic and Item are
	/// only logged, not added or thrown.
	/// </summary>
	public void AddStarter(PlayerObj starter, Player player)
	{
		if (starter.GetType() == typeof(Relic))
		{
			player.AddRelic((Relic)starter);
			relicIconUI.OnDataChange(player);
		}
		else if (starter.GetType() == typeof(Item))
		{
			player.playerItems.Add((Item)starter);
		}
		else
		{
			Debug.Log(starter.GetType().ToString());
		}
	}
	//replace
	public void ReplaceObj(Item itemGet, Item itemDiscard)
	{
		playerManager.GetPlayer().playerItems.Replace(itemGet, itemDiscard);
	}
	public void ReplaceObj(Skill skillGet, Skill skillDiscard)
	{
		playerManager.GetPlayer().playerSkills.Replace(skillGet, skillDiscard);
	}
	public void ReplaceObj(Equip equipGet, Equip equipDiscard)
	{
		playerManager.GetPlayer().ReplaceEquip(equipGet, equipDiscard);
	}
	/// <summary>
	/// Both objects must be the same exact type, Skill, Equip or Item. A mixed pair or any other
	/// type throws.
	/// </summary>
	public void Replace(PlayerObj playerObjGet, PlayerObj playerObjDiscard)
	{
		if (playerObjGet.GetType() == typeof(Skill) && playerObjDiscard.GetType() == typeof(Skill))
		{
			ReplaceObj((Skill)playerObjGet, (Skill)playerObjDiscard);
		}
		else if (playerObjGet.GetType() == typeof(Equip) && playerObjDiscard.GetType() == typeof(Equip))
		{
			ReplaceObj((Equip)playerObjGet, (Equip)playerObjDiscard);
		}
		else if (playerObjGet.GetType() == typeof(Item) && playerObjDiscard.GetType() == typeof(Item))
		{
			ReplaceObj((Item)playerObjGet, (Item)playerObjDiscard);
		}
		else
		{
			throw new System.NotImplementedException();
		}
	}
	//remove
	public void RemoveObj(Item item)
	{
		playerManager.GetPlayer().playerItems.Replace(new Item(), item);
	}
	public void RemoveObj(Skill skill)
	{
		playerManager.GetPlayer().playerSkills.Replace(new Skill(), skill);
	}
	public void RemoveObj(Equip equip)
	{
		playerManager.GetPlayer().ReplaceEquip(new Equip(), equip);
	}
	/// <summary>
	/// Handles only Skill, Item and Equip. Relics are removed by ID through the overload below.
	/// </summary>
	public void Remove(PlayerObj playerObj)
	{
		if (playerObj.GetType() == typeof(Skill))
		{
			RemoveObj((Skill)playerObj);
		}
		else if (playerObj.GetType() == typeof(Item))
		{
			RemoveObj((Item)playerObj);
		}
		else if (playerObj.GetType() == typeof(Equip))
		{
			RemoveObj((Equip)playerObj);
		}
		else
		{
			throw new System.NotImplementedException();
		}
	}

	public void RemoveObj(Defs.RELICS relicID)
	{
		playerManager.GetPlayer().RemoveRelic(relicID);
		relicIconUI.OnDataChange(playerManager.GetPlayer());
	}

	public bool IsMaxItem()
	{
		return playerManager.GetPlayer().playerItems.IsMax();
	}
	public bool IsMaxSkill()
	{
		return playerManager.GetPlayer().playerSkills.IsMax();
	}
	public bool IsMaxEquip()
	{
		return playerManager.GetPlayer().IsEquipMax();
	}

	/// <summary>
	/// Status changes and relics always have room. An unlisted type throws.
	/// </summary>
	public bool IsMax(System.Type type)
	{
		if (type == typeof(Skill))
		{
			return IsMaxSkill();
		}
		else if (type == typeof(Item))
		{
			return IsMaxItem();
		}
		else if (type == typeof(Equip))
		{
			return IsMaxEquip();
		}
		else if (type == typeof(StatusChange))
		{
			return false;
		}
		else if (type == typeof(Relic))
		{
			return false;
		}
		else
		{
			throw new System.NotImplementedException();
		}
	}
}
