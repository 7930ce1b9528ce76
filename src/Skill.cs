/*
 * Wraps a SkillParameter as an ownable PlayerObj that tracks remaining uses. The count starts at
 * the parameter's TimesOfUse, CountTimesOfUse spends one without going below 0, and GainTimesOfUse
 * refills up to that maximum. GetInstruction fills placeholders in the description with effect
 * values and durations taken from the parameter. Saving keeps only validity, ID and remaining
 * uses, and loading looks the parameter up again in the SkillData asset by ID.
 */
using System.Linq;
using UnityEngine;
using System.Text.RegularExpressions;
using System.Runtime.Serialization;
using UnityEngine.Assertions;


[System.Serializable]
public class Skill : PlayerObj, ISerializable
{

    public SkillParameter SkillParameter { get; private set; }

    //有効 or 無効
    private bool isValid;

    //残り使用可能回数
    private int remainTimesOfUse;
    private int id; 


    //名前を取得
    public override string GetName()
    {
        if (!IsValid()) return string.Empty;
        else return SkillParameter.Name;
    }


    public override int GetID()
    {
        return SkillParameter.ID;
    }

    //アイコンを取得
    public override Sprite GetSprite()
    {
        return SkillParameter.IconSprite;
    }


    public override bool IsNeedToAskDiscard(Player player)
    {
        // A new skill needs a discard prompt when the player's skill list is already full.
        return player.playerSkills.IsMax();
    }

    //説明文を取得
    public override string GetInstruction()
    {
        // Each placeholder holds one digit: braces read EffectToSelf, parentheses read
        // EffectToOpponent, and a leading # asks for EffectTime instead of EffectValue. So #{0}
        // becomes EffectToSelf[0].EffectTime and (1) becomes EffectToOpponent[1].EffectValue.
        string instruction = SkillParameter.Instruction;

        // The # forms are replaced before the plain forms; otherwise {0} would match inside #{0}
        // and leave a stray #.
        var matches = Regex.Matches(instruction, @"#\{[0-9]\}");
        foreach (Match m in matches)
            instruction = instruction.Replace(m.Value, GetEffectString(m.Value.Substring(2, 1), true, false));

        matches = Regex.Matches(instruction, @"\{[0-9]\}");
        foreach (Match m in matches)
            instruction = instruction.Replace(m.Value, GetEffectString(m.Value.Substring(1, 1), false, false));

        matches= Regex.Matches(instruction, @"#\([0-9]\)");
        foreach (Match m in matches)
            instruction = instruction.Replace(m.Value, GetEffectString(m.Value.Substring(2, 1), true, true));

        matches = Regex.Matches(instruction, @"\([0-9]\)");
        foreach (Match m in matches)
            instruction = instruction.Replace(m.Value, GetEffectString(m.Value.Substring(1, 1), false, true));


        return instruction;
    }

    private string GetEffectString(string matcher, bool isTime, bool isOpponent)
    {
        Debug.Log(matcher);
        // Any failure, such as an index past the end of the effect array or a null array, yields
        // an empty string, so the placeholder just disappears from the text.
        try
        {
            if (isTime)
            {
                if (isOpponent)
                {
                    return SkillParameter.EffectToOpponent[int.Parse(matcher)].EffectTime.ToString();
                }
                else return SkillParameter.EffectToSelf[int.Parse(matcher)].EffectTime.ToString();
            }
            else
            {
                if (isOpponent)
                    return SkillParameter.EffectToOpponent[int.Parse(matcher)].EffectValue.ToString();
                else
                    return SkillParameter.EffectToSelf[int.Parse(matcher)].EffectValue.ToString();
            }
        }
        catch
        {
            return string.Empty;
        }
    }


    //有効かどうか
    public override bool IsValid()
    {
        return this.isValid;
    }


    //スキルの値段
    public override int GetPrice()
    {
        return SkillParameter.Price;
    }


    //使用可能かどうか
    public bool canActivate()
    {
        return remainTimesOfUse > 0;
    }


    //スキルの残り使用可能回数を得る
    public int GetTimesOfUse()
    {
        return remainTimesOfUse;
    }

    public int GetTimesOfUseMax()
    {
        return SkillParameter.TimesOfUse;
    }


    //スキルの使用度を一つ消費する
    public void CountTimesOfUse()
    {
        // Floored at 0, so extra calls on a used-up skill leave it at 0 and canActivate stays
        // false.
        remainTimesOfUse = Mathf.Max(remainTimesOfUse - 1, 0);
    }


    //スキルの使用回数を回復させる
    public void GainTimesOfUse(int gainValue)
    {
        // An invalid skill made by the parameterless constructor has no parameter, so a refill
        // does nothing.
        if (SkillParameter == null) return;

        // Capped at the maximum: with TimesOfUse 3 and 1 use left, gaining 5 gives min(6, 3) = 3.
        remainTimesOfUse = Mathf.Min(remainTimesOfUse + gainValue, SkillParameter.TimesOfUse);
    }

    public override Defs.RARITY GetRarity()
    {
        return SkillParameter.Rarity;
    }


    public Skill(SkillParameter skillParam)
    {
        this.SkillParameter = skillParam;
        this.isValid = true;

        this.id = this.SkillParameter.ID;

        // A fresh skill starts with all its uses available.
        this.remainTimesOfUse = skillParam.TimesOfUse;
    }

    public Skill()
    {
        this.isValid = false;
    }

    // デシリアライズ用コンストラクタ
    private Skill(SerializationInfo info, StreamingContext context)
    {
        this.isValid = info.GetBoolean("isValid");
        this.id = info.GetInt32("id");
        this.remainTimesOfUse = info.GetInt32("remainTimesOfUse");

        var Infos = Resources.Load<SkillData>("SkillData");
        // List position must equal the skill ID, because the stored id is used as the index.
        this.SkillParameter = Infos.SkillParameterList[id];
    }


    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Key names must match those read in the deserialization constructor.
        info.AddValue("isValid", isValid);
        info.AddValue("id", id);
        info.AddValue("remainTimesOfUse", remainTimesOfUse);
    }
}
