/*
 * Fills the game-over status panel once in Start from the player held by the PlayerManager on the
 * object named Managers. Skill effects are cleared first, and then max HP, attack and defence are
 * read. Equipment, item and skill slots each show a valid entry's sprite in white or an empty,
 * dimmed slot. Relic images are shown for as many relics as the player holds and hidden beyond
 * that. The touch-screen handler is also switched into its game-over mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverStatusUI : MonoBehaviour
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
        Player player = GameObject.Find("Managers").GetComponent<PlayerManager>().GetPlayer();
        // Runs before the stat reads below, so those values are taken after skill effects are
        // cleared.
        player.ClearSkillEffects();

        hp.text = player.GetHPMax().ToString();
        atk.text = player.GetAtk().ToString();
        def.text = player.GetDef().ToString();
        GameObject.Find("Managers").GetComponent<TouchScreenManager>().GetTouchScreenOnGameOver().ActivateOnGameOver();

        // equips must hold at least Defs.PLAYER_EQUIP_MAX images, and items and skills below
        // likewise need their own maxima, or indexing throws.
        for (int i = 0; i < Defs.PLAYER_EQUIP_MAX; i++)
        {
            // A slot counts as empty when its entry is null or reports not valid; null is checked
            // first so IsValid is never called on null.
            bool isValid = player.GetEquip(i) != null && player.GetEquip(i).IsValid();
            if (isValid)
            {
                equips[i].sprite = player.GetEquip(i).GetSprite();
                equips[i].color = Color.white;
            }
            else
            {
                equips[i].sprite = null;
                // Empty slots are drawn at 50% grey and 50% alpha, and valid slots are reset to
                // white so no earlier tint remains.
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

        // The loop runs over the images, not the relics: with 5 images and 2 relics, images 0 and
        // 1 are shown and 2 to 4 hidden, and relics beyond the image count never appear.
        for (int i = 0; i < relics.Length; i++)
        {
            if(i >= player.CharacterRelics.Count)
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
