using System.Collections.Generic;
using System.Linq;
using UnityEngine;
/// <summary>
/// 予感のイベント：閃く
/// </summary>
public class ChoiceInspiration : IChoice
{
    /// <summary>
    /// Skill reward rank; it defaults to 1 until UpdateValue sets it.
    /// </summary>
    private int rank=1;
    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>選択肢名</returns>
    public string GetName()
    {
        return "閃いた！";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return "スキルを一つ得る";
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    public void UpdateValue(Player player,int _rank)
    {
        rank=_rank;
    }
    /// <summary>
    /// その選択肢のボタンを表示するか
    /// </summary>
    /// <returns>表示する場合true</returns>
    public bool IsAvailable(Player player)
    {
        return true;
    }
    /// <summary>
    /// 処理を実行する
    /// </summary>
    /// <returns>部屋退場可能な場合true</returns>
    public bool Execute(Player player)
    {
        // Offers three random skills at the room rank, and the player keeps one in the reward
        // state.
        List<PlayerObj> rewards=RandomFunc.GetRandomSkills(rank,3);
        GameObject.Find("Managers").GetComponent<GameManager>().EnterRewardState(rewards);
        return true;
    }
}
/// <summary>
/// ボスの情報
/// </summary>
public class ChoiceBossInfo : IChoice
{
    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>選択肢名</returns>
    public string GetName()
    {
        // Reveals the upcoming boss and records that it is known.
        return "耳を傾ける";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return "ボスの情報を得る";
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    public void UpdateValue(Player player,int _rank)
    {
    }
    /// <summary>
    /// その選択肢のボタンを表示するか
    /// </summary>
    /// <returns>表示する場合true</returns>
    public bool IsAvailable(Player player)
    {
        return true;
    }
    /// <summary>
    /// 処理を実行する
    /// </summary>
    /// <returns>部屋退場可能な場合true</returns>
    public bool Execute(Player player)
    {
        DungeonData dungeonData=Resources.Load<DungeonData>("DungeonData");
        DungeonManager dungeonManager=GameObject.Find("Managers").GetComponent<DungeonManager>();
        // DungeonID and DungeonLevel index the dungeon and level tables directly, so they must
        // stay in range.
        DungeonLevelParameter dungeonLevelParameter=dungeonData.DungeonParameterList[dungeonManager.DungeonID].LevelParameters[dungeonManager.DungeonLevel];
        // Finds the boss floor whose Position equals RoomNum; if none matches, bossFloor is null and
        // the next line throws.
        DungeonBossFloorParameter bossFloor = dungeonLevelParameter.BossParameters.ToList().Find(x => x.Position == dungeonLevelParameter.RoomNum);
        // BossID wraps by modulo, so any non-negative ID maps to a candidate: ID 5 with 3
        // candidates gives index 2.
        Defs.ENEMYS enemyID = bossFloor.EnemyCandidate[dungeonManager.BossID % bossFloor.EnemyCandidate.Length];
        EnemyData enemyData=Resources.Load<EnemyData>("EnemyData");
        // The enemy enum value is used as the index into EnemyParameterList, so the two orders
        // must match.
        GameObject.Find("Managers").GetComponent<InfoManager>().EnterInfo(enemyData.EnemyParameterList[(int)enemyID]);
        GameObject.Find("Managers").GetComponent<GameManager>().EnterMoveState();
        // The flag is added without a duplicate check.
        player.eventFlags.Add(Defs.EVENT_FLAG.know_boss_info);
        return true;
    }
}
/// <summary>
/// ボスイベント：やったぜ
/// </summary>
public class ChoiceBossDefeated : IChoice
{
    /// <summary>
    /// Set by UpdateValue; unlike the other choices it has no default of 1.
    /// </summary>
    private int rank;
    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>選択肢名</returns>
    public string GetName()
    {
        return "やったぞ！";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return "HPを全回復する"+ System.Environment.NewLine + "宝物を得る";
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    public void UpdateValue(Player player,int _rank)
    {
        rank=_rank;
    }
    /// <summary>
    /// その選択肢のボタンを表示するか
    /// </summary>
    /// <returns>表示する場合true</returns>
    public bool IsAvailable(Player player)
    {
        return true;
    }
    /// <summary>
    /// 処理を実行する
    /// </summary>
    /// <returns>部屋退場可能な場合true</returns>
    public bool Execute(Player player)
    {
        // Heals by the full max HP; the actual gain is left to ChangeHP.
        player.ChangeHP(player.GetHPMax(),Defs.DAMAGE_TYPE.gameEvent);
        // Three great rewards, above the good tier that normal events give.
        List<PlayerObj> rewards=RandomFunc.GetRandomObjGreat(rank,3);
        GameObject.Find("Managers").GetComponent<GameManager>().EnterRewardState(rewards);
        return true;
    }
}
/// <summary>
/// 迷宮主イベントであざ笑う
/// </summary>
public class ChoiceOpenTresure : IChoice
{
    /// <summary>
    /// Chest in the labyrinth master event; the rank defaults to 1.
    /// </summary>
    private int rank=1;
    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>選択肢名</returns>
    public string GetName()
    {
        return "宝箱を開ける";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return "85%:宝物を得る。15%:良からぬことが起こる。";
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    public void UpdateValue(Player player,int _rank)
    {
        rank=_rank;
    }
    /// <summary>
    /// その選択肢のボタンを表示するか
    /// </summary>
    /// <returns>表示する場合true</returns>
    public bool IsAvailable(Player player)
    {
        return true;
    }
    /// <summary>
    /// 処理を実行する
    /// </summary>
    /// <returns>部屋退場可能な場合true</returns>
    public bool Execute(Player player)
    {
        // Random.Range(0,100) yields 0 to 99.
        int rand=Random.Range(0,100);
        
        // Values from 15 win (85 of 100), while 0 to 14 spring the trap. A rogue always gets the
        // treasure.
        if(rand>=15 || player.Job==Defs.JOB_TYPE.rogue)
        {
            // The treasure is rolled one rank above the room.
            List<PlayerObj> rewards=RandomFunc.GetRandomObjGood(rank+1,3);
            GameObject.Find("Managers").GetComponent<GameManager>().EnterRewardState(rewards);
        }
        else
        {
            EnemyManager enemyManager=GameObject.Find("Managers").GetComponent<EnemyManager>();
            // The Mimic is built at the room rank, without the rank+1 bump the treasure gets.
            Enemy enemy=new Enemy(enemyManager.GetData(Defs.ENEMYS.Mimic),rank);
            GameManager gameManager=GameObject.Find("Managers").GetComponent<GameManager>();
            gameManager.EnterBattleState(enemy);
        }
        
        return true;
    }
}
/// <summary>
/// ラスボスイベント：やったぞうお
/// </summary>
public class ChoiceLastBossDefeatedHard : IChoice
{
    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>選択肢名</returns>
    public string GetName()
    {
        return "勝利だ！";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return "";
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    public void UpdateValue(Player player,int _rank)
    {
    }
    /// <summary>
    /// その選択肢のボタンを表示するか
    /// </summary>
    /// <returns>表示する場合true</returns>
    public bool IsAvailable(Player player)
    {
        return true;
    }
    /// <summary>
    /// 処理を実行する
    /// </summary>
    /// <returns>部屋退場可能な場合true</returns>
    public bool Execute(Player player)
    {
        // Subscribes before loading, so the handler sees the ending scene when it loads.
        UnityEngine.SceneManagement.SceneManager.sceneLoaded+=mySceneLoaded;
        AsyncOperation async=UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("ending");
        // Activation is held back so the fade can control when the scene switches.
        async.allowSceneActivation=false;
        Initiate.Fade(async,Color.black,1f);
        return true;
    }

    void mySceneLoaded(UnityEngine.SceneManagement.Scene nextScene,UnityEngine.SceneManagement.LoadSceneMode mode)
    {
        // Reacts only to the ending scene on normal difficulty; the ending unsubscribes it on
        // any difficulty.
        if (nextScene.name == "ending" && StatisticsManager.GetStatisticsData().difficulty == Defs.DIFFICULTY_TYPE.normal)
        {
            GameObject[] rootObj = nextScene.GetRootGameObjects();
            // Takes the first root object with an EndingManager; if there is none, indexing
            // throws.
            EndingManager manager = rootObj.Where(x => x.GetComponent<EndingManager>() != null).ToList()[0].GetComponent<EndingManager>();
            manager.StartTransitionNormal();
            // Unsubscribes once handled, so a later load of the ending does not trigger it again.
            UnityEngine.SceneManagement.SceneManager.sceneLoaded-=mySceneLoaded;
        }
        else if (nextScene.name == "ending")
        {
            UnityEngine.SceneManagement.SceneManager.sceneLoaded-=mySceneLoaded;
        }
    }
}
