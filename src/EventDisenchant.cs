/*
 * Defines the curse-lifting event with leave and disenchant-skull choices, GetRatio 20, and
 * choices refreshed from player and rank by UpdateRandomValue.
 */
using System;
using System.Collections.Generic;

public class EventDisenchant : IEvent
{
	private List<IChoice> choices = new List<IChoice>();

	public EventDisenchant()
	{
		choices.Add(new ChoiceLeave());
		choices.Add(new ChoiceDisenchantSkull());
	}

	public string GetName()
	{
		return "呪術師";
	}

	public string GetDesc()
	{
		return "ローブを纏った怪しげな男が近づいてくる。" + Environment.NewLine + "彼によると、あなたは手強い怨霊に憑りつかれているらしい。" + Environment.NewLine + "普段なら無視するところだが、彼の言い分に心当たりのあるあなたは…";
	}

	public bool IsHappen(Player player, int rank)
	{
        // Both conditions must hold: at least 200 money and a relic whose ID equals cursed_skull.
        // With 199 money, or with no such relic, it returns false.
        return player.Money >= 200 && player.CharacterRelics.Exists(x => x.GetID() == (int)Defs.RELICS.cursed_skull);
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
		return 20;
	}

	public void OnHappen(Player player)
	{
	}

}
