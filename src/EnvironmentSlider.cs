/*
 * Binds a UI slider to one GameEnvironment setting: Start loads the stored integer into the slider
 * and its label, then each slider move rounds, stores and displays the value, refreshes the
 * matching sound volume and plays a select sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnvironmentSlider : MonoBehaviour
{
    [SerializeField]
    Slider slider;

    [SerializeField]
    GameEnvironment.EnvID id;

    [SerializeField]
    Text valueText;

    // Start is called before the first frame update
    void Start()
    {
        int value = GameEnvironment.GetValue(id);
        slider.value = value;
        // The listener is added only after the initial value is set, so loading does not store the
        // value, refresh volume or play a sound.
        slider.onValueChanged.AddListener(OnValueChanged);
        valueText.text = value.ToString();
    }

    void OnValueChanged(float num)
    {
        // Slider values are floats; rounding, e.g. 3.6 to 4, keeps the stored setting an integer.
        int intNum = Mathf.RoundToInt(num);
        GameEnvironment.SetValue(id, intNum);
        valueText.text = intNum.ToString();

        if(id == GameEnvironment.EnvID.volumeBGM)
        {
            SoundManager.UpdateBGMVolume();
        }
        else if(id == GameEnvironment.EnvID.volumeSE)
        {
            SoundManager.UpdateSEVolume();
        }

        SoundManager.PlaySE(ClipContainer.SE.select);
    }
}
