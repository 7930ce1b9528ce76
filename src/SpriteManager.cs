/*
 * Serves icon sprites from arrays filled in the inspector, using enum values as indexes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteManager : MonoBehaviour
{
    /// <summary>
    /// Each value is an index into sprites: ICON_EQUIP is 0 and ICON_LETHAL is 6, so the array must
    /// follow the order of this enum.
    /// </summary>
    public enum Sprites
    {
        ICON_EQUIP,
        ICON_ITEM,
        ICON_SKILL,
        ICON_STATUS_CHANGE,
        ICON_RELIC,

        ICON_DAMAGE,
        ICON_LETHAL,
    }

    [SerializeField]
    Sprite[] sprites;
    [SerializeField]
    Sprite[] spritesBuffs;
    [SerializeField]
    Sprite[] spritesAttackPattern;

    private void Start()
    {

    }

    public Sprite GetSprite(Sprites spriteID)
    {
        return sprites[(int)spriteID];
    }

    /// <summary>
    /// Defs.EFFECTS values are used directly as indexes into spritesBuffs.
    /// </summary>
    public Sprite GetSprite(Defs.EFFECTS effect)
    {
        return spritesBuffs[(int)effect];
    }

    /// <summary>
    /// Matches exact runtime types only, so a subclass of one of these types throws, like any
    /// unlisted type.
    /// </summary>
    public Sprite GetItemTypeSprite(System.Type type)
    {
        if (type == typeof(Equip))
        {
            return GetSprite(Sprites.ICON_EQUIP);
        }
        else if(type == typeof(Item))
        {
            return GetSprite(Sprites.ICON_ITEM);
        }
        else if(type == typeof(Skill))
        {
            return GetSprite(Sprites.ICON_SKILL);
        }
        else if(type == typeof(StatusChange))
        {
            return GetSprite(Sprites.ICON_STATUS_CHANGE);
        }
        else if(type == typeof(Relic))
        {
            return GetSprite(Sprites.ICON_RELIC);
        }else
        {
            throw new System.ArgumentOutOfRangeException("type");
        }
    }

}
