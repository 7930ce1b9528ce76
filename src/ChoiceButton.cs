using UnityEngine;

/// <summary>
/// 所持品エリア（"EquipArea", "ItemArea", "SkillArea"）の選択モード。
/// While a mode is set, a press on one of the area's InventoryButtonUI picks that owned object
/// for the mode instead of using it.
/// </summary>
public class ChoiceButton : MonoBehaviour
{
    public enum ButtonType
    {
        Equip,
        Item,
        Skill
    }

    enum Mode
    {
        none,
        replaceFromReward,
        replaceFromShop,
        sellFromShop,
        skillHeal
    }

    Mode mode = Mode.none;
    // 入れ替えで手に入れる報酬、商品
    PlayerObj newObj;

    TouchScreenUI touchScreen;

    // Start is called before the first frame update
    void Start()
    {
        touchScreen = GameObject.Find("Managers").GetComponent<TouchScreenManager>().GetTouchScreen();
    }

    /// <summary>
    /// The areas are found by name, e.g. ButtonType.Item gives "ItemArea".
    /// </summary>
    public static ChoiceButton GetChoiceButton(ButtonType type)
    {
        return GameObject.Find(type + "Area").GetComponent<ChoiceButton>();
    }

    public void SetNewObjFromReward(PlayerObj obj)
    {
        mode = Mode.replaceFromReward;
        newObj = obj;
    }

    public void SetNewObjFromShop(PlayerObj obj)
    {
        mode = Mode.replaceFromShop;
        newObj = obj;
    }

    public void SetSellModeFromShop()
    {
        mode = Mode.sellFromShop;
        newObj = null;
        GameObject.Find("Managers").GetComponent<ShopManager>().OnEnterSellMode();
    }

    public void SetSkillHealMode()
    {
        mode = Mode.skillHeal;
        newObj = null;
    }

    public void ClearMode()
    {
        if (mode == Mode.sellFromShop)
        {
            GameObject.Find("Managers").GetComponent<ShopManager>().OnLeaveSellMode();
        }
        mode = Mode.none;
        newObj = null;
    }

    public bool IsChoiceMode()
    {
        // A mode lasts only while the touch screen asks for the pick. ChoiceThink's cancel and
        // leaving the shop close it without clearing the mode, so a mode left behind ends here.
        if (mode != Mode.none && !touchScreen.gameObject.activeSelf)
        {
            ClearMode();
        }
        return mode != Mode.none;
    }

    /// <summary>
    /// 吹き出しの実行ボタンの文字
    /// </summary>
    public string GetButtonText()
    {
        switch (mode)
        {
            case Mode.replaceFromReward:
                return GameString.DISCARD_BUTTON;
            case Mode.replaceFromShop:
            case Mode.sellFromShop:
                return GameString.SELL_BUTTON;
            case Mode.skillHeal:
                return GameString.HEAL_BUTTON;
            default:
                return GameString.USE_BUTTON;
        }
    }

    /// <summary>
    /// The same guide the touch screen shows, repeated in the balloon under the description.
    /// </summary>
    public string GetGuideText()
    {
        switch (mode)
        {
            case Mode.replaceFromReward:
                if (newObj.GetType() == typeof(Equip)) return GameString.GUIDE_EQUIP_REPLACE;
                if (newObj.GetType() == typeof(Item)) return GameString.GUIDE_ITEM_REPLACE;
                return GameString.GUIDE_SKILL_REPLACE;
            case Mode.replaceFromShop:
                return GameString.GUIDE_ITEM_SELL_REPLACE;
            case Mode.sellFromShop:
                return GameString.GUIDE_ITEM_SELL;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Carries out the mode on the picked owned object; the mode ends with it.
    /// </summary>
    public void OnChoice(PlayerObj picked)
    {
        GameObject managers = GameObject.Find("Managers");
        Player player = managers.GetComponent<PlayerManager>().GetPlayer();
        PlayerObjManager objManager = managers.GetComponent<PlayerObjManager>();
        PlayerObj obj = newObj;
        switch (mode)
        {
            case Mode.replaceFromReward:
                //選んだ所持品を捨てて報酬と入れ替え、次の報酬へ
                objManager.Replace(obj, picked);
                ClearMode();
                managers.GetComponent<RewardManager>().ToNext();
                break;
            case Mode.replaceFromShop:
                //選んだ所持品を売却して、代わりに商品を購入
                player.ChangeMoney(Defs.GetSellValue(picked));
                objManager.Replace(obj, picked);
                ClearMode();
                GameObject.Find("ShopUI").GetComponent<ShopUI>().Purchase(obj);
                break;
            case Mode.sellFromShop:
                //売却
                player.ChangeMoney(Defs.GetSellValue(picked));
                objManager.Remove(picked);
                // Sell mode is set on all three areas; this clears them and closes the touch
                // screen.
                GameObject.Find("ShopUI").GetComponent<ShopUI>().OnCancelReplace();
                break;
            case Mode.skillHeal:
                //使用回数を最大の半分（切り上げ）回復して、イベント終了
                Skill skill = (Skill)picked;
                skill.GainTimesOfUse((skill.GetTimesOfUseMax() + 1) / 2);
                ClearMode();
                managers.GetComponent<EventManager>().NotifyChoiceEnd(new ChoiceThink());
                break;
        }
    }
}
