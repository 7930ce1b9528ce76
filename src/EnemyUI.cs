/*
 * Shows an enemy's stats, its next action and a two-layer HP gauge. SetCharacter must be called
 * first. Each FixedUpdate then eases a displayed HP value toward the real HP and draws both gauges
 * from it.
 */
using UnityEngine;
using UnityEngine.UI;


public class EnemyUI : MonoBehaviour
{
    private Enemy character;

    // 以下、ステータス表示用
    [SerializeField] protected Text HPValue;
    [SerializeField] protected Text HPMaxValue;
    [SerializeField] protected Text ATKValue;
    [SerializeField] protected Text DEFValue;

    [SerializeField] private Text textNext;
    [SerializeField] private Image gaugeValue;
    [SerializeField] private Image gaugeValueFlashing;
    
    [SerializeField] private Image enemySprite;

    private int hpDecrease = 0;
    private float hpOld;

    public void SetCharacter(Enemy chara)
    {
        character = chara;
        // Starting hpOld at the current HP stops the gauge draining from the previous enemy's
        // value.
        hpOld = character.GetHP();
        enemySprite.sprite = chara.GetSprite();

        // 被ダメージのフラッシュのマテリアルを設定している。
        Material flashableMaterial = chara.GetMaterial();
        if(flashableMaterial != null) {
            enemySprite.material = flashableMaterial;
        }
        else {
            // nullの時はデフォルトマテリアルに戻してあげないと他の敵の被ダメージのエフェクトが残り続けてしまう
            enemySprite.material = enemySprite.defaultMaterial;
        }
    }

    void FixedUpdate()
    {
        if (character == null) { return; }

        UpdateHPShow();

        // The shown HP is the eased value, truncated, not the real HP.
        HPValue.text = ((int)hpOld).ToString();
        HPMaxValue.text = character.GetHPMax().ToString();
        ATKValue.text = character.GetAtk().ToString();
        DEFValue.text = character.GetDef().ToString();

        if (character.canActNext())
        {
            // ダメージ
            string damage = string.Empty;
            // The damage number appears only when it is above 0; otherwise just the attack name is
            // shown.
            if(character.GetNextAttackDamageBase()>0)
            {
                damage = character.GetNextAttackDamageBase().ToString();
            }
            textNext.text = "<color=lightblue><size=16>Next</size></color> " + character.NextAttack.Name + " " + damage;
        }
        else
        {
            textNext.text = "<color=lightblue><size=16>Next</size></color> 行動不能";
        }

        // The main gauge shows the lower of (eased HP − pending decrease) and real HP, and the
        // flashing gauge shows eased HP. With max 100, HP 40 and hpOld 70, main is 0.4 and
        // flashing 0.7, so the gap marks HP still draining.
        gaugeValue.fillAmount = (Mathf.Min(hpOld-hpDecrease, character.GetHP())) / character.GetHPMax();
        gaugeValueFlashing.fillAmount = (hpOld) / character.GetHPMax();

    }

	public void SetHPDecrease(int value)
	{
		hpDecrease = value;
	}
    private void UpdateHPShow()
    {
        float animation = 0.25f;
        // Moves 25% of the way to the real HP each fixed step. From 100 toward 60 it goes 90,
        // 82.5, 76.9…, then snaps once within 1.
        float hpOldNext = (hpOld * (1f-animation)) +  (character.GetHP() * animation);
        if (Mathf.Abs(hpOldNext - character.GetHP()) < 1.0f)
        {
            hpOldNext = character.GetHP();
        }
        hpOld = hpOldNext;
    }

    /// <summary>
    /// Sends the current enemy's parameters to InfoManager on the Managers object.
    /// </summary>
    public void EnterInfo()
    {
        GameObject managers = GameObject.Find("Managers");
        InfoManager infoManager = managers.GetComponent<InfoManager>();

        infoManager.EnterInfo(character.GetEnemyParameter());
    }
}
