/// <summary>
/// Packages a stat change, a money change and a rarity as a PlayerObj so it can be handed out like
/// other rewards; all three values are fixed in the constructor. The other overrides return
/// constants: a fixed name, no sprite, ID 0, an empty description, price 0, always valid and never
/// asking for a discard.
/// </summary>
[System.Serializable]
public class StatusChange : PlayerObj
{
    public readonly StatusData statusData;
    public readonly int moneyChange;
    public readonly Defs.RARITY rarity;

    public StatusChange(StatusData status, int money, Defs.RARITY r)
    {
        statusData = status;
        moneyChange = money;
        rarity = r;
    }

    public override string GetName()
    {
        return "能力値上昇";
    }

    public override UnityEngine.Sprite GetSprite()
    {
        return null;
    }

    public override bool IsNeedToAskDiscard(Player player)
    {
        return false;
    }

    public override bool IsValid()
    {
        return true;
    }

    public override int GetID()
    {
        return 0;
    }

    public override string GetInstruction()
    {
        return string.Empty;
    }

    public override int GetPrice()
    {
        return 0;
    }

    public override Defs.RARITY GetRarity()
    {
        return rarity;
    }
}
