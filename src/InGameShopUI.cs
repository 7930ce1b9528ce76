/*
 * Runs the reward-ad shop window. While the window is active, every frame asks AddIDGetter whether
 * a reward ad can be shown and whether one needs reloading, and updates the ad button, message
 * text and reload button to match. Activate does one refresh before opening, so the first frame
 * already shows current state.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameShopUI : MonoBehaviour
{
    [SerializeField]
    Button showAdButton;
    [SerializeField]
    Text disableText;
    [SerializeField]
    WindowAnime window;
    [SerializeField]
    GameObject reloadButton;
    // Start is called before the first frame update
    void Start()
    {

    }
    void UpdateAdButton()
    {
        // Shows whatever message AddIDGetter writes back through the ref parameter.
        string message = string.Empty;
        bool success = AddIDGetter.IsAbleToShowRewardAd(ref message);
        disableText.text = message;
        showAdButton.interactable = success;
        bool isReload = AddIDGetter.IsRewardAdNeedLoad();
        reloadButton.SetActive(isReload);
    }

    // Update is called once per frame
    void Update()
    {
        // Polling only while the window is active keeps the ad checks from running while the shop
        // is hidden.
        if (window.gameObject.activeSelf)
        {
            UpdateAdButton();
        }
    }

    public void ShowAd()
    {
        AddIDGetter.ShowRewardAd();
    }

    public void ReloadAd()
    {
        AddIDGetter.RequestRewardAd();
    }

    public void Activate()
    {
        UpdateAdButton();
        window.Activate();
    }
    public void Deactivate()
    {
        window.Deactivate();
    }

}
