/*
 * Carries one attack's strength, elements, extra effects on the opponent and on the user, and the
 * motion to play, all set once by the constructor.
 */
using System.Collections.Generic;

/// <summary>
/// 一回分の攻撃。通常攻撃、スキル、アイテム、敵の攻撃のどれもこの形で威力と付加効果を渡す。
/// </summary>
public class Attack
{
    public readonly int strength;
    public readonly List<Defs.ELEMENTS> elements;
    public readonly List<EffectParameter> additionalEffectToOpponent;
    public readonly List<EffectParameter> additionalEffectToSelf;
    public readonly Defs.BATTLE_MOTION battleMotion;

    public Attack(int _strength, List<Defs.ELEMENTS> _elements, List<EffectParameter> toOpponent, List<EffectParameter> toSelf, Defs.BATTLE_MOTION motion, bool _hasPower)
    {
        strength = _strength;
        // The lists are kept by reference, so readonly stops reassignment but not changes to their
        // contents.
        elements = _elements;
        additionalEffectToOpponent = toOpponent;
        additionalEffectToSelf = toSelf;
        battleMotion = motion;
    }
}
