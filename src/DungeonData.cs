/*
 * A ScriptableObject asset, created from the ScriptableObjects/DungeonData menu entry, that holds
 * the list of DungeonParameter entries.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenuAttribute(menuName = "ScriptableObjects/DungeonData", fileName = "DungeonData", order = 6)]
public class DungeonData : ScriptableObject
{
    public List<DungeonParameter> DungeonParameterList = new List<DungeonParameter>();
}
