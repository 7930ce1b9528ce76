/*
 * Configures and toggles a confirmation balloon with an instruction, a Yes button and a cancel
 * button.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class InstructionBalloonManager : MonoBehaviour
{
    [SerializeField]
    WindowAnime instructionBalloon;

    [SerializeField]
    Text instructionText;

    [SerializeField]
    Button buttonYes;
    [SerializeField]
    Text buttonYesText;

    [SerializeField]
    Text buttonNoText;

    /// <summary>
    /// Removes earlier listeners so that only this call's callback runs on Yes. It also resets the
    /// cancel label to the default, so SetCancelText must be called after this to take effect.
    /// </summary>
    public void SetParams(string instructionStr, string buttonYesStr, bool ableToPushButtonYes, UnityAction onPushYesFunc, ClipContainer.SE pushYesSE = ClipContainer.SE.select)
    {
        instructionText.text = instructionStr;
        buttonYesText.text = buttonYesStr;
        buttonNoText.text = "キャンセル";
        // The Yes button can be shown but disabled, while the cancel button is untouched.
        buttonYes.interactable = ableToPushButtonYes;
        buttonYes.onClick.RemoveAllListeners();
        buttonYes.onClick.AddListener(onPushYesFunc);
        buttonYes.GetComponent<ButtonOnFocus>().SetSE(pushYesSE);
    }
    public void SetCancelText(string buttonNoStr)
    {
        buttonNoText.text = buttonNoStr;
    }

    public void SetShow(bool show)
    {
        if (show)
        {
            instructionBalloon.Activate();
        }
        else
        {
            instructionBalloon.Deactivate();
        }
    }
}
