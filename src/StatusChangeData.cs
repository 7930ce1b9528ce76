/*
 * Assets-menu ScriptableObject holding the list of status change entries as a public field that
 * any holder can change directly.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/StatusChangeData", fileName = "StatusChangeData", order = 7)]
/// <summary>
/// 強化データを保存するクラス。
/// StatusChangeParameterListとして、StatusChangeParameterを保持する。
/// </summary>
public class StatusChangeData : ScriptableObject
{
    [SerializeField]
    public List<StatusChangeParameter> StatusChangeParameterList = new List<StatusChangeParameter>();

}
