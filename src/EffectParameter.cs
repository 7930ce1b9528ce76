/*
 * One effect entry: a Defs.EFFECTS ID plus integer value and time; skills and equipment hold
 * arrays of these, and the code reading them gives the numbers meaning.
 */
using UnityEngine;

[System.Serializable]
/// <summary>
/// エフェクト本体を定義するクラス。
/// </summary>
public class EffectParameter
{
    [SerializeField] private string _Name = string.Empty;
    [SerializeField] private Defs.EFFECTS _EffectID;
    [SerializeField] private int _EffectValue;
    [SerializeField] private int _EffectTime;
    #region Interface
    public string Name { get { return _Name; } }
    public Defs.EFFECTS EffectID { get { return _EffectID; } }
    public int EffectValue { get { return _EffectValue; } }
    public int EffectTime { get { return _EffectTime; } }
    #endregion
}
