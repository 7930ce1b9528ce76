/*
 * Fills one row of an enemy's attack list with the attack name, its damage scaled by the enemy's
 * attack stat, and a compact tag string. Tags are appended in a fixed order. Single-character
 * marks come first, for elements and then for status effects on the opponent. Space-separated
 * words follow for penetration (hidden on normal difficulty), self buffs, opponent debuffs and
 * healing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class AttackPatternUI : MonoBehaviour
{
    [SerializeField]
    private Text namePattern;
    [SerializeField]
    private Text power;
    [SerializeField]
    private Text additionals;

    public void SetData(Enemy enemy, AttackParameter attack, bool isNormal)
    {
        namePattern.text = attack.Name;
        // Hides the whole power row (the text's parent object) when Power is 0 or less, so attacks
        // that deal no damage show no number.
        power.transform.parent.gameObject.SetActive(attack.Power > 0);
        // Power is a percentage of the enemy's attack, and integer division truncates. For
        // example, Power 150 with atk 33 gives 4950 / 100 = 49.
        power.text = ((attack.Power * enemy.GetAtk()) / 100).ToString();
        StringBuilder sb = new StringBuilder();

        // Each mark is tested once with Contains or Exists, so it appears at most once however
        // often an element or effect repeats.
        List<Defs.ELEMENTS> element = attack.Element.ToList();

        if (element.Contains(Defs.ELEMENTS.FIRE))
        {
            sb.Append("炎");
        }
        if (element.Contains(Defs.ELEMENTS.ICE))
        {
            sb.Append("氷");
        }
        if (element.Contains(Defs.ELEMENTS.THUNDER))
        {
            sb.Append("雷");
        }
        if (element.Contains(Defs.ELEMENTS.CURSE))
        {
            sb.Append("呪");
        }

        List<EffectParameter> effectToOpponent = attack.EffectToOpponent.ToList();

        if (effectToOpponent.Exists(x => x.EffectID == Defs.EFFECTS.poison))
        {
            sb.Append("毒");
        }
        if (effectToOpponent.Exists(x => x.EffectID == Defs.EFFECTS.darkness))
        {
            sb.Append("闇");
        }
        if (effectToOpponent.Exists(x => x.EffectID == Defs.EFFECTS.paralyze))
        {
            sb.Append("麻");
        }
        if (effectToOpponent.Exists(x => x.EffectID == Defs.EFFECTS.silence))
        {
            sb.Append("黙");
        }
        if (effectToOpponent.Exists(x => x.EffectID == Defs.EFFECTS.death))
        {
            sb.Append("死");
        }
        if (effectToOpponent.Exists(x => x.EffectID == Defs.EFFECTS.Topple))
        {
            sb.Append("転");
        }

        // The penetration tag is shown only when the difficulty is not normal.
        if (!isNormal)
        {
            if (element.Contains(Defs.ELEMENTS.PENETRATION))
            {
                // The full-width space separates word tags from the marks before them.
                sb.Append("　防御貫通");
            }
        }

        List<EffectParameter> effectToSelf = attack.EffectToSelf.ToList();
        // Membership in Defs.BUFF and Defs.DEBUFF decides these tags, and one tag covers any
        // number of matching effects.
        if (effectToSelf.Exists(x => Defs.BUFF.Contains(x.EffectID)))
        {
            sb.Append("　自己強化");
        }
        if (effectToOpponent.Exists(x => Defs.DEBUFF.Contains(x.EffectID)))
        {
            sb.Append("　敵弱体化");
        }
        if (effectToSelf.Exists(x => x.EffectID == Defs.EFFECTS.HPGain || x.EffectID == Defs.EFFECTS.HPGainRatio))
        {
            sb.Append("　回復");
        }
        // When nothing matched, the text becomes an empty string.
        additionals.text = sb.ToString();
    }
}
