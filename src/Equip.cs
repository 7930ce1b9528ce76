/*
 * Represents one piece of the player's equipment. An instance built from an EquipParameter returns
 * its name, icon, price, attack, defense, resistances and rarity from that parameter. An instance
 * built with no parameter stands for an empty slot: IsValid is false and GetName returns an empty
 * string. A binary save stores only the validity flag and the id, and loading looks the parameter
 * up again in the EquipData resource.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;

[System.Serializable]
public class Equip : PlayerObj, ISerializable
{

    /// <summary>
    /// Every stat getter reads from this; the parameterless constructor leaves it null.
    /// </summary>
    EquipParameter equipParameter;
    bool isValid = false;
    /// <summary>
    /// Copied from the parameter so that it can be saved. The deserializing constructor uses it
    /// directly as the index into EquipParameterList, so an entry's ID must equal its position in
    /// that list.
    /// </summary>
    int id;

    public Equip(EquipParameter equipParam)
    {
        equipParameter = equipParam;
        id = equipParam.ID;
        isValid = true;
    }

    public Equip()
    {
        isValid = false;
    }

    /// <summary>
    /// The formatter calls this when it deserializes a saved Equip; it reads the same two keys that
    /// GetObjectData writes.
    /// </summary>
    private Equip(SerializationInfo info, StreamingContext context)
    {
        isValid = info.GetBoolean("isValid");
        id = info.GetInt32("id");
        EquipData equipData = UnityEngine.Resources.Load<EquipData>("EquipData");
        equipParameter = equipData.EquipParameterList[id];
    }

    public override string GetName()
    {
        if (!IsValid()) { return string.Empty; }
        return equipParameter.Name;
    }

    public override int GetID()
    {
        return equipParameter.ID;
    }

    public override Sprite GetSprite()
    {
        return equipParameter.IconSprite;
    }

    /// <summary>
    /// Asks for a discard whenever the player's equipment slots are full, whatever this equipment
    /// is.
    /// </summary>
    public override bool IsNeedToAskDiscard(Player player)
    {
        return player.IsEquipMax() ;
    }

    public override string GetInstruction()
    {
        return equipParameter.Instruction;
    }

    public override bool IsValid()
    {
        return isValid;
    }

    public override int GetPrice()
    {
        return equipParameter.Price;
    }

    public int GetAtk()
    {
        return equipParameter.Atk;
    }

    public int GetDef()
    {
        return equipParameter.Def;
    }

    /// <summary>
    /// NONE, and any element without a case here, falls back to Middle; GetEffectRegist does the
    /// same for effects.
    /// </summary>
    public Defs.REGIST_STRENGTH GetElementRegist(Defs.ELEMENTS element)
    {
        switch (element)
        {
            case Defs.ELEMENTS.FIRE:
                return equipParameter.RegistStrength_Fire;
            case Defs.ELEMENTS.ICE:
                return equipParameter.RegistStrength_Ice;
            case Defs.ELEMENTS.THUNDER:
                return equipParameter.RegistStrength_Thunder;
            case Defs.ELEMENTS.CURSE:
                return equipParameter.RegistStrength_Curse;
            case Defs.ELEMENTS.NONE:
            default:
                return Defs.REGIST_STRENGTH.Middle;
        }
    }

    public Defs.REGIST_STRENGTH GetEffectRegist(Defs.EFFECTS effect)
    {
        switch (effect)
        {
            case Defs.EFFECTS.paralyze:
                return equipParameter.RegistStrength_Paralyze;
            case Defs.EFFECTS.silence:
                return equipParameter.RegistStrength_Silence;
            case Defs.EFFECTS.poison:
                return equipParameter.RegistStrength_Poison;
            case Defs.EFFECTS.darkness:
                return equipParameter.RegistStrength_Darkness;
            case Defs.EFFECTS.none:
            default:
                return Defs.REGIST_STRENGTH.Middle;
        }
    }

    public override Defs.RARITY GetRarity()
    {
        return equipParameter.Rarity;
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("isValid", isValid);
        info.AddValue("id", id);
    }

    /// <summary>
    /// Rolls each on-hit effect separately. Random.Range(0, 100) on ints gives 0 to 99, so a
    /// percent of 30 succeeds on rolls 0 to 29, which is a 30% chance; 100 always succeeds and 0
    /// never does. OnHitEffectPercent needs at least as many entries as OnHitEffect. Each effect
    /// that succeeds is appended to the caller's list.
    /// </summary>
    public void AddOnHitEffectList(ref List<EffectParameter> effects)
    {
        for(int i = 0; i < equipParameter.OnHitEffect.Length; i++)
        {
            if(equipParameter.OnHitEffectPercent[i] > Random.Range(0, 100))
            {
                effects.Add(equipParameter.OnHitEffect[i]);
            }
        }
    }
}
