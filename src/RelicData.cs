/*
 * Assets-menu ScriptableObject holding the relic list as a public field, so any holder can change
 * it directly.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "RelicData", menuName = "ScriptableObjects/RelicData", order = 9)]
/// <summary>
/// 遺物データを保存するクラス。
/// RelicParameterListとして、遺物パラメーターを保持する。
/// </summary>
public class RelicData : ScriptableObject
{
    [SerializeField]
    public List<RelicParameter> RelicParameterList = new List<RelicParameter>();

}
