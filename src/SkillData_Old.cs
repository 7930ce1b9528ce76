/*
 * Holds skills as ActivationParameter entries instead of SkillParameter; its Assets menu entry is
 * the one named SkillData.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "SkillData", menuName = "ScriptableObjects/SkillData", order = 1)]
/// <summary>
/// プレイヤーが使用する技のデータを保存するクラス。
/// </summary>
public class SkillData_Old : ScriptableObject
{
    [SerializeField]
    public List<ActivationParameter> SkillParameterList = new List<ActivationParameter>();
}
