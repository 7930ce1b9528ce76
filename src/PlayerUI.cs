/*
 * Shows the player's stats, HP gauge and fight-button label, reading the player from PlayerManager
 * on every fixed step. Displayed HP eases toward real HP as in EnemyUI. While the main gauge lags
 * behind the eased value, the flashing gauge pulses in colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerUI : MonoBehaviour
{
    private PlayerManager playerManager;

    // 以下、ステータス表示用
    [SerializeField] private Text HPValue;
    [SerializeField] private Text HPMaxValue;
    [SerializeField] private Text ATKValue;
    [SerializeField] private Text DEFValue;

    [SerializeField] private Image gaugeValue;
    [SerializeField] private Image gaugeValueFlashing;
    [SerializeField] private Text fightButtonText;

    private int hpDecrease = 0;

    private float timeBase = 0;
    private bool isGaugeAnimeActive = false;

    private float hpOld;

    private void Start()
    {
        // InitHP reads the player right away, so a player must exist when Start runs.
        playerManager = GameObject.Find("Managers").GetComponent<PlayerManager>();
        InitHP();
    }

    void FixedUpdate()
    {
        Player player = playerManager.GetPlayer();
        if (player == null) { return; }

        UpdateHPShow();

        HPValue.text = ((int)hpOld).ToString();
        HPMaxValue.text = player.GetHPMax().ToString();
        ATKValue.text = player.GetAtk().ToString();
        DEFValue.text = player.GetDef().ToString();

        // Same two-layer gauge as EnemyUI. The float cast keeps integer HP from being divided as
        // integers.
        gaugeValue.fillAmount = (Mathf.Min(hpOld-hpDecrease, player.GetHP())) / (float)player.GetHPMax();
        gaugeValueFlashing.fillAmount = (hpOld) / (float)player.GetHPMax();

        UpdateGaugeAnime();

        // A player unable to act sees "×" for attack and a light-red wait label on the button
        // instead of the attack label.
        if(!player.canActNext())
        {
            ATKValue.text = "×";
            fightButtonText.text = "待機";
            fightButtonText.color = ColorExtensions.lightRed;
        }
        else
        {
            fightButtonText.text = "攻撃";
            fightButtonText.color = Color.white;
        }
    }

    private void UpdateGaugeAnime()
    {
        Player player = playerManager.GetPlayer();
        // True while the main gauge sits below the eased value, which happens while HP drains or
        // hpDecrease is above 0.
        bool isGaugeAhead = !(hpOld == Mathf.Min(hpOld - hpDecrease, player.GetHP()));

        // ゲージのアニメーションの開始・終了
        if (!isGaugeAnimeActive && isGaugeAhead)
        {
            isGaugeAnimeActive = true;
            // 初回に時間を先頭始点に調整しておく
            timeBase = Time.time;
        }
        else if (isGaugeAnimeActive && !isGaugeAhead)
        {
            isGaugeAnimeActive = false;
        }

        //フラッシュしているように見えるアニメーションを実現させるために、少しずつ変化するcos波で色変え用の値を生成する
        if (isGaugeAnimeActive)
        {
            // t swings from 0 to 1 and back about every 1.26 s (2π / 5). The colour blends from
            // light grey (203,203,203) at t = 0 to dark red (45,10,10) at t = 1.
            float t = (-Mathf.Cos((Time.time - timeBase) * 5.0f) + 1.0f) / 2.0f;
            float colorR = t * 45.0f / 255.0f + (1.0f - t) * 203.0f / 255.0f;
            float colorG = t * 10.0f / 255.0f + (1.0f - t) * 203.0f / 255.0f;
            float colorB = t * 10.0f / 255.0f + (1.0f - t) * 203.0f / 255.0f;
            gaugeValueFlashing.color = new Color(colorR, colorG, colorB);
        }
    }

    public void SetHPDecrease(int value)
    {
        hpDecrease = value;
    }

    private void InitHP()
    {
        Player player = playerManager.GetPlayer();
        hpOld = player.GetHP();
    }

    private void UpdateHPShow()
    {
        Player player = playerManager.GetPlayer();

        float animation = 0.25f;
        // Eases 25% toward the real HP per fixed step and snaps when within 1. E.g. 50 to 90 gives
        // 60, 67.5, and so on.
        float hpOldNext = (hpOld * (1f - animation)) + (player.GetHP() * animation);
        if (Mathf.Abs(hpOldNext - player.GetHP()) < 1.0f)
        {
            hpOldNext = player.GetHP();
        }
        hpOld = hpOldNext;
    }
}
