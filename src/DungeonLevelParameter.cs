/*
 * Inspector-editable data for one dungeon level: its room count, room ranges with rank and event
 * frequencies, boss floors with enemy candidates, and a threshold floor. All three classes only
 * store serialized values behind get-only properties; none of them validates or combines the
 * numbers.
 */
using UnityEngine;

[System.Serializable]
public class DungeonLevelParameter
{

    [SerializeField] private string _Name = string.Empty;
    [SerializeField] private int _RoomNum;
    /// <summary>
    /// Each room entry spans StartPosition to EndPosition; nothing here checks that ranges are
    /// ordered, cover RoomNum, or avoid overlap.
    /// </summary>
    [SerializeField] private DungeonRoomsParameter[] _RoomParameters;
    [SerializeField] private DungeonBossFloorParameter[] _BossParameters;
    //ボスフロアのうち最前列に来る位置のY座標を示す。
    //_Position+RoomNumが_InfomationFloorに来た時から
    //先を見渡せるようになる（ステータス確認ウィンドウが見られる）
    [SerializeField] private int _InfomationFloor;

    /// <InterFace>
    public string Name { get { return _Name; } }
    public int RoomNum { get { return _RoomNum; } }
    public DungeonRoomsParameter[] RoomParameters { get { return _RoomParameters; } }
    public DungeonBossFloorParameter[] BossParameters { get { return _BossParameters; } }
    public int InfomationFloor { get { return _InfomationFloor; } }

}

[System.Serializable]
public class DungeonBossFloorParameter
{

    [SerializeField] private string _Name = string.Empty;
    [SerializeField] private int _Position;
    /// <summary>
    /// Which candidate is picked for this boss floor is not decided in this class; an empty array
    /// is stored as is.
    /// </summary>
    [SerializeField] private Defs.ENEMYS[] _EnemyCandidate;

    /// <InterFace>
    public string Name { get { return _Name; } }
    public int Position { get { return _Position; } }
    public Defs.ENEMYS[] EnemyCandidate { get { return _EnemyCandidate; } }
}

[System.Serializable]
public class DungeonRoomsParameter
{
    [SerializeField] private string _Name = string.Empty;
    [SerializeField] private int _StartPosition;
    [SerializeField] private int _EndPosition;
    [SerializeField] private int _Rank;
    /// <summary>
    /// The four event frequencies are independent ints; nothing here requires them to sum to a
    /// fixed total.
    /// </summary>
    [SerializeField] private int _FreqEventEnemy;
    [SerializeField] private int _FreqEventRandom;
    [SerializeField] private int _FreqEventShop;
    [SerializeField] private int _FreqEventTreasure;
    /// <summary>
    /// Despite the name, no 0 to 100 range is enforced.
    /// </summary>
    [SerializeField] private int _PercentageSecretEvent;

    public string Name { get { return _Name; } }
    public int StartPosition { get { return _StartPosition; } }
    public int EndPosition { get { return _EndPosition; } }
    public int Rank { get { return _Rank; } }
    public int FreqEventEnemy { get { return _FreqEventEnemy; } }
    public int FreqEventRandom { get { return _FreqEventRandom; } }
    public int FreqEventShop { get { return _FreqEventShop; } }
    public int FreqEventTreasure { get { return _FreqEventTreasure; } }
    public int PercentageSecretEvent { get { return _PercentageSecretEvent; } }
}
