/*
 * Names a dungeon and holds its per-level settings as a DungeonLevelParameter array, set in the
 * Inspector and read through get-only properties.
 */
using UnityEngine;

[System.Serializable]
public class DungeonParameter
{
    [SerializeField]
    private string _Name = string.Empty;
    public string Name { get { return _Name; } }

    [SerializeField]
    DungeonLevelParameter[] _LevelParameters;
    public DungeonLevelParameter[] LevelParameters { get { return _LevelParameters; } }
}
