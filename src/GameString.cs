/*
 * Holds the game's fixed UI strings and builds display text. The GetInstruction overloads produce
 * a navy rich-text name line followed by details, one per line, while the other helpers map
 * difficulty and job enums to labels and seconds to an hh:mm:ss clock. Unknown enum values or
 * object types throw NotImplementedException.
 */
using System.Text;

public class GameString
{
	public const string USE_BUTTON = "使う";
	public const string DISCARD_BUTTON = "捨てる";
	public const string SELL_BUTTON = "売却";
	public const string BUY_BUTTON = "購入";
	public const string GET_BUTTON = "取得";
	public const string HEAL_BUTTON = "回復";
	public const string CANNOT_ACT = "行動不能";
	public const string RANDOM_EVENT_NAME_HEAL = "休憩";
	public const string RANDOM_EVENT_NAME_RANDOM = "？？？";
	public const string RANDOM_EVENT_NAME_INFO = "情報屋";
	public const string GUIDE_ITEM_SELL_REPLACE = "代わりに売却するアイテムを選択して下さい";
	public const string GUIDE_ITEM_SELL = "売却するアイテムを選択して下さい";
	public const string GUIDE_ITEM_REPLACE = "代わりに捨てるアイテムを選択して下さい";
	public const string GUIDE_EQUIP_REPLACE = "代わりに捨てる装備を選択して下さい";
	public const string GUIDE_SKILL_REPLACE = "代わりに捨てるスキルを選択して下さい";
	public const string GAMEOVER_TWITTER = "今回の到達深度はここ！　#BraveThePit";
	public const string GAMECLEAR_TWITTER = "ゲームクリア！ #BraveThePit";

	public static string GetInstruction(Equip equip)
	{
		StringBuilder stringBuilder = new StringBuilder();

        // AppendLine ends every line with Environment.NewLine, so each result has a trailing
        // newline.
        stringBuilder.AppendLine("<color=navy>" + equip.GetName() + "</color>");
		stringBuilder.AppendLine(string.Format("攻撃力: {0}　防御力: {1}", equip.GetAtk(), equip.GetDef()));
		stringBuilder.AppendLine(equip.GetInstruction());

		return stringBuilder.ToString();
	}

	public static string GetInstruction(Item item)
	{
		StringBuilder stringBuilder = new StringBuilder();

        stringBuilder.AppendLine("<color=navy>" + item.GetName() + "</color>");
		stringBuilder.AppendLine(item.GetInstruction());

		return stringBuilder.ToString();
	}

	public static string GetInstruction(Skill skill)
	{
		StringBuilder stringBuilder = new StringBuilder();

        stringBuilder.AppendLine("<color=navy>" + skill.GetName() + "</color>");
		stringBuilder.AppendLine(skill.GetInstruction());
		// Example: 2 uses left of 5 gives 残り使用回数2回 / 最大使用可能回数5回.
		stringBuilder.AppendLine("残り使用回数" + skill.GetTimesOfUse() + "回 / 最大使用可能回数" + skill.GetTimesOfUseMax() + "回");

		return stringBuilder.ToString();
	}

	public static string GetInstruction(Relic relic)
	{
		StringBuilder stringBuilder = new StringBuilder();

        stringBuilder.AppendLine("<color=navy>" + relic.GetName() + "</color>");
		stringBuilder.AppendLine(relic.GetInstruction());

		// A relic whose RemainEffect is false gets an extra used-marker line.
		if (!relic.RemainEffect)
		{
			stringBuilder.AppendLine("(使用済み)");
		}

		return stringBuilder.ToString();
	}

	public static string GetInstruction(PlayerObj playerObj)
	{
		// Exact type comparison: an object whose runtime type is a subclass of Equip, Item, Skill
		// or Relic matches none of these checks and reaches the exception.
		if (playerObj.GetType() == typeof(Equip))
		{
			return GetInstruction((Equip)playerObj);
		}

		if (playerObj.GetType() == typeof(Item))
		{
			return GetInstruction((Item)playerObj);
		}

		if (playerObj.GetType() == typeof(Skill))
		{
			return GetInstruction((Skill)playerObj);
		}

		if (playerObj.GetType() == typeof(Relic))
		{
			return GetInstruction((Relic)playerObj);
		}
			
		throw new System.NotImplementedException();
	}

	public static string GetDifficultyText(Defs.DIFFICULTY_TYPE difficulty)
	{
		// Only hard and normal have labels; any other DIFFICULTY_TYPE throws.
		switch (difficulty)
		{
		case Defs.DIFFICULTY_TYPE.hard:
			return "Hard";

		case Defs.DIFFICULTY_TYPE.normal:
			return "Normal";

		default:
			throw new System.NotImplementedException();
		}
	}

	public static string GetJobText(Defs.JOB_TYPE job)
	{
		// Covers warrior, rogue, priest and tourist; any other JOB_TYPE throws.
		switch (job)
		{
		case Defs.JOB_TYPE.warrior:
			return "戦士";

		case Defs.JOB_TYPE.rogue:
			return "盗賊";

		case Defs.JOB_TYPE.priest:
			return "神官";

		case Defs.JOB_TYPE.tourist:
			return "観光客";

		default:
			throw new System.NotImplementedException();
		}
	}

	public static string GetTimeText(float value)
	{
		// The cast truncates fractions: 3725.9 becomes 3725, giving 1 hour, 2 minutes and 5
		// seconds, so "01:02:05".
		int totalSeconds = (int) value;

		int hour = totalSeconds / 3600;
		int minute = (totalSeconds % 3600) / 60;
		int seconds = totalSeconds % 60;

		StringBuilder builder = new StringBuilder();

		// Hours are not capped or wrapped, so 360000 seconds gives "100:00:00"; PadLeft only pads
		// up to two digits.
		builder.Append(hour.ToString().PadLeft(2, '0'));
		builder.Append(":");
		builder.Append(minute.ToString().PadLeft(2, '0'));
		builder.Append(":");
		builder.Append(seconds.ToString().PadLeft(2, '0'));

		return builder.ToString();
	}
}
