/*
 * Makes a set of SettingButtons act as a single choice saved under one PlayerPrefs key. Start
 * marks the saved index, or defaultSetting when nothing is saved, and wires each button's click. A
 * click moves the check mark to that button and saves its index.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingButtonGroup : MonoBehaviour
{
    [SerializeField]
    SettingButton[] settingButtons;

    [SerializeField]
    string settingSaveKey;

    [SerializeField]
    int defaultSetting;

    // Start is called before the first frame update
    void Start()
    {
        // If the saved number is outside the button range, no button is marked.
        int setting = PlayerPrefs.GetInt(settingSaveKey, defaultSetting);
        for (int i = 0; i < settingButtons.Length; i++)
        {
            settingButtons[i].CheckInteractive();
            settingButtons[i].SetSelected(i == setting);
            // Copies i so each listener keeps its own index; capturing the loop variable would
            // give every button the final value, settingButtons.Length.
            int index = i;
            settingButtons[i].GetComponent<Button>().onClick.AddListener(() => OnClick(index));
        }
    }

    void OnClick(int num)
    {
        Debug.Log(num);
        for (int i = 0; i < settingButtons.Length; i++)
        {
            settingButtons[i].SetSelected(i == num);
        }
        PlayerPrefs.SetInt(settingSaveKey, num);
    }
}
