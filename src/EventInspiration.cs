/*
 * Defines the sudden-inspiration event with one inspiration choice, always eligible and with
 * GetRatio 10. UpdateRandomValue forwards player and rank to the choice, and OnHappen has no
 * effect.
 */
using System;
using System.Collections.Generic;

public class EventInspiration : IEvent
{
	private List<IChoice> choices = new List<IChoice>();

	public EventInspiration()
	{
		choices.Add(new ChoiceInspiration());
	}

	public string GetName()
	{
        return "突然の閃き";
	}

	public string GetDesc()
	{
		return "束の間の休息を取っていたあなたは、突然新たな戦術を思いついた。" + Environment.NewLine + "試してみる価値はあるかもしれない…";
	}

	public bool IsHappen(Player player, int rank)
	{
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
		// Callers get the stored list itself.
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
