/*
 * Assets-menu ScriptableObject holding the equipment list as a public field, so any holder can
 * change the list directly.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "EquipData", menuName = "ScriptableObjects/EquipData", order = 0)]
/// <summary>
/// 装備品データを保存するクラス。
/// EquipParameterListとして、装備品パラメーターを保持する。
/// </summary>
public class EquipData : ScriptableObject
{
    [SerializeField]
    public List<EquipParameter> EquipParameterList = new List<EquipParameter>();

}
