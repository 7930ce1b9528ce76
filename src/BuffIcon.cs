/*
 * Shows one status effect as an icon. BuffIconUI hands it an Effect through SetEffect, Update
 * mirrors the remaining turns every frame, and any push opens the instruction balloon with the
 * effect's name and description.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffIcon : MonoBehaviour, ILongShortPushReceiver
{
    // アイコン画像を表示するイメージ
    [SerializeField] private Image iconEffect;
    // 効果類の残りターン数を表示するテキスト
    [SerializeField] private Text remainTurn;

    // リソース保持のマネージャー
    private SpriteManager spriteManager;

    // 情報説明吹き出しマネージャー
    private InstructionBalloonManager instructionBalloon;

    // ステート取得及び効果削除用の変数
    private Effect effect;

    void Start()
    {
        // Managers上にあるマネージャー取得初期化処理
        Init();
    }

    /// <summary>
    /// Each manager is looked up only while still missing. SetEffect calls this too, because
    /// BuffIconUI calls SetEffect right after Instantiate, before Start has run.
    /// </summary>
    private void Init()
    {
        // managers内部のコンポーネント取得
        if (spriteManager == null)
        {
            GameObject managers = GameObject.Find("Managers");
            spriteManager = managers.GetComponent<SpriteManager>();
        }
        if (instructionBalloon == null)
        {
            GameObject managers = GameObject.Find("Managers");
            instructionBalloon = managers.GetComponent<InstructionBalloonManager>();
        }
    }

    void Update()
    {
        if (this.effect == null) { return; }
        remainTurn.text = effect.EffectTime.ToString();

        // An icon whose sprite is named "transparent" deactivates itself. After that its Update no
        // longer runs, so it stays hidden.
        if (this.iconEffect.sprite.name == "transparent")
        {
            gameObject.SetActive(false);
        }
    }
    public void SetEffect(Effect e)
    {
        // 実行時に電球のイメージがバグらないため...
        if (e == null) { return; }

        this.effect = e;
        // 実行時に電球のイメージがバグらないため...
        Init();
        iconEffect.sprite = spriteManager.GetSprite(effect.effecttype);        
    }

    public Effect GetEffect()
    {
        return effect;
    }

    public void OnLongPush()
    {
        OnPush();
    }

    public void OnShortPush()
    {
        OnPush();
    }

    public void OnPush()
    {
        // The text is the name and description on two lines. DoNone fills the callback argument so
        // no action follows.
        instructionBalloon.SetParams(
            effect.GetName() + System.Environment.NewLine + effect.GetDesc(),
            string.Empty,
            false,
            DoNone,
            ClipContainer.SE.select
            );

        instructionBalloon.SetShow(true);
    }

    public void DoNone() { }
}
