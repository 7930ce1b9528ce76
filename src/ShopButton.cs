using UnityEngine;
using UnityEngine.UI;

public class ShopButton : MonoBehaviour
{
    public PlayerObj PlayerObj { get; private set; }
    private ShopUI shopUI;
    private bool pushed;
    private int PushTimeCount;

    [SerializeField] private Text textName;
    [SerializeField] private Text textCost;
    [SerializeField] private Image iconType;
    [SerializeField] private GameObject rareFrame;
    [SerializeField] private Image iconItem;

    [SerializeField] private Image itemFrame;

    private InstructionBalloonManager instructionBalloon;

    // Start is called before the first frame update
    void Start()
    {
        shopUI = GameObject.Find("ShopUI").GetComponent<ShopUI>();
        instructionBalloon = GameObject.Find("Managers").GetComponent<InstructionBalloonManager>();
    }

    private void FixedUpdate()
    {
        if (PlayerObj == null)
        {
            return;
        }
        // Anything other than StatusChange gets a long-press detail balloon, while StatusChange
        // buys on any release.
        bool supportsLongPush = PlayerObj.GetType() != typeof(StatusChange);

        if (pushed)
        {
            PushTimeCount++;
            // FixedUpdate counts physics steps, so 20 steps is 0.4 s at Unity's default 0.02 s
            // fixed timestep.
            if (supportsLongPush && PushTimeCount >= Defs.TIME_SHORT_PUSH)
            {
                OnLongPush();
                PushTimeCount = 0;
                pushed = false;
            }
        }
        else if (PushTimeCount > 0)
        {
            // On release, a short press buys directly only with SkipConfirmSkills on and the
            // button interactable. Otherwise it opens the balloon. A StatusChange buys on release
            // only while interactable. A long press already reset the count, so release does
            // nothing more.
            if ((!supportsLongPush || (PushTimeCount < Defs.TIME_SHORT_PUSH && Options.SkipConfirmSkills)) && GetComponent<Button>().interactable) { OnShortPush(); }
            else if (supportsLongPush) { OnLongPush(); }
            PushTimeCount = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetData(PlayerObj obj)
    {
        PlayerObj = obj;
        var sprites = GameObject.Find("Managers").GetComponent<SpriteManager>();

        iconType.sprite = sprites.GetItemTypeSprite(obj.GetType());
        textName.text = obj.GetName();
        var pm = GameObject.Find("Managers").GetComponent<PlayerManager>();
        var player = pm.GetPlayer();
        // Price after relic adjustment, from the same call ShopUI uses for the affordability check
        // and the charge.
        int price = RelicFunc.GetFixedPrice(player, player.CharacterRelics, obj);
        textCost.text = price.ToString();
        rareFrame.SetActive(obj.GetRarity() == Defs.RARITY.Rare);

        iconItem.sprite = this.PlayerObj.GetSprite();
        iconItem.gameObject.SetActive(iconItem.sprite != null);
    }

    private void OnShortPush()
    {
        shopUI.OnChoice(PlayerObj);
        instructionBalloon.SetShow(false);
    }

    private void OnLongPush()
    {
        SoundManager.PlaySE(ClipContainer.SE.long_push);
        // The balloon's buy action reuses OnShortPush and is enabled only while the button is
        // interactable.
        instructionBalloon.SetParams(GameString.GetInstruction(PlayerObj), "購入", this.GetComponent<Button>().interactable, OnShortPush, ClipContainer.SE.purchase);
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

    public void SetAlpha(float alpha)
    {
        var canvasGroup = GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            canvasGroup.alpha = alpha;
        }
    }
}
