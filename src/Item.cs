/*
 * Represents one usable item, in the same way Equip represents equipment. An instance built from
 * an ActivationParameter returns the name, icon, effect type and values, accuracy, price, rarity
 * and elements from that parameter. The parameterless constructor marks an empty, invalid slot. A
 * save holds only the validity flag and the id, and loading looks the parameter up again in the
 * ItemData resource.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;

[Serializable]
public class Item : PlayerActivationObj, ISerializable
{
    ActivationParameter itemParameter;
    bool isValid = false;
    int id = 1;

    public Item(ActivationParameter itemParam)
    {
        itemParameter = itemParam;
        isValid = true;
        id = itemParam.ID;
    }

    public Item()
    {
        isValid = false;
    }

    /// <summary>
    /// Item ids start at 1 in this lookup: an id of 3 is read from ItemParameterList[2].
    /// </summary>
    private Item(SerializationInfo info,StreamingContext context)
    {
        isValid = info.GetBoolean("isValid");
        id = info.GetInt32("id");
        ItemData itemData = UnityEngine.Resources.Load<ItemData>("ItemData");
        itemParameter = itemData.ItemParameterList[id - 1];
    }

    public override string GetName()
    {
        if (!IsValid()) { return string.Empty; }
        return itemParameter.Name;
    }

    public override int GetID()
    {
        return itemParameter.ID;
    }

    public override Sprite GetSprite()
    {
        return itemParameter.IconSprite;
    }

    /// <summary>
    /// A discard is needed when the player's item inventory reports that it is full.
    /// </summary>
    public override bool IsNeedToAskDiscard(Player player)
    {
        return player.playerItems.IsMax();
    }

    public override string GetInstruction()
    {
        return itemParameter.Instruction;
    }

    public override bool IsValid()
    {
        return isValid;
    }

    public override int GetEffectType()
    {
        return itemParameter.EffectType;
    }

    public override int GetEffectValue1()
    {
        return itemParameter.EffectValue1;
    }

    public override int GetEffectValue2()
    {
        return itemParameter.EffectValue2;
    }

    public override int GetPrice()
    {
        return itemParameter.Price;
    }

    public override int GetAccuracy()
    {
        return itemParameter.Accuracy;
    }

    /// <summary>
    /// An empty slot can never be activated while moving.
    /// </summary>
    public bool GetCanActivateInMove()
    {
        if (!IsValid()) { return false; }
        return itemParameter.canActivateInStateMove;
    }

    public override Defs.RARITY GetRarity()
    {
        return itemParameter.Rarity;
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("isValid", isValid);
        info.AddValue("id", id);
    }

    /// <summary>
    /// Builds a fresh list from the parameter's Element array, so callers can change the list
    /// without altering the shared parameter.
    /// </summary>
    public override List<Defs.ELEMENTS> GetElements()
    {
        return new List<Defs.ELEMENTS>(itemParameter.Element);
    }
}
