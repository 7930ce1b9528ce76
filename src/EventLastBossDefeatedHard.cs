/*
 * Defines the victory event with a single ChoiceLastBossDefeatedHard choice. IsHappen is always
 * true, GetRatio is 0 and OnHappen does nothing, while UpdateRandomValue refreshes the choice from
 * player and rank.
 */
using System.Collections.Generic;

public class EventLastBossDefeatedHard : IEvent
{
	private List<IChoice> choices = new List<IChoice>();

	public EventLastBossDefeatedHard()
	{
		choices.Add(new ChoiceLastBossDefeatedHard());
	}

	public string GetName()
	{
        return "勝利！";
    }

	public string GetDesc()
	{
		return "魔物の王が咆哮を上げる。戦いの果て、疲弊した両者が一撃を交わす。王は倒れ、あなたはまだ立っていた。";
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
