/*
 * Abstract base for anything the player can hold or receive, with one interface for name, sprite,
 * ID, description, validity, price and rarity. It adds a per-Player check for whether taking the
 * object needs a discard prompt. RandomFunc returns reward lists of this type.
 */
using UnityEngine;


[System.Serializable]
public abstract class PlayerObj
{
    public enum ObjType
    {
        item,
        equip,
        skill,
        statusChange
    }

    //オブジェクトの名前を取得
    public abstract string GetName();

    //オブジェクトのスプライトを取得
    public abstract Sprite GetSprite();

    //オブジェクトのIDを取得
    public abstract int GetID();

    //説明文を取得
    public abstract string GetInstruction();


    //このオブジェクトが所持許可性が満たされているか
    public abstract bool IsNeedToAskDiscard(Player player);

    //このオブジェクトが有効であるか
    public abstract bool IsValid();

    //このオブジェクトを購入するときの値段を取得
    public abstract int GetPrice();

    public abstract Defs.RARITY GetRarity();
}
