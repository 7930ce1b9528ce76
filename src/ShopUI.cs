/*
 * Runs the shop screen. OnEnterShop builds one button per offered object, and while the shop is
 * open UpdateUI lays the buttons out each frame and enables only items that are affordable, unsold
 * and in a category below its cap. A ShopButton's short press calls OnChoice, which buys directly
 * through Purchase or, when the category is full, puts the matching ChoiceButton into replace mode
 * behind the touch screen. OnLeaveShop passes the buttons and sold-out markers to the window to
 * deactivate, then empties the lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopUI : MonoBehaviour
{
    [SerializeField] private GameObject shopButton;
    [SerializeField] private WindowAnime window;
    [SerializeField] private GameObject dungeonUI;

    [SerializeField] private GameObject soldOutMarker;

    [SerializeField] private TouchScreenUI touchScreen;

    PlayerManager playerManager;

    bool isEntered = false;

    /// <summary>
    /// buttons and goods run in parallel, so button i shows goods[i], because OnEnterShop creates
    /// the buttons in list order; UpdateUI relies on this.
    /// </summary>
    List<GameObject> buttons = new List<GameObject>();
    List<PlayerObj> goods = new List<PlayerObj>();
    /// <summary>
    /// Holds the objects bought during this visit, compared by reference; it is cleared on each
    /// entry.
    /// </summary>
    List<PlayerObj> goodsSold = new List<PlayerObj>();
    List<GameObject> soldOutMarkers = new List<GameObject>();

    public void OnEnterShop(List<PlayerObj> playerObjs)
    {
        goodsSold.Clear();
        // Keeps the caller's list itself, not a copy. buttons is not cleared here, so OnLeaveShop
        // must run between visits to keep buttons aligned with goods.
        goods = playerObjs;
        window.Activate();
        dungeonUI.SetActive(false);
        foreach (var obj in playerObjs)
        {
            var newbutton = CreateButton(obj);
            buttons.Add(newbutton);
        }

        // Update does nothing until this flag is set, so the per-frame refresh runs only while the
        // shop is open.
        isEntered = true;
    }

    public void Update()
    {
        if (!isEntered)
        {
            return;
        }

        UpdateUI();
    }

    public void OnLeaveShop()
    {
        var deactiveObjs = new List<GameObject>();
        deactiveObjs.AddRange(buttons);
        deactiveObjs.AddRange(soldOutMarkers);
        // The window receives the buttons and markers to deactivate, and the lists are cleared
        // afterward so the next visit starts empty.
        window.Deactivate(deactiveObjs);
        dungeonUI.SetActive(true);
        soldOutMarkers.Clear();
        buttons.Clear();

        touchScreen.Deactivate();

        isEntered = false;
    }

    // Start is called before the first frame update
    void Start()
    {
        playerManager = GameObject.Find("Managers").GetComponent<PlayerManager>();
    }

    void UpdateUI()
    {
        var pom = GameObject.Find("Managers").GetComponent<PlayerObjManager>();
        var player = playerManager.GetPlayer();
        int money = player.Money;
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].transform.localPosition = GetPostion(i, buttons.Count);
            // An item is buyable only if money covers the relic-adjusted price, the item hasn't
            // been sold this visit, and its type isn't at its maximum count. For example, with 100
            // money and a price of 120, the button is disabled and drawn at half alpha.
            bool purchasable = money >= RelicFunc.GetFixedPrice(player, player.CharacterRelics, goods[i])
                && !goodsSold.Exists(t => t == goods[i])
                && !pom.IsMax(goods[i].GetType());
            buttons[i].GetComponent<Button>().interactable = purchasable;
            buttons[i].GetComponent<ShopButton>().SetAlpha(purchasable ? 1.0f : 0.5f);
        }
    }

    /// <summary>
    /// Lays buttons out in a grid of three columns 190 apart and rows 158 apart; (count+2)/3 gives
    /// the row count by integer division. With 5 items, index 0 lands at (-253, -242) and index 4
    /// at (-63, -84).
    /// </summary>
    Vector3 GetPostion(int index, int count)
    {
        return new Vector3((index % 3 - Mathf.Min(count, 3) / 2.0f) * 190f + 32, (index / 3 - (count + 3 - 1) / 3 / 2.0f) * 158f - 84f, 0);
    }

    public void OnChoice(PlayerObj playerObj)
    {
        PlayerObjManager pom = GameObject.Find("Managers").GetComponent<PlayerObjManager>();

        // When the category is full, the purchase waits for the player to pick an item to give up;
        // the ChoiceButton is chosen by the exact runtime type of the object.
        if (pom.IsMax(playerObj.GetType()))
        {
            touchScreen.Activate(OnCancelReplace, "代わりに売却するアイテムを選択して下さい");
            ChoiceButton choiceButton = null;
            if (playerObj.GetType() == typeof(Equip))
            {
                choiceButton = ChoiceButton.GetChoiceButton(ChoiceButton.ButtonType.Equip);
            }
            else if (playerObj.GetType() == typeof(Item))
            {
                choiceButton = ChoiceButton.GetChoiceButton(ChoiceButton.ButtonType.Item);
            }
            else if (playerObj.GetType() == typeof(Skill))
            {
                choiceButton = ChoiceButton.GetChoiceButton(ChoiceButton.ButtonType.Skill);
            }

            choiceButton.SetNewObjFromShop(playerObj);
        }
        else
        {
            // Adds the object to the inventory first, then charges the price and marks it sold.
            pom.Add(playerObj);
            Purchase(playerObj);
        }
    }

    /// <summary>
    /// Touch-screen callback for both replace and sell modes: it removes the overlay and resets the
    /// mode of all three ChoiceButton categories.
    /// </summary>
    public void OnCancelReplace()
    {
        touchScreen.Deactivate();
        ChoiceButton.GetChoiceButton(ChoiceButton.ButtonType.Equip).ClearMode();
        ChoiceButton.GetChoiceButton(ChoiceButton.ButtonType.Item).ClearMode();
        ChoiceButton.GetChoiceButton(ChoiceButton.ButtonType.Skill).ClearMode();
    }

    public void OnCancel()
    {
        var sm = GameObject.Find("Managers").GetComponent<ShopManager>();
        sm.OnCancel();
    }

    /// <summary>
    /// Puts every category into sell mode; a pointer release on the overlay cancels through
    /// OnCancelReplace.
    /// </summary>
    public void OnSellButton()
    {
        touchScreen.Activate(OnCancelReplace, "売却するアイテムを選択して下さい");
        ChoiceButton.GetChoiceButton(ChoiceButton.ButtonType.Equip).SetSellModeFromShop();
        ChoiceButton.GetChoiceButton(ChoiceButton.ButtonType.Item).SetSellModeFromShop();
        ChoiceButton.GetChoiceButton(ChoiceButton.ButtonType.Skill).SetSellModeFromShop();
    }

    void AddSoldOutMarker(PlayerObj playerObj)
    {
        // Finds the button by reference to its PlayerObj. The marker goes at that button's world
        // position, tilted 45 degrees, under the window, and is tracked so OnLeaveShop removes it.
        var button = buttons.Find(x => x.GetComponent<ShopButton>().PlayerObj == playerObj);
        var marker = Instantiate(soldOutMarker, button.transform.position, Quaternion.AngleAxis(45, Vector3.forward), window.transform);
        soldOutMarkers.Add(marker);
    }

    GameObject CreateButton(PlayerObj obj)
    {
        var button = Instantiate(shopButton, window.transform);
        button.GetComponent<ShopButton>().SetData(obj);

        return button;
    }

    public void Purchase(PlayerObj playerObj)
    {
        var player = playerManager.GetPlayer();
        // Recomputes the price at purchase time with the same RelicFunc call used for the display
        // and the enabled check, and subtracts it.
        player.ChangeMoney(-RelicFunc.GetFixedPrice(player, player.CharacterRelics, playerObj));
        goodsSold.Add(playerObj);
        AddSoldOutMarker(playerObj);
        touchScreen.Deactivate();
    }
}
