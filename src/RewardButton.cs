/*
 * One reward option in the reward choice window. SetData fills the name, type icon, item sprite
 * and rare frame, and for StatusChange rewards the signed HP, ATK and DEF changes. Pointer events
 * only set flags; FixedUpdate counts fixed steps while the button is held and turns the press
 * either into a choice passed to RewardChoiceUI (short push) or into a description balloon (long
 * push) whose confirm runs the same choice. RewardChoiceUI and the balloon are looked up by object
 * name in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RewardButton : MonoBehaviour
{
    PlayerObj playerObj;

    RewardChoiceUI rewardChoiceUI;

    [SerializeField]
    Text textName;
    [SerializeField]
    Image iconType;

    [SerializeField]
    GameObject statusChangeObj;

    [SerializeField]
    Text HPValue;
    [SerializeField]
    Text ATKValue;
    [SerializeField]
    Text DEFValue;

    [SerializeField]
    GameObject rareFrame;

    [SerializeField]
    Image iconItem;
    [SerializeField]
    Image itemFrame;

    /// <summary>
    /// pushed is set by OnPointerDown and OnPointerUp; PushTimeCount counts FixedUpdate steps while
    /// held and is zeroed whenever a press is resolved.
    /// </summary>
    bool pushed = false;
    int PushTimeCount = 0;

    bool canceled = false;

    InstructionBalloonManager instructionBalloon;

    // Start is called before the first frame update
    void Start()
    {
        rewardChoiceUI = GameObject.Find("RewardUI").GetComponent<RewardChoiceUI>();
        instructionBalloon = GameObject.Find("Managers").GetComponent<InstructionBalloonManager>();
    }


    void FixedUpdate()
    {
        if(playerObj == null)
        {
            return;
        }

        // True for everything except StatusChange; only those rewards support a long press.
        bool supportsLongPush = playerObj.GetType() != typeof(StatusChange);

        if (pushed)
        {
            PushTimeCount++;

            // A held press that reaches TIME_SHORT_PUSH steps opens the balloon at once and clears
            // both the count and pushed, so the later release does nothing.
            if (supportsLongPush && PushTimeCount >= Defs.TIME_SHORT_PUSH)
            {
                OnLongPush();
                PushTimeCount = 0;
                pushed = false;
            }
        }
        else
        {
            if(PushTimeCount > 0)
            {
                // On release, StatusChange rewards are chosen at once. Other rewards are chosen
                // directly only when released before TIME_SHORT_PUSH with SkipConfirmSkills on and
                // the button interactable; otherwise the balloon opens, so with SkipConfirmSkills
                // off even a quick tap shows the balloon.
                if(!supportsLongPush || (PushTimeCount < Defs.TIME_SHORT_PUSH && Options.SkipConfirmSkills && GetComponent<Button>().interactable))
                {
                    OnShortPush();
                }
                else
                {
                    OnLongPush();
                }
                PushTimeCount = 0;
            }
        }

        // Cancel is applied after the press logic, so a release and a cancel in the same step
        // still resolve the release first.
        if (canceled)
        {
            PushTimeCount = 0;
            pushed = false;
            canceled = false;
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Adds a plus only for positive values: 3 gives "+3", -2 gives "-2" and 0 gives "0".
    /// </summary>
    string GetValueWithPlus(int val)
    {
        if (val > 0)
        {
            return "+" + val;
        }
        return val.ToString();
    }

    public void SetData(PlayerObj obj)
    {
        playerObj = obj;

        SpriteManager spriteManager = GameObject.Find("Managers").GetComponent<SpriteManager>();

        iconType.sprite = spriteManager.GetItemTypeSprite(obj.GetType());
        iconItem.sprite = playerObj.GetSprite();
        // The item image is hidden when the reward has no sprite.
        iconItem.gameObject.SetActive(iconItem.sprite != null);

        bool isStatus = obj.GetType() == typeof(StatusChange);
        statusChangeObj.SetActive(isStatus);
        if (isStatus)
        {
            StatusChange status = (StatusChange)obj;
            HPValue.text = GetValueWithPlus(status.statusData.HPMax);
            ATKValue.text = GetValueWithPlus(status.statusData.ATK);
            DEFValue.text = GetValueWithPlus(status.statusData.DEF);
        }

        rareFrame.SetActive(obj.GetRarity() == Defs.RARITY.Rare);
        textName.text = obj.GetName();
    }

    void OnShortPush()
    {
        rewardChoiceUI.OnChoice(playerObj);

        instructionBalloon.SetShow(false);
    }
    void OnLongPush()
    {
        SoundManager.PlaySE(ClipContainer.SE.long_push);

        // The balloon's confirm is enabled only while this button is interactable; confirming runs
        // OnShortPush, which chooses the reward and hides the balloon.
        instructionBalloon.SetParams(GameString.GetInstruction(playerObj), "取得", GetComponent<Button>().interactable,
            new UnityEngine.Events.UnityAction(OnShortPush), ClipContainer.SE.select);
        instructionBalloon.SetShow(true);
    }

    public void OnPointerDown()
    {
        pushed = true;
    }

    public void OnPointerUp()
    {
        pushed = false;
    }

    public void OnCancel()
    {
        canceled = true;
    }

}
