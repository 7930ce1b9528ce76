using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 所持スキル、アイテム、装備のボタン（"SkillButton0".."SkillButton3", "ItemButton0", "ItemButton1" と装備欄）。
/// A short press uses the object, a long press opens its description balloon. While the area's
/// ChoiceButton has a mode, a press picks the object for that mode instead.
/// </summary>
[RequireComponent(typeof(Button))]
[RequireComponent(typeof(LongPushReceiver))]
public class InventoryButtonUI : MonoBehaviour, ILongShortPushReceiver
{
    public PlayerObj PlayerObj { get; private set; }
    // 所持枠の番号
    private int index;

    [SerializeField] private Text textName;
    [SerializeField] private Image iconItem;
    // Remaining uses; set only on the skill buttons.
    [SerializeField] private Text textTimesOfUse;

    private GameManager gameManager;
    private BattleManager battleManager;
    private ItemActivationManager itemActivationManager;
    private InstructionBalloonManager instructionBalloon;
    private ChoiceButton choiceButton;

    // Start is called before the first frame update
    void Start()
    {
        GameObject managers = GameObject.Find("Managers");
        gameManager = managers.GetComponent<GameManager>();
        battleManager = managers.GetComponent<BattleManager>();
        itemActivationManager = managers.GetComponent<ItemActivationManager>();
        instructionBalloon = managers.GetComponent<InstructionBalloonManager>();
        choiceButton = GetComponentInParent<ChoiceButton>();
    }

    /// <summary>
    /// Called every frame by InventoryUI with the player's object in slot i (an empty slot holds
    /// an invalid placeholder).
    /// </summary>
    public void SetData(PlayerObj obj, int i)
    {
        PlayerObj = obj;
        index = i;
        bool isValid = obj.IsValid();
        textName.text = obj.GetName();
        iconItem.sprite = isValid ? obj.GetSprite() : null;
        iconItem.gameObject.SetActive(iconItem.sprite != null);
        if (textTimesOfUse != null)
        {
            textTimesOfUse.text = isValid ? ((Skill)obj).GetTimesOfUse() + "/" + ((Skill)obj).GetTimesOfUseMax() : string.Empty;
        }
        GetComponent<Button>().interactable = IsAllowed();
    }

    bool IsAllowed()
    {
        if (PlayerObj == null || !PlayerObj.IsValid())
        {
            return false;
        }
        if (choiceButton.IsChoiceMode())
        {
            return true;
        }
        if (PlayerObj.GetType() == typeof(Skill))
        {
            return gameManager.isAllowSkillButton(index);
        }
        if (PlayerObj.GetType() == typeof(Item))
        {
            return gameManager.isAllowItemButton(index);
        }
        // Equipment has no use of its own.
        return false;
    }

    void DoAction()
    {
        instructionBalloon.SetShow(false);
        // Checked again, since the balloon may have stayed open while the state changed.
        if (!IsAllowed())
        {
            return;
        }
        if (choiceButton.IsChoiceMode())
        {
            choiceButton.OnChoice(PlayerObj);
        }
        else if (PlayerObj.GetType() == typeof(Skill))
        {
            //スキル使用：キー0は通常攻撃なので、スキル欄 i はキー i + 1
            ((Skill)PlayerObj).CountTimesOfUse();
            battleManager.UpdateTurn(index + 1);
        }
        else if (PlayerObj.GetType() == typeof(Item))
        {
            //アイテム使用
            itemActivationManager.ProcessActivatedEffect((Item)PlayerObj);
        }
    }

    public void OnShortPush()
    {
        // 空欄は何もしない
        if (PlayerObj == null || !PlayerObj.IsValid())
        {
            return;
        }
        // With the short-push setting on, a short press acts at once when it can; otherwise it
        // opens the balloon, as ShopButton does with SkipConfirmSkills.
        if (GameEnvironment.GetValue(GameEnvironment.EnvID.enableShortPush) != 0 && IsAllowed())
        {
            DoAction();
        }
        else
        {
            OnLongPush();
        }
    }

    public void OnLongPush()
    {
        if (PlayerObj == null || !PlayerObj.IsValid())
        {
            return;
        }
        SoundManager.PlaySE(ClipContainer.SE.long_push);
        string instruction = GameString.GetInstruction(PlayerObj);
        string buttonText = GameString.USE_BUTTON;
        if (choiceButton.IsChoiceMode())
        {
            instruction += choiceButton.GetGuideText();
            buttonText = choiceButton.GetButtonText();
        }
        // The action is enabled only while it is allowed, and runs the same path as a short press.
        instructionBalloon.SetParams(instruction, buttonText, IsAllowed(), DoAction);
        instructionBalloon.SetShow(true);
    }
}
