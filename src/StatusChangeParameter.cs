/*
 * Serializable entry holding HP, ATK and DEF each as a base value and an additional value; this
 * class only stores them, and how the pair combines is not decided here.
 */
using UnityEngine;

[System.Serializable]
/// <summary>
/// 強化パラメーターを定義するクラス。
/// </summary>
public class StatusChangeParameter
{
    /// <summary>
    /// Unlike the other parameter classes, the name has no empty-string initializer.
    /// </summary>
    [SerializeField] private string _Name;
    [SerializeField] private int _HPBaseValue;
    [SerializeField] private int _ATKBaseValue;
    [SerializeField] private int _DEFBaseValue;
    [SerializeField] private int _HPAdditionalValue;
    [SerializeField] private int _ATKAdditionalValue;
    [SerializeField] private int _DEFAdditionalValue;

    #region Interface
    public string Name { get { return _Name; } }
    public int HPBaseValue { get { return _HPBaseValue; } }
    public int ATKBaseValue { get { return _ATKBaseValue; } }
    public int DEFBaseValue { get { return _DEFBaseValue; } }
    public int HPAdditionalValue { get { return _HPAdditionalValue; } }
    public int ATKAdditionalValue { get { return _ATKAdditionalValue; } }
    public int DEFAdditionalValue { get { return _DEFAdditionalValue; } }
    #endregion
}
