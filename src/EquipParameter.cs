/*
 * Serializable definition of one equipment item: HP, attack and defense values, shop price and
 * description, rarity and rank, eight resistance strengths, an icon, and on-hit effects with their
 * chances. It stores Inspector values and exposes them through getters only; on-hit effects and
 * their percentages are parallel arrays.
 */
using UnityEngine;

[System.Serializable]
/// <summary>
/// 装備品パラメーターを定義するクラス。
/// </summary>
public class EquipParameter
{
    [SerializeField] private string _Name = string.Empty;
    [SerializeField] private int _ID;
    [SerializeField] private int _HP;
    [SerializeField] private int _Atk;
    [SerializeField] private int _Def;
    [SerializeField] private int _Price;
    /// <summary>
    /// Description text defaults to empty rather than null.
    /// </summary>
    [SerializeField] private string _Instruction = string.Empty;
    [SerializeField] private Defs.RARITY _Rarity;
    [SerializeField] private int _Rank;
    /// <summary>
    /// Every resistance, including curse, defaults to Middle, so new Inspector entries start there.
    /// </summary>
    [SerializeField] private Defs.REGIST_STRENGTH _RegistStrength_Fire = Defs.REGIST_STRENGTH.Middle;
    [SerializeField] private Defs.REGIST_STRENGTH _RegistStrength_Ice = Defs.REGIST_STRENGTH.Middle;
    [SerializeField] private Defs.REGIST_STRENGTH _RegistStrength_Thunder = Defs.REGIST_STRENGTH.Middle;
    [SerializeField] private Defs.REGIST_STRENGTH _RegistStrength_Silence = Defs.REGIST_STRENGTH.Middle;
    [SerializeField] private Defs.REGIST_STRENGTH _RegistStrength_Paralyze = Defs.REGIST_STRENGTH.Middle;
    [SerializeField] private Defs.REGIST_STRENGTH _RegistStrength_Poison = Defs.REGIST_STRENGTH.Middle;
    [SerializeField] private Defs.REGIST_STRENGTH _RegistStrength_Darkness = Defs.REGIST_STRENGTH.Middle;
    [SerializeField] private Defs.REGIST_STRENGTH _RegistStrength_Curse = Defs.REGIST_STRENGTH.Middle;
    [SerializeField] private Sprite _IconSprite;
    /// <summary>
    /// OnHitEffect and OnHitEffectPercent are parallel: percentage i belongs to effect i, so both
    /// arrays need the same length; no 0 to 100 range is enforced.
    /// </summary>
    [SerializeField] private EffectParameter[] _OnHitEffect;
    [SerializeField] private int[] _OnHitEffectPercent;

    /// <InterFace>
    public string Name { get { return _Name; } }
    /// <summary>
    /// ID is a plain int; nothing here ties it to the entry's position in EquipParameterList.
    /// </summary>
    public int ID { get { return _ID; } }
    public int HP { get { return _HP; } }
    public int Atk { get { return _Atk; } }
    public int Def { get { return _Def; } }
    public int Price { get { return _Price; } }
    public string Instruction { get { return _Instruction; } }
    public Defs.RARITY Rarity { get { return _Rarity; } }
    public int Rank { get { return _Rank; } }
    public Defs.REGIST_STRENGTH RegistStrength_Fire { get { return _RegistStrength_Fire; } }
    public Defs.REGIST_STRENGTH RegistStrength_Ice { get { return _RegistStrength_Ice; } }
    public Defs.REGIST_STRENGTH RegistStrength_Thunder { get { return _RegistStrength_Thunder; } }
    public Defs.REGIST_STRENGTH RegistStrength_Silence { get { return _RegistStrength_Silence; } }
    public Defs.REGIST_STRENGTH RegistStrength_Paralyze { get { return _RegistStrength_Paralyze; } }
    public Defs.REGIST_STRENGTH RegistStrength_Poison { get { return _RegistStrength_Poison; } }
    public Defs.REGIST_STRENGTH RegistStrength_Darkness { get { return _RegistStrength_Darkness; } }
    public Defs.REGIST_STRENGTH RegistStrength_Curse { get { return _RegistStrength_Curse; } }
    public Sprite IconSprite { get { return _IconSprite; } }
    /// <summary>
    /// Both array getters return the stored arrays, not copies, so element writes by a caller
    /// change this item's data.
    /// </summary>
    public EffectParameter[] OnHitEffect { get { return _OnHitEffect; } }
    public int[] OnHitEffectPercent { get { return _OnHitEffectPercent; } }

}
