/*
 * Holds one skill-or-item definition as Unity-serialized private fields, set in the Inspector, and
 * exposes each field through a get-only property. Game code can read these values but cannot
 * change them. Nothing here checks the values, so ranges such as Accuracy, Price or Rank are
 * whatever the asset data holds.
 */
using UnityEngine;

[System.Serializable]
public class ActivationParameter
{
    [SerializeField]
    string _Name = string.Empty;
    public string Name { get { return _Name; } }

    [SerializeField]
    int _ID;
    public int ID { get { return _ID; } }

    [SerializeField]
    int _EffectValue1;
    public int EffectValue1 { get { return _EffectValue1; } }

    [SerializeField]
    int _EffectValue2;
    public int EffectValue2 { get { return _EffectValue2; } }

    //命中率
    [SerializeField]
    int _Accuracy;
    public int Accuracy { get { return _Accuracy; } }

    [SerializeField]
    int _EffectType;
    public int EffectType { get { return _EffectType; } }

    //値段
    [SerializeField]
    int _Price;
    public int Price { get { return _Price; } }


    [SerializeField]
    int _TimesOfUse = 1;
    public int TimesOfUse { get { return _TimesOfUse; } }

    //説明文
    [SerializeField]
    string _Instruction = string.Empty;
    public string Instruction { get { return _Instruction; } }

    [SerializeField]
    Defs.RARITY _Rarity;
    public Defs.RARITY Rarity { get { return _Rarity; } }


    //階層
    [SerializeField]
    int _Rank;
    public int Rank { get { return _Rank; } }


    //属性
    [SerializeField]
    Defs.ELEMENTS[] _Element;
    /// <summary>
    /// This is an array, so one entry can list several elements or none at all.
    /// </summary>
    public Defs.ELEMENTS[] Element { get { return _Element; } }


    //移動状態で使用可能かどうか
    [SerializeField]
    bool _canActivateInStateMove;
    public bool canActivateInStateMove { get { return _canActivateInStateMove; } }

    [SerializeField]
    Sprite _IconSprite;
    public Sprite IconSprite { get { return _IconSprite; } }
}
