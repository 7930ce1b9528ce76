/*
 * Assets-menu ScriptableObject holding the enemy list as a public field, so any holder can change
 * the list directly.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "EnemyData", menuName = "ScriptableObjects/EnemyData", order = 4)]
/// <summary>
/// 敵データを保存するクラス。
/// EnemyParameterListとしてEnemyParameterを保持する。
/// </summary>
public class EnemyData : ScriptableObject
{
    [SerializeField]
    public List<EnemyParameter> EnemyParameterList = new List<EnemyParameter>();

}
