/*
 * Serializable definition of one enemy: base stats, an attack table, rank and rarity, resistance
 * strengths, visuals and a nerf type. Values come from the Inspector and are exposed only through
 * getters; the attack table is three parallel arrays read index by index.
 */
using UnityEngine;

[System.Serializable]
/// <summary>
/// 敵パラメーターを定義するクラス。
/// </summary>
public class EnemyParameter
{
    [SerializeField] private string _Name = string.Empty;
    [SerializeField] private int _ID;
    [SerializeField] private int _HP;
    [SerializeField] private int _Atk;
    [SerializeField] private int _Def;
    //最低1つは、汎用技「攻撃」に該当する攻撃で塗りつぶすことを推奨する
    [SerializeField] private Defs.ATTACKS[] _AttackPattern;
    //値はAttackPatternのそれと同一のインデックスで対応させる。範囲は0以上100以下を想定
    [SerializeField] private int[] _AttackPatternFrequency;
    //値はAttackPatternのそれと同一のインデックスで対応させる。0以下の場合はクールダウンなしを意味する。
    [SerializeField] private int[] _AttackPatternCoolDown;
    /// <summary>
    /// The attack table is parallel: frequency and cooldown entry i belong to AttackPattern entry
    /// i, so all three need the same length, which nothing here checks.
    /// </summary>
    [SerializeField] private int _Rank;
    [SerializeField] private Defs.RARITY _Rarity;
    [SerializeField] private Defs.ENEMY_STATUS_CHANGE_TYPE _StatusChangeType;
    /// <summary>
    /// Each resistance defaults to Middle, so entries added in the Inspector start there; unlike
    /// EquipParameter there is no curse resistance.
    /// </summary>
    [SerializeField] private Defs.REGIST_STRENGTH _RegistStrength_Fire = Defs.REGIST_STRENGTH.Middle;
    [SerializeField] private Defs.REGIST_STRENGTH _RegistStrength_Ice = Defs.REGIST_STRENGTH.Middle;
    [SerializeField] private Defs.REGIST_STRENGTH _RegistStrength_Thunder = Defs.REGIST_STRENGTH.Middle;
    [SerializeField] private Defs.REGIST_STRENGTH _RegistStrength_Silence = Defs.REGIST_STRENGTH.Middle;
    [SerializeField] private Defs.REGIST_STRENGTH _RegistStrength_Paralyze = Defs.REGIST_STRENGTH.Middle;
    [SerializeField] private Defs.REGIST_STRENGTH _RegistStrength_Poison = Defs.REGIST_STRENGTH.Middle;
    [SerializeField] private Defs.REGIST_STRENGTH _RegistStrength_Darkness = Defs.REGIST_STRENGTH.Middle;

    /// <summary>
    /// Unassigned sprite or material fields read as null.
    /// </summary>
    [SerializeField] private Sprite _EnemySprite;
    [SerializeField] private Material _EnemyMaterial;

    [SerializeField] private Defs.ENEMY_NERF_TYPE _NerfType;

    /// <InterFace>
    public string Name { get { return _Name; } }
    /// <summary>
    /// ID is a plain int and nothing in this class ties it to the entry's position in
    /// EnemyParameterList.
    /// </summary>
    public int ID { get { return _ID; } }
    public int HP { get { return _HP; } }
    public int Atk { get { return _Atk; } }
    public int Def { get { return _Def; } }
    /// <summary>
    /// Array getters hand out the stored arrays themselves, not copies, so writing to an element
    /// changes this enemy's data for every reader.
    /// </summary>
    public Defs.ATTACKS[] AttackPattern { get { return _AttackPattern; } }
    public int[] AttackPatternFrequency { get { return _AttackPatternFrequency; } }
    public int[] AttackPatternCoolDown { get { return _AttackPatternCoolDown; } }
    public int Rank { get { return _Rank; } }
    public Defs.RARITY Rarity { get { return _Rarity; } }
    public Defs.ENEMY_STATUS_CHANGE_TYPE StatusChangeType { get { return _StatusChangeType; } }
    public Defs.REGIST_STRENGTH RegistStrength_Fire { get { return _RegistStrength_Fire; } }
    public Defs.REGIST_STRENGTH RegistStrength_Ice { get { return _RegistStrength_Ice; } }
    public Defs.REGIST_STRENGTH RegistStrength_Thunder { get { return _RegistStrength_Thunder; } }
    public Defs.REGIST_STRENGTH RegistStrength_Silence { get { return _RegistStrength_Silence; } }
    public Defs.REGIST_STRENGTH RegistStrength_Paralyze { get { return _RegistStrength_Paralyze; } }
    public Defs.REGIST_STRENGTH RegistStrength_Poison { get { return _RegistStrength_Poison; } }
    public Defs.REGIST_STRENGTH RegistStrength_Darkness { get { return _RegistStrength_Darkness; } }

    public Sprite EnemySprite { get { return _EnemySprite; } }
    public Material EnemyMaterial { get { return _EnemyMaterial; } }

    public Defs.ENEMY_NERF_TYPE NerfType { get { return _NerfType; } }


}
