/*
 * Shows a row of reward buttons for a list of rewards and routes the outcome to RewardManager.
 * OnEnterReward opens the window, hides the dungeon UI and creates one button per reward, centred
 * in a row. OnLeaveReward closes the window with those buttons and restores the dungeon UI. A
 * choice goes straight to RewardManager.OnChoice. A skip either cancels at once or first asks for
 * confirmation in the instruction balloon, depending on a GameEnvironment setting.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RewardChoiceUI : MonoBehaviour
{
    [SerializeField]
    GameObject rewardButton;

    [SerializeField]
    WindowAnime window;

    [SerializeField]
    GameObject dungeonUI;

    InstructionBalloonManager instructionBalloon;

    /// <summary>
    /// Buttons of the current reward session; cleared on leave so the next session starts empty.
    /// </summary>
    List<GameObject> buttons = new List<GameObject>();

    /// <summary>
    /// True between OnEnterReward and OnLeaveReward.
    /// </summary>
    bool isEntered = false;

    // Start is called before the first frame update
    void Start()
    {
        GameObject managers = GameObject.Find("Managers");
        instructionBalloon = managers.GetComponent<InstructionBalloonManager>();
    }

    public void OnEnterReward(List<PlayerObj> playerObjs)
    {
        // Entering again without leaving first runs OnLeaveReward, so the list then holds only the
        // new rewards' buttons.
        if (isEntered)
        {
            OnLeaveReward();
        }
        window.Activate();

        dungeonUI.SetActive(false);

        foreach (var x in playerObjs)
        {
            GameObject button = CreateButton(x);
            buttons.Add(button);
        }

        // Positions are set only after every button exists, because each position depends on the
        // total count.
        UpdateUI();
        isEntered = true;
    }

    public void OnLeaveReward()
    {
        window.Deactivate(buttons);

        dungeonUI.SetActive(true);

        buttons.Clear();
        isEntered = false;
    }

    // Update is called once per frame
    void Update()
    {

    }


    void UpdateUI()
    {
        for(int i = 0; i < buttons.Count; i++)
        {
            buttons[i].transform.localPosition = GetPostion(i, buttons.Count);
        }
    }

    Vector3 GetPostion(int x, int xMax)
    {
        // Centres the row at 190 units per button. For 3 buttons, x is -190, 0 and 190:
        // (i - 1.5) * 190 + 95.
        return new Vector3((x - xMax / 2.0f) * 190 + 95, -105);
    }

    public void OnChoice(PlayerObj playerObj)
    {
        GameObject.Find("Managers").GetComponent<RewardManager>().OnChoice(playerObj);
        
    }

    public void OnCancel()
    {
        // A setting value of 0 skips confirmation and cancels immediately; any other value shows
        // the prompt.
        if (GameEnvironment.GetValue(GameEnvironment.EnvID.enableAlertOnSkip) == 0)
        {
            GameObject.Find("Managers").GetComponent<RewardManager>().OnCancel();
            return;
        }

        instructionBalloon.SetParams("報酬を選択せずにスキップします。本当によろしいですか？", "スキップ", true, new UnityEngine.Events.UnityAction(CallCancel), ClipContainer.SE.select);
        instructionBalloon.SetCancelText("考え直す");
        instructionBalloon.SetShow(true);
    }

    /// <summary>
    /// Confirm callback of the skip prompt: hides the balloon before telling RewardManager to
    /// cancel.
    /// </summary>
    void CallCancel()
    {
        instructionBalloon.SetShow(false);
        GameObject.Find("Managers").GetComponent<RewardManager>().OnCancel();
    }

    GameObject CreateButton(PlayerObj obj)
    {
        // Buttons are parented to the window, so the local positions from GetPostion are relative
        // to it.
        GameObject button = Instantiate(rewardButton, window.transform);
        button.GetComponent<RewardButton>().SetData(obj);
        return button;
    }
}
