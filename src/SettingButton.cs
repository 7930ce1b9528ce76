/*
 * One option button within a settings group. CheckInteractive enables it only when enableKey is
 * empty or the PlayerPrefs value under that key is nonzero, and otherwise shows disableText;
 * SetSelected toggles its check mark.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class SettingButton : MonoBehaviour
{
    [SerializeField]
    Image checkMark;
    [SerializeField]
    Text disableText;

    [SerializeField]
    string enableKey;

    public void CheckInteractive()
    {
        bool result = enableKey == string.Empty ? true : PlayerPrefs.GetInt(enableKey, 0) != 0;
        GetComponent<Button>().interactable = result;
        disableText.gameObject.SetActive(!result);
    }

    public void SetSelected(bool isSelected)
    {
        checkMark.gameObject.SetActive(isSelected);
    }
}
