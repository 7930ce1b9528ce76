/*
 * Leaves the settings screen: decide loads the gamestart scene and cancel loads the title, each
 * through a held async load passed to Initiate.Fade. Both buttons share isOperated, so after
 * either is pressed, later presses of either are ignored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SettingUI : MonoBehaviour
{
    bool isOperated = false;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPushDecide()
    {
        if (isOperated)
        {
            return;
        }
        isOperated = true;
        AsyncOperation asyncOpe = SceneManager.LoadSceneAsync("gamestart");
        asyncOpe.allowSceneActivation = false;

        Initiate.Fade(asyncOpe, Color.black, 3f);
    }

    public void OnPushCancel()
    {
        if (isOperated)
        {
            return;
        }
        isOperated = true;
        AsyncOperation asyncOpe = SceneManager.LoadSceneAsync("title");
        asyncOpe.allowSceneActivation = false;

        Initiate.Fade(asyncOpe, Color.black, 3f);
    }
}
