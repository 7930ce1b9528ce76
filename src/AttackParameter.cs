/*
 * Describes one attack as read-only serialized data: power, elements, the effects applied to the
 * user and to the opponent, whether it stays usable under silence, an integer NextAttackData, an
 * ID and the battle motion. The array properties return the arrays themselves, so a caller can
 * alter their contents.
 */
using UnityEngine;

[System.Serializable]
public class AttackParameter
{
    [SerializeField]
    private string _Name = string.Empty;
    public string Name { get { return _Name; } }

    [SerializeField]
    int _Power;
    public int Power { get { return _Power; } }

    [SerializeField]
    Defs.ELEMENTS[] _Element;
    public Defs.ELEMENTS[] Element { get { return _Element; } }

    [SerializeField]
    EffectParameter[] _EffectToSelf;
    public EffectParameter[] EffectToSelf { get { return _EffectToSelf; } }

    [SerializeField]
    EffectParameter[] _EffectToOpponent;
    public EffectParameter[] EffectToOpponent { get { return _EffectToOpponent; } }

    [SerializeField]
    bool _EnableOnSilence;
    public bool EnableOnSilence { get { return _EnableOnSilence; } }


    [SerializeField]
    private int _NextAttackData;
    public int NextAttackData { get { return _NextAttackData; } }

    [SerializeField]
    private int _ID;
    public int ID { get { return _ID; } }

    [SerializeField]
    Defs.BATTLE_MOTION _Motion;
    public Defs.BATTLE_MOTION Motion { get { return _Motion; } }
}
