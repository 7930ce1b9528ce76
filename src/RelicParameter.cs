/*
 * Serializable relic entry with name, price, description, rarity and icon, exposed through
 * getters.
 */
using UnityEngine;

[System.Serializable]
/// <summary>
/// 遺物パラメーターを定義するクラス。
/// </summary>
public class RelicParameter
{
    [SerializeField] private string _Name = string.Empty;
    /// <summary>
    /// Unlike equipment and enemies, the ID is a Defs.RELICS enum value, so relic identities come
    /// from that enum rather than free integers.
    /// </summary>
    [SerializeField] private Defs.RELICS _ID;
    [SerializeField] private int _Price;
    [SerializeField] private string _Instruction = string.Empty;
    [SerializeField] private Defs.RARITY _Rarity;
    [SerializeField] private Sprite _IconSprite;

    /// <InterFace>
    public string Name { get { return _Name; } }
    public Defs.RELICS ID { get { return _ID; } }
    public int Price { get { return _Price; } }
    public string Instruction { get { return _Instruction; } }
    public Defs.RARITY Rarity { get { return _Rarity; } }
    public Sprite IconSprite { get { return _IconSprite; } }

}
