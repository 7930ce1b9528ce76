/*
 * Shows a boss-info button once the player holds the know_boss_info flag. Pressing it opens the
 * info screen for the boss of the current dungeon level.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BossInfoButton : MonoBehaviour
{
    private PlayerManager playerManager;
    [SerializeField]
    private Button button;

    // Start is called before the first frame update
    void Start()
    {
        playerManager = GameObject.Find("Managers").GetComponent<PlayerManager>();
    }

    // Update is called once per frame
    void Update()
    {
        Player player = playerManager.GetPlayer();
        bool know_info = player.eventFlags.Contains(Defs.EVENT_FLAG.know_boss_info);
        // Checked every frame, so the button appears as soon as the flag is set.
        button.gameObject.SetActive(know_info);
    }

    public void OnPush()
    {
        DungeonData dd = Resources.Load<DungeonData>("DungeonData");
        DungeonManager dm = GameObject.Find("Managers").GetComponent<DungeonManager>();
        DungeonLevelParameter dlp = dd.DungeonParameterList[dm.DungeonID].LevelParameters[dm.DungeonLevel];
        // The boss entry is the one whose Position equals the level's RoomNum.
        DungeonBossFloorParameter dbfp = dlp.BossParameters.ToList().Find(x => x.Position == dlp.RoomNum);
        // BossID is wrapped by the candidate count. For example, BossID 5 with 3 candidates picks
        // index 2.
        Defs.ENEMYS bossID = dbfp.EnemyCandidate[dm.BossID % dbfp.EnemyCandidate.Length];
        EnemyData ed = Resources.Load<EnemyData>("EnemyData");
        // The enemy list is indexed by the enum value, so its order must match Defs.ENEMYS.
        GameObject.Find("Managers").GetComponent<InfoManager>().EnterInfo(ed.EnemyParameterList[(int)bossID]);
    }
}
