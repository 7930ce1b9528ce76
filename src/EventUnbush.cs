/*
 * Defines the ambush event with ChoiceUnbush and ChoiceUnbushDodge, GetRatio 10 and a no-op
 * OnHappen. UpdateRandomValue refreshes both choices from player and rank.
 */
using System.Collections.Generic;

public class EventUnbush : IEvent
{
	private List<IChoice> choices = new List<IChoice>();

	public EventUnbush()
	{
		choices.Add(new ChoiceUnbush());
		choices.Add(new ChoiceUnbushDodge());
	}

	public string GetName()
	{
		return "不意打ち";
	}

	public string GetDesc()
	{
        return "部屋に足を一歩踏み入れた瞬間、モンスターが襲い掛かってきた！";
	}

	public bool IsHappen(Player player, int rank)
	{
		// Excludes rank 1; rank 2 and above qualify.
		return rank > 1;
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
