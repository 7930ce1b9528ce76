/// <summary>
/// アイテムの効果の種類。ItemData の _EffectType はこの番号で保存されているので、順番を変えないこと。
/// Plain int constants, not an enum, because ActivationManager switches on the int that
/// GetEffectType returns.
/// </summary>
public static class EFFECTTYPE
{
    /// <summary>
    /// The values run from 0 to 29 with no gaps, giving 30 kinds, and they are read back from saved
    /// item data.
    /// </summary>
    public const int hpHeal = 0;
    public const int attack = 1;
    public const int atkBuff = 2;
    public const int defBuff = 3;
    public const int atkBuffRatio = 4;
    public const int defBuffRatio = 5;
    public const int atkDebuff = 6;
    public const int defDebuff = 7;
    public const int atkDebuffRatio = 8;
    public const int defDebuffRatio = 9;
    public const int poison = 10;
    public const int paralyze = 11;
    public const int darkness = 12;
    public const int fireAttack = 13;
    public const int dodge = 14;
    public const int drain = 15;
    /// <summary>
    /// The fire, ice and thunder resistance kinds sit at 16, 18 and 19, with silence at 17 between
    /// them, so they form no single range.
    /// </summary>
    public const int fireRegistUp = 16;
    public const int silence = 17;
    public const int iceRegistUp = 18;
    public const int thunderRegistUp = 19;
    public const int statusGuardBuff = 20;
    public const int statusMultiAttack = 21;
    public const int cleanAndHealPass = 22;
    public const int steal = 23;
    public const int resistUp = 24;
    public const int removeBuff = 25;
    public const int buffWithDamage = 26;
    public const int cleanAndHealFull = 27;
    public const int extendMaxHp = 28;
    public const int specific = 29;
}
