/*
 * Opens and closes the shop UI and tracks whether the shop is in sell mode. Every start, end or
 * cancel resets that flag, and ending the shop returns the game to the move state.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopManager : MonoBehaviour
{
    [SerializeField]
    ShopUI shopUI;
    public bool IsSellMode { get; private set; }

    private void Start()
    {
        IsSellMode = false;
    }

    public void ShopStart(List<PlayerObj> goods)
    {
        IsSellMode = false;
        shopUI.OnEnterShop(goods);
    }

    public void ShopEnd()
    {
        IsSellMode = false;
        shopUI.OnLeaveShop();
        GetComponent<GameManager>().EnterMoveState();
    }

    public void OnCancel()
    {
        ShopEnd();
    }

    public void OnEnterSellMode()
    {
        IsSellMode = true;
    }

    public void OnLeaveSellMode()
    {
        IsSellMode = false;
    }
}
