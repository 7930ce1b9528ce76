/*
 * Assets-menu ScriptableObject holding the player skill list; its menu entry and default file name
 * are PlayerAttackData, not SkillData.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/PlayerAttackData", fileName = "PlayerAttackData", order = 5)]
/// <summary>
/// プレイヤーが使用する技のデータを保存するクラス。
/// SkillParameterListとしてSkillParameterを保持する。
/// </summary>
public class SkillData : ScriptableObject
{
    [SerializeField]
    public List<SkillParameter> SkillParameterList = new List<SkillParameter>();

}
