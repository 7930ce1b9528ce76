using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 所持品（スキル、アイテム、装備）のボタン表示と、スキルごとのダメージ予測の表示
/// </summary>
public class InventoryUI : MonoBehaviour
{
    [SerializeField] private InventoryButtonUI[] skillButtons;
    [SerializeField] private InventoryButtonUI[] itemButtons;
    [SerializeField] private InventoryButtonUI[] equipButtons;

    // 以下、ダメージ予測表示用（添字はスキル欄の番号）
    [SerializeField] private GameObject[] damageForeseeBases;
    [SerializeField] private Text[] damageForeseeValues;
    [SerializeField] private Image[] damageForeseeImages;

    private PlayerManager playerManager;
    private SpriteManager spriteManager;

    // Start is called before the first frame update
    void Start()
    {
        GameObject managers = GameObject.Find("Managers");
        playerManager = managers.GetComponent<PlayerManager>();
        spriteManager = managers.GetComponent<SpriteManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // The containers send no change notice, so the buttons are refilled from the player's
        // slots every frame; a load replaces the player, so it is fetched each time.
        Player player = playerManager.GetPlayer();
        for (int i = 0; i < skillButtons.Length; i++)
        {
            skillButtons[i].SetData(player.playerSkills.Items[i], i);
        }
        for (int i = 0; i < itemButtons.Length; i++)
        {
            itemButtons[i].SetData(player.playerItems.Items[i], i);
        }
        for (int i = 0; i < equipButtons.Length; i++)
        {
            equipButtons[i].SetData(player.GetEquip(i), i);
        }
    }

    /// <summary>
    /// Key i + 1 is skill slot i; invalid skills have no key and show nothing. Key 0, the plain
    /// attack, is shown by BattleUI.
    /// </summary>
    public void SetForeseeData(Dictionary<int, DamageForeseeData> damagesPlayerToEnemy)
    {
        for (int i = 0; i < damageForeseeBases.Length; i++)
        {
            DamageForeseeData data;
            bool exists = damagesPlayerToEnemy.TryGetValue(i + 1, out data);
            damageForeseeBases[i].SetActive(exists);
            if (!exists)
            {
                continue;
            }
            // 行動不能の間は予測の代わりに表示
            damageForeseeValues[i].text = data.canAct ? data.damageAmount.ToString() : GameString.CANNOT_ACT;
            damageForeseeImages[i].sprite = spriteManager.GetSprite
            (data.lethal ? SpriteManager.Sprites.ICON_LETHAL : SpriteManager.Sprites.ICON_DAMAGE);
        }
    }

    public void ClearForeseeData()
    {
        foreach (var foreseeBase in damageForeseeBases)
        {
            foreseeBase.SetActive(false);
        }
    }
}
