/*
 * Defines the suspicious-chest event, offering open and leave choices in that order, with GetRatio
 * 10 and UpdateRandomValue passing player and rank to each choice.
 */
using System;
using System.Collections.Generic;

public class EventChallengeMimic : IEvent
{
	private List<IChoice> choices = new List<IChoice>();

	public EventChallengeMimic()
	{
		choices.Add(new ChoiceOpenTresure());
		choices.Add(new ChoiceLeave());
	}

	public string GetName()
	{
		return "怪しげな宝箱";
	}

	public string GetDesc()
	{
		return "あなたの目の前に怪しげな宝箱がある……" + Environment.NewLine + "危険な香りのするそれを、あなたは開いてもよいし、もしくは見なかったことにしてもよい。";
	}

	public bool IsHappen(Player player, int rank)
	{
		// Rank 4 and above only; rank 3 returns false.
		return rank > 3;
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
