/*
 * Preloads the main scene as soon as this scene starts and lets the player proceed only once
 * loading has reached the point where it waits for activation. Pressing start clears the continue
 * save data and hands the pending load to Initiate.Fade.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameStartManager : MonoBehaviour
{
    [SerializeField]
    Button toGameSceneButton;
    [SerializeField]
    GameObject loadingObj;

    AsyncOperation asyncOpe;

    bool isOperated;

    // Start is called before the first frame update
    void Start()
    {
        asyncOpe = SceneManager.LoadSceneAsync("main scene");
        // Holding activation keeps the loaded scene from activating on its own as soon as loading
        // finishes.
        asyncOpe.allowSceneActivation = false;
    }

    // Update is called once per frame
    void Update()
    {
        // With activation held, Unity stops progress at 0.9, so a value above 0.89 means loading
        // is done and only activation remains.
        bool isEnableStart = asyncOpe.progress > 0.89f;
        toGameSceneButton.interactable = isEnableStart;
        loadingObj.SetActive(!isEnableStart);
    }

    public void OnPushStart()
    {
        // Guards against repeated presses clearing save data again and starting a second fade.
        if (isOperated)
        {
            return;
        }
        isOperated = true;

        GameObject.Find("SaveLoadManager").GetComponent<SaveLoadManager>().ClearSaveData(SaveLoadManager.SaveDataType.forContinue);

        Initiate.Fade(asyncOpe, Color.black, 3f);
    }
}
