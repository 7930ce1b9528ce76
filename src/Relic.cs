/*
 * Wraps a RelicParameter as an ownable PlayerObj and saves itself through ISerializable with only
 * its validity flag, relic ID and RemainEffect flag. On load, the private constructor restores
 * those three and fetches the parameter again from the RelicData asset by ID. A relic starts with
 * RemainEffect true, and SetUsed turns it off. The parameterless constructor makes an invalid
 * relic with no parameter, whose name reads as empty.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using UnityEngine;


[System.Serializable]
public class Relic : PlayerObj, ISerializable
{

    //所持していれば残りの効果を持っているか
    public bool RemainEffect { get; private set; }

    private RelicParameter relicParameter;

    //有効 or 無効
    private bool isValid;


    private Defs.RELICS id;

    //名前を取得
    public override string GetName()
    {
        if (!IsValid()) return string.Empty;
        else return relicParameter.Name;
    }


    //Id を取得
    public override int GetID()
    {
        return (int)relicParameter.ID;
    }

    //アイコンを取得
    public override Sprite GetSprite()
    {
        return relicParameter.IconSprite;
    }


    /// <summary>
    /// Relics never trigger a discard prompt.
    /// </summary>
    public override bool IsNeedToAskDiscard(Player player)
    {
        return false;
    }

    //説明文を取得
    public override string GetInstruction()
    {
        return relicParameter.Instruction;
    }


    //有効かどうか
    public override bool IsValid()
    {
        return this.isValid;
    }

    //レリックの価格を取得
    public override int GetPrice()
    {
        return relicParameter.Price;
    }


    //攻撃力
    public int GetAtk()
    {
        // Relics add no attack or defence here; both getters return 0.
        return 0;
    }

    //防御力
    public int GetDef()
    {
        return 0; 
    }

    public void SetUsed()
    {
        RemainEffect = false;
    }


    public Relic(RelicParameter relicParam)
    {
        this.relicParameter = relicParam;
        this.id = relicParam.ID;
        this.isValid = true;
        this.RemainEffect = true;
    }

    public Relic()
    {
        this.isValid = false;
        this.RemainEffect = true;
    }



    private Relic(SerializationInfo info, StreamingContext context) {
        this.isValid = info.GetBoolean("isValid");
        this.id = (Defs.RELICS)info.GetValue("id", typeof(Defs.RELICS));
        this.RemainEffect = info.GetBoolean("RemainEffect");

        var Infos = Resources.Load<RelicData>("RelicData");
        // The list is indexed by the stored ID, so entry N of RelicParameterList must be the relic
        // whose ID is N.
        this.relicParameter = Infos.RelicParameterList[(int)this.id];
    }



    //耐性を取得
    public Defs.REGIST_STRENGTH GetElementRegist(Defs.ELEMENTS element)
    {
        // Every element and every status effect gets Middle resistance, whatever the input.
        return Defs.REGIST_STRENGTH.Middle;
    }

    //状態異常への耐性を取得
    public Defs.REGIST_STRENGTH GetEffectRegist(Defs.EFFECTS effect)
    {
        return Defs.REGIST_STRENGTH.Middle;
    }

    public override Defs.RARITY GetRarity()
    {
        return relicParameter.Rarity;
    }


    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // These three keys must match the names read back by the deserialization constructor.
        info.AddValue("isValid", isValid);
        info.AddValue("id", id);
        info.AddValue("RemainEffect", RemainEffect);
    }
}
