/*
 * Refreshes the top bar every frame with money, the current dungeon level's name and room count
 * from the DungeonData asset, the current position, and the difficulty and job text. References
 * are fetched once in Start, so Update depends on Start having run.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopInfoUI : MonoBehaviour
{
    private PlayerManager playerManager;

    [SerializeField] private Text text;

    [SerializeField] private Text dungeonLevelText;

    [SerializeField] private Text dungeonPos;

    [SerializeField] private Text dungeonPosMax;

    [SerializeField] private Text difficulty;

    [SerializeField] private Text job;
    DungeonManager dungeonManager;
    DungeonData dungeonData;

    private void Start()
    {
        playerManager = GameObject.Find("Managers").GetComponent<PlayerManager>();
        dungeonManager = GameObject.Find("Managers").GetComponent<DungeonManager>();
        dungeonData = Resources.Load<DungeonData>("DungeonData");
    }

    // Update is called once per frame
    void Update()
    {
        var player = playerManager.GetPlayer();
        text.text = player.Money.ToString();
        // The level entry is chosen by DungeonID, then DungeonLevel, and both indexes must fall
        // within the loaded lists; the name and the room count come from that same entry.
        dungeonLevelText.text = dungeonData.DungeonParameterList[dungeonManager.DungeonID].LevelParameters[dungeonManager.DungeonLevel].Name;
        dungeonPos.text = dungeonManager.DungeonPosition.ToString();
        dungeonPosMax.text = dungeonData.DungeonParameterList[dungeonManager.DungeonID].LevelParameters[dungeonManager.DungeonLevel].RoomNum.ToString();
        difficulty.text = GameString.GetDifficultyText(player.Difficulty);
        job.text = GameString.GetJobText(player.Job);
    }
}
