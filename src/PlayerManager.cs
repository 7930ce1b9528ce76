/*
 * Owns the single Player instance, created in Awake so other components can fetch it in Start. It
 * serializes the player for saves and rebuilds it on load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class PlayerManager : MonoBehaviour, ISaveLoadTarget {
	[SerializeField]
	RelicIconUI relicIconUI;
	public Player player;

	public void Awake()
	{
		player = new Player();
		player.InitSetting();
	}

	public Player GetPlayer()
	{
		return player;
	}

	public void Save(BinaryFormatter formatter, FileStream fileStream)
	{
		formatter.Serialize(fileStream, player);
	}

	public void Load(BinaryFormatter formatter, FileStream fileStream)
	{
		// Deserializing creates a new Player, so the observers attached to the old one are copied
		// over. Without this, subscribers would stop receiving updates after a load.
		List<Action<Character>> observers = this.player.Observers;
		player = (Player)formatter.Deserialize(fileStream);
		player.Observers = observers;
		relicIconUI.OnDataChange(player);
		player.OnLoad();
	}

	/// <summary>
	/// A continue grants 3 max HP, 1 ATK and 1 DEF. It then heals by 999 and immediately rewrites
	/// the continue save with the boosted player.
	/// </summary>
	public void OnContinue()
    {
		player.characterStatus.ChangeHPMax(3);
		player.characterStatus.ChangeATK(1);
		player.characterStatus.ChangeDEF(1);
		player.ChangeHP(999, Defs.DAMAGE_TYPE.heal);
        GameObject.Find("SaveLoadManager").GetComponent<SaveLoadManager>().DoSave(SaveLoadManager.SaveDataType.forContinue);
    }
}
