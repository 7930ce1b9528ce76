/*
 * Defines the information-broker event with a single boss-info choice. It is always eligible,
 * GetRatio returns 0, OnHappen does nothing, and UpdateRandomValue refreshes the choice from
 * player and rank.
 */
using System;
using System.Collections.Generic;

public class EventForesee : IEvent
{
	private List<IChoice> choices = new List<IChoice>();

	public EventForesee()
	{
        choices.Add(new ChoiceBossInfo());
    }

	public string GetName()
	{
        return "情報屋";
    }

	public string GetDesc()
	{
		return "偶然にも情報屋に出くわした。" + Environment.NewLine + "ダンジョンの地図やモンスターの情報を売って生活しているらしい。" + Environment.NewLine + "あなたは今までの冒険によって得た情報と引き換えに、この階層の主について聞いた…";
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
		// Returns the live list, not a copy.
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
