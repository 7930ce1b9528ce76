/*
 * Defines the well event offering drink and draw choices, always eligible with GetRatio 10.
 * UpdateRandomValue passes player and rank to both choices, and OnHappen does nothing.
 */
using System;
using System.Collections.Generic;

public class EventFountain : IEvent
{
	private List<IChoice> choices = new List<IChoice>();

	public EventFountain()
	{
		choices.Add(new ChoiceFountainDrink());
		choices.Add(new ChoiceFountainDraw());
	}

	public string GetName()
	{
		return "井戸";
	}

	public string GetDesc()
	{
		return "井戸を発見した。" + Environment.NewLine + "何故ここに井戸があるのかは不思議だが、掬ってみれば水は適度に冷たく、澄んでいるようだ。あなたは水を…";
	}

	public bool IsHappen(Player player, int rank)
	{
		// Ignores both player and rank.
		return true;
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
