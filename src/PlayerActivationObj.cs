/*
 * Extends PlayerObj with the numbers an activatable skill or item needs: effect type, two effect
 * values, accuracy and element list. Each one is supplied by a subclass.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public abstract class PlayerActivationObj : PlayerObj
{
    //スキルまたはアイテムの効果の種類
    public abstract int GetEffectType();
    //効果値1
    public abstract int GetEffectValue1();
    //効果値2
    public abstract int GetEffectValue2();
    //命中率
    public abstract int GetAccuracy();

    //属性の取得
    public abstract List<Defs.ELEMENTS> GetElements();
}
