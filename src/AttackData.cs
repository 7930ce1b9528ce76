/*
 * A ScriptableObject asset, created from the ScriptableObjects/AttackData menu entry, that holds
 * the list of AttackParameter records.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenuAttribute(menuName = "ScriptableObjects/AttackData", fileName = "AttackData", order = 5)]
public class AttackData : ScriptableObject
{
    public List<AttackParameter> AttackParameterList = new List<AttackParameter>();
}
