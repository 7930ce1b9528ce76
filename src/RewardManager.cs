/*
 * Runs the reward flow after an enemy is beaten or when a list of rewards is handed in. Rewards
 * are kept as a queue of choice pages: each RewardStart fills rewardLists and calls ToNext. ToNext
 * shows the front page in the reward UI and removes it from the queue. Choosing or cancelling
 * calls ToNext again, and once the queue is empty the reward UI closes and the game returns to the
 * move state. If the player's slots of that kind are full, a choice instead passes the object to
 * that area's ChoiceButton and opens the touch screen, without advancing the queue.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardManager : MonoBehaviour
{
    [SerializeField]
    RewardChoiceUI rewardChoiceUI;
    [SerializeField]
    TouchScreenUI touchScreen;
    ChoiceButton button;

    /// <summary>
    /// Holds the pages not yet shown; the page on screen has already been removed.
    /// </summary>
    List<List<PlayerObj>> rewardLists = new List<List<PlayerObj>>();


    public void RewardStart(Enemy enemy)
    {
        Player player = GetComponent<PlayerManager>().GetPlayer();
        // The money is granted at once, before any page appears: the drop for the enemy's rank and
        // rarity, adjusted by the player's relics.
        player.ChangeMoney(RelicFunc.GainFixedMoney(RandomFunc.GetMoneyDropOnEnemy(enemy.Rank,enemy.Rarity),player.CharacterRelics));

        rewardLists.Clear();

        List<PlayerObj> rewardStatusChange = RewardFunc.GetRewardStatusChange(enemy.Rank,enemy.StatusChangeType,enemy.Rarity, enemy.BaseRank);
        rewardLists.Add(rewardStatusChange);
        List<PlayerObj> rewardActivated = RandomFunc.GetRewardActivated(enemy.Rank);
        rewardLists.Add(rewardActivated);

        // Shows the status change page first; the activated-reward page waits in the queue.
        ToNext();

        TipsChecker.TipsCheckReward();
        SoundManager.PlaySE(ClipContainer.SE.fanfare);
    }

    public void DefeatBoss()
    {
        rewardLists.Clear();
        // With an empty queue, this closes the rewards immediately and returns the game to moving.
        ToNext();
    }

    public void RewardStart(List<PlayerObj> rewards)
    {
        rewardLists.Clear();
        rewardLists.Add(rewards);

        // The type must match exactly: only objects whose runtime type is Relic trigger the tip.
        if(rewards.Exists(x => x.GetType() == typeof(Relic))){
            TipsChecker.TipsCheckRelic();
        }

        ToNext();
        SoundManager.PlaySE(ClipContainer.SE.fanfare);
    }

    public void RewardEnd()
    {
        rewardChoiceUI.OnLeaveReward();
    }

    public void OnChoice(PlayerObj playerObj)
    {
        PlayerObjManager objManager = GetComponent<PlayerObjManager>();
        if (objManager.IsMax(playerObj.GetType()))
        {
            string areaName = string.Empty;
            string label = string.Empty;
            if (playerObj.GetType() == typeof(Equip)){
                areaName = "EquipArea";
                label = "代わりに捨てる装備を選択して下さい";
            }else if (playerObj.GetType() == typeof(Item)){
                areaName = "ItemArea";
                label = "代わりに捨てるアイテムを選択して下さい";
            }else if (playerObj.GetType() == typeof(Skill)){
                areaName = "SkillArea";
                label = "代わりに捨てるスキルを選択して下さい";
            }
            button = GameObject.Find(areaName).GetComponent<ChoiceButton>();
            button.SetNewObjFromReward(playerObj);
            touchScreen.Activate(OnCancelReplace,label);
        }
        else
        {
            objManager.Add(playerObj);
            ToNext();
        }
    }

    public void OnCancelReplace(){
        touchScreen.Deactivate();
        button.ClearMode();
    }

    public void OnCancel()
    {
        ToNext();
    }

    public void ToNext()
    {
        touchScreen.Deactivate();
        if (rewardLists.Count == 0)
        {
            RewardEnd();
            GetComponent<GameManager>().EnterMoveState();
        }
        else
        {
            rewardChoiceUI.OnEnterReward(rewardLists[0]);
            rewardLists.RemoveAt(0);
        }
    }
}
