/*
 * Pause menu window. Activate opens it and sets the restart label by difficulty. While it is
 * active, any click or touch release closes it, except during the first frame after opening.
 * Restart and title actions are gated by isOperated. Restart asks for confirmation through the
 * instruction balloon, whose confirm callback is CallContinue on normal difficulty and CallRestart
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuUI : MonoBehaviour
{
    [SerializeField]
    WindowAnime window;
    bool active;
    bool isOperated;
    InstructionBalloonManager instructionBalloon;
    [SerializeField]
    Text textRestart;

    bool firstTouch = true;

    // Start is called before the first frame update
    void Start()
    {
        instructionBalloon = GameObject.Find("Managers").GetComponent<InstructionBalloonManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!active)
        {
            return;
        }
        // Activate sets this flag and this branch clears it, so exactly one Update is skipped per
        // opening.
        if (firstTouch)
        {
            // タップを始めたときの1回目のタップは読まれないようにする
            firstTouch = false;
            return;
        }
        // The mouse release is checked first. Touch is read only when there is no mouse release,
        // and only the first touch counts.
        if (Input.GetMouseButtonUp(0))
        {
            Deactivate();
        }
        else
        {
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    Deactivate();
                }
            }
        }
    }

    public void Activate()
    {
        // Repeated calls do nothing, so the flags are not reset while the menu is open.
        if (active)
        {
            return;
        }
        active = true;
        // Reopening clears isOperated, so the actions work again.
        isOperated = false;
        firstTouch = true;
        window.Activate();
        TipsManager.Deactivate();
        Player player = GameObject.Find("Managers").GetComponent<PlayerManager>().GetPlayer();
        textRestart.text = player.Difficulty == Defs.DIFFICULTY_TYPE.normal ? "コンティニュー" : "リスタート";
    }

    public void Deactivate()
    {
        if (!active)
        {
            return;
        }
        active = false;
        isOperated = false;
        window.Deactivate();
    }

    public void OnRestart()
    {
        if (isOperated)
        {
            return;
        }
        // Reset only by Activate or Deactivate, so a second press is ignored while the balloon is
        // up.
        isOperated = true;
        Player player = GameObject.Find("Managers").GetComponent<PlayerManager>().GetPlayer();
        if (player.Difficulty == Defs.DIFFICULTY_TYPE.normal)
        {
            instructionBalloon.SetParams(
                    "現在の冒険を諦めて、コンティニューしますか？",
                    "<size=18>コンティニュー</size>",
                    true,
                    CallContinue,
                    ClipContainer.SE.select);
        }
        else
        {
            instructionBalloon.SetParams(
                "現在の冒険を諦めて、最初からやり直しますか？",
                "諦める",
                true,
                CallRestart,
                ClipContainer.SE.select);
        }
        instructionBalloon.SetCancelText("考え直す");
        instructionBalloon.SetShow(true);
    }
    void CallRestart()
    {
        instructionBalloon.SetShow(false);
        // The auto-save is cleared before loading, so the new run does not resume the abandoned
        // one.
        GameObject.Find("SaveLoadManager").GetComponent<SaveLoadManager>().ClearSaveData(SaveLoadManager.SaveDataType.autoSave);
        AsyncOperation async = SceneManager.LoadSceneAsync("main scene");
        async.allowSceneActivation = false;
        Initiate.Fade(async, Color.black, 3);
    }
    void CallContinue()
    {
        // Continue keeps the save data and goes through "dummy", the same as continuing from game
        // over.
        AsyncOperation async = SceneManager.LoadSceneAsync("dummy");
        async.allowSceneActivation = false;
        Initiate.Fade(async, Color.black, 3);
    }

    public void OnTitle()
    {
        if (isOperated)
        {
            return;
        }
        isOperated = true;
        // Returning to the title asks for no confirmation.
        AsyncOperation async = SceneManager.LoadSceneAsync("title");
        async.allowSceneActivation = false;
        Initiate.Fade(async, Color.black, 3);
    }
}
