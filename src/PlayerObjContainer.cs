/*
 * Provides fixed-size slot lists for items and skills, plus an unbounded relic list that
 * serializes its Items under one key. Empty slots are marked by objects whose IsValid returns
 * false.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System.Runtime.Serialization;


//アイテム、スキルを持つボックス
[System.Serializable]
public class PlayerObjContainer
{
	int itemMax;

	public PlayerObjContainer(int max, PlayerObj emptyObj)
	{
		itemMax = max;
		Items = new List<PlayerObj>();
		for (int i = 0; i < max; i++)
		{
			// Every slot starts out holding the same emptyObj instance.
			Items.Add(emptyObj);
		}
	}
	public List<PlayerObj> Items { get; private set; }

	/// <summary>
	/// Fills the first slot whose IsValid is false. With no such slot FindIndex returns -1 and the
	/// indexer throws, so check IsMax first.
	/// </summary>
	public void Add(PlayerObj item)
	{
		//空きスロットに入れる
		Items[Items.FindIndex(x => x.IsValid() == false)] = item;
	}

	public void Replace(PlayerObj itemGet, PlayerObj itemDiscard)
	{
		// Matches by reference; if itemDiscard is absent the index is -1 and the assignment
		// throws.
		int index = Items.FindIndex(x => (object)x == (object)itemDiscard);
		Items[index] = itemGet;
	}

	public void Remove(PlayerObj item)
	{
		Items.Remove(item);
	}

	public bool IsMax()
	{
		return Items.Count(x => x.IsValid() == true) >= itemMax;
	}
}

[System.Serializable]
public class PlayerRelicContainer : ISerializable
{
	public PlayerRelicContainer()
	{
		Items = new List<Relic>();
	}

	//初期化
	private PlayerRelicContainer(SerializationInfo info, StreamingContext context)
	{
		Items = (List<Relic>)info.GetValue("Items", typeof(List<Relic>));
	}

	public List<Relic> Items { get; private set; }

	public void Add(Relic item)
	{
		Items.Add(item);
	}

	public void Replace(Relic itemGet, Relic itemDiscard)
	{
		int index = Items.FindIndex(x => (object)x == (object)itemDiscard);
		Items[index] = itemGet;
	}

	public void Remove(Relic item)
	{
		Items.Remove(item);
	}

	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue("Items", Items);
	}
}
