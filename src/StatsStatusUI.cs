/*
 * Shows the stored player's max HP, attack, defence, equipment, items, skills and relics on the
 * statistics screen, read once in Start from StatisticsManager. Unlike GameOverStatusUI, it does
 * not clear skill effects before reading the stats. Slot and relic display follow the same rules:
 * valid entries in white, empty ones dimmed, relic images hidden beyond the relic count.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsStatusUI : MonoBehaviour
{
    [SerializeField]
    Text hp;
    [SerializeField]
    Text atk;
    [SerializeField]
    Text def;
    [SerializeField]
    Image[] equips;
    [SerializeField]
    Image[] items;
    [SerializeField]
    Image[] skills;
    [SerializeField]
    Image[] relics;

    // Start is called before the first frame update
    void Start()
    {
        Player player = StatisticsManager.GetPlayerStored();

        hp.text = player.GetHPMax().ToString();
        atk.text = player.GetAtk().ToString();
        def.text = player.GetDef().ToString();

        // The equips, items and skills arrays each need at least as many images as their Defs
        // maxima, or indexing throws.
        for (int i = 0; i < Defs.PLAYER_EQUIP_MAX; i++)
        {
            // Null is checked before IsValid; a null slot and an invalid one both render as empty.
            bool isValid = player.GetEquip(i) != null && player.GetEquip(i).IsValid();
            if (isValid)
            {
                equips[i].sprite = player.GetEquip(i).GetSprite();
                equips[i].color = Color.white;
            }
            else
            {
                equips[i].sprite = null;
                // The empty look is 50% grey at half alpha, with the sprite removed.
                equips[i].color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            }
        }

        for (int i = 0; i < Defs.PLAYER_ITEM_MAX; i++)
        {
            bool isValid = player.GetItem(i) != null && player.GetItem(i).IsValid();
            if (isValid)
            {
                items[i].sprite = player.GetItem(i).GetSprite();
                items[i].color = Color.white;
            }
            else
            {
                items[i].sprite = null;
                items[i].color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            }
        }

        for (int i = 0; i < Defs.PLAYER_SKILL_MAX; i++)
        {
            bool isValid = player.GetSkill(i) != null && player.GetSkill(i).IsValid();
            if (isValid)
            {
                skills[i].sprite = player.GetSkill(i).GetSprite();
                skills[i].color = Color.white;
            }
            else
            {
                skills[i].sprite = null;
                skills[i].color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            }
        }

        // The loop runs over the images, not the relics: 3 images with 1 relic show image 0 and
        // hide images 1 and 2.
        for (int i = 0; i < relics.Length; i++)
        {
            if (i >= player.CharacterRelics.Count)
            {
                relics[i].gameObject.SetActive(false);
            }
            else
            {
                var relic = player.CharacterRelics[i];
                relics[i].gameObject.SetActive(true);
                relics[i].sprite = relic.GetSprite();
            }
        }
    }
}
