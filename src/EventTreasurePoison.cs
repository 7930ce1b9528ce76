/*
 * Defines the poisoned-treasury event with the leave, small and large treasure-poison choices in
 * that order. GetRatio returns 10, and UpdateRandomValue refreshes all three choices from player
 * and rank.
 */
using System;
using System.Collections.Generic;

public class EventTreasurePoison : IEvent
{
	private List<IChoice> choices = new List<IChoice>();

	public EventTreasurePoison()
	{
		choices.Add(new ChoiceLeave());
		choices.Add(new ChoiceTreasurePoisonSmall());
		choices.Add(new ChoiceTreasurePoisonLarge());
	}

	public string GetName()
	{
		return "宝物庫と罠";
	}

	public string GetDesc()
	{
		// Contains rich-text color markup around the gas phrase.
		return "宝物庫だ！" + Environment.NewLine + Environment.NewLine + "金銀財宝が山と積まれ、眩いばかりに輝いている。全てを持ち帰れば末代まで遊んで暮らせるだろう。" + Environment.NewLine + "しかし、天井から<color=#bf0000>毒ガス</color>が吹き付けてきて、あっという間に部屋中に充満しようとしている…";
	}

	public bool IsHappen(Player player, int rank)
	{
		// Eligible only for ranks 3 to 6 inclusive.
		return rank > 2 && rank < 7;
	}

	public void UpdateRandomValue(Player player, int rank)
	{
		choices.ForEach(delegate(IChoice x)
		{
			x.UpdateValue(player, rank);
		});
	}

	public List<IChoice> GetChoices()
	{
		return choices;
	}

	public int GetRatio()
	{
		return 10;
	}

	public void OnHappen(Player player)
	{
	}

}
