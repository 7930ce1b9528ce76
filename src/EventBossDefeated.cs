/*
 * Defines the boss-defeated event: one choice, IsHappen always true, GetRatio 0 and a no-op
 * OnHappen. UpdateRandomValue forwards player and rank to each choice in list order.
 */
using System;
using System.Collections.Generic;

public class EventBossDefeated : IEvent
{
	private List<IChoice> choices = new List<IChoice>();

	public EventBossDefeated()
	{
		choices.Add(new ChoiceBossDefeated());
	}

	public string GetName()
	{
		return "斃れる階層の主";
	}

	public string GetDesc()
	{
		return "死闘の果て、あなたは遂に階層の主を撃破した！" + Environment.NewLine + Environment.NewLine + "おめでとう。かつての主の宝物庫を好きなように漁り、傷ついた体を癒し、万全の体制で次なる階層へと進みたまえ！";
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
		// Returns the stored list itself, so changes made by callers persist in this event.
		return choices;
	}

	public int GetRatio()
	{
		return 0;
	}

	public void OnHappen(Player player)
	{
	}

}
