/*
 * Tracks a single game state (move, battle, reward, shop or random event) and switches it as the
 * other managers hand over control. Entering battle, shop or an event hides the banner ad, and
 * returning to movement shows it again. EnterMoveState is the hub. It first checks for a level
 * clear, then for a deferred event, and only then saves and checks tips. A counter of running
 * modal animations gates the move, skill and item buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/* ゲーム全体の制御（バトル、報酬、ダンジョン移動などの制御）*/

public class GameManager : MonoBehaviour
{   //シーンの上にGameManagerを置く //

    private PlayerManager playerManager;
    private SaveLoadManager saveLoadManager;

    private List<Button> ButtonList = null;

    public enum GameState
    {
        move,
        battle,
        reward,
        shop,
        randomEvent,
    }

    private GameState gameState = GameState.move;

    /// <summary>
    /// Counts overlapping modal animations. Each AddModalAnime must be matched by one
    /// RemoveModalAnime, or the buttons stay locked.
    /// </summary>
    private int modalAnimeNum = 0;

    /// <summary>
    /// Holds one event to show at the next entry into move state; a second ReserveEvent overwrites
    /// it.
    /// </summary>
    private IEvent reservedEvent = null;

    public bool IsAnimating
    {
        get { return modalAnimeNum > 0; }
    }
    public void EnterBattleState(Enemy enemy)
    {
        BannerUI.SetShowAd(false, "GameManager");
        gameState = GameState.battle;
        GetComponent<BattleManager>().BattleStart(enemy);
    }

    public void EnterRewardState(List<PlayerObj> rewards)
    {
        gameState = GameState.reward;
        GetComponent<RewardManager>().RewardStart(rewards);
    }

    public void EnterRewardState(Enemy enemy)
    {
        gameState = GameState.reward;
        GetComponent<RewardManager>().RewardStart(enemy);
    }

    public void DefeatBoss()
    {
        gameState = GameState.reward;
        GetComponent<RewardManager>().DefeatBoss();
    }

    /// <summary>
    /// A level clear takes priority. The first GoNextLevel call shows the clear event, and its end
    /// re-enters here for the second call. The reserved event waits until no clear is pending, and
    /// saving happens only on a plain move.
    /// </summary>
    public void EnterMoveState()
    {
        gameState = GameState.move;
        DungeonManager dungeonManager = GetComponent<DungeonManager>();
        if (dungeonManager.CheckLevelCleared())
        {
            BannerUI.SetShowAd(true, "GameManager");
            dungeonManager.GoNextLevel();
        }
        else if (reservedEvent != null)
        {
            EnterRandomEvent(reservedEvent);
            reservedEvent = null;
        }
        else
        {
            BannerUI.SetShowAd(true, "GameManager");
            // Autosaves on every plain return to movement. The continue save is written only just
            // after a boss room.
            saveLoadManager.DoSave(SaveLoadManager.SaveDataType.autoSave);
            if (dungeonManager.IsSaveTimingForContinue())
            {
                saveLoadManager.DoSave(SaveLoadManager.SaveDataType.forContinue);
                TipsChecker.NotifyContinue();
            }
            TipsChecker.TipsCheckDungeon(dungeonManager.DungeonLevel, dungeonManager.DungeonPosition);
        }
    }

    public void EnterShopState(List<PlayerObj> goods)
    {
        BannerUI.SetShowAd(false, "GameManager");
        gameState = GameState.shop;
        GetComponent<ShopManager>().ShopStart(goods);
        TipsManager.Deactivate();
    }

    public void EnterRandomEvent(IEvent ev)
    {
        BannerUI.SetShowAd(false, "GameManager");
        gameState = GameState.randomEvent;
        GetComponent<EventManager>().EventStart(ev);
        TipsManager.Deactivate();
    }

    public void ReserveEvent(IEvent ev)
    {
        reservedEvent = ev;
    }

    public void OnGameOver()
    {
        BannerUI.SetShowAd(false, "GameManager");
        reservedEvent = null;
        saveLoadManager.ClearSaveData(SaveLoadManager.SaveDataType.autoSave);
    }

    public bool IsAllowMoveButton()
    {
        return !(IsAnimating || gameState != GameState.move);
    }

    public bool isAllowSkillButton(int button_num)
    {
        // Skill buttons work only in battle, when nothing is animating and the skill can be
        // activated.
        return !(IsAnimating || playerManager.GetPlayer().canActivateSkill(button_num) == false || gameState != GameState.battle);
    }

    public bool isAllowItemButton(int button_num)
    {
        var player = playerManager.GetPlayer();
        // Because && binds tighter than ||, this is true either when the item can be used in
        // battle, or when in move or shop state and the item is usable while moving. The second
        // branch does not look at IsAnimating.
        return !(IsAnimating || player.canActivateItem(button_num) == false || gameState != GameState.battle) ||
            (gameState == GameState.move || gameState == GameState.shop) && player.GetItem(button_num).GetCanActivateInMove();
    }

    public void AddModalAnime()
    {
        modalAnimeNum++;
    }

    public void RemoveModalAnime()
    {
        modalAnimeNum--;
    }

    // Use this for initialization
    public void Start()
    {
        playerManager = GetComponent<PlayerManager>();
        saveLoadManager = GameObject.Find("SaveLoadManager").GetComponent<SaveLoadManager>();
        SoundManager.PlayBGM(ClipContainer.BGM.field);
        ButtonList = new List<Button>();
        // Finds buttons by the names SkillButton0… and ItemButton…. A missing name makes
        // GameObject.Find return null, and the GetComponent call then throws.
        for (int i = 0; i < Defs.PLAYER_SKILL_MAX; i++)
        {
            var ButtonName = "SkillButton" + i.ToString();
            ButtonList.Add(GameObject.Find(ButtonName).GetComponent<Button>());
        }
        for (int i = 0; i < Defs.PLAYER_ITEM_MAX; i++)
        {
            var ButtonName = "ItemButton" + i.ToString();
            ButtonList.Add(GameObject.Find(ButtonName).GetComponent<Button>());

        }
        if (saveLoadManager.IsReservedContiuneForGameManager())
        {
            Debug.Log("Continue");
        }
        else
        {
            Debug.Log("GameStart");
            TipsChecker.TipsCheckGameStart();
        }
    }
}
