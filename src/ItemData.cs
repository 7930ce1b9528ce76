/*
 * Assets-menu ScriptableObject holding item entries as ActivationParameter values in a public list
 * field, open to direct change.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ItemData", menuName = "ScriptableObjects/ItemData", order = 2)]
/// <summary>
/// 道具データを保存するクラス。
/// ActivationParameterとして、道具パラメーターを保持する。
/// </summary>
public class ItemData : ScriptableObject
{
    [SerializeField]
    public List<ActivationParameter> ItemParameterList = new List<ActivationParameter>();
}
