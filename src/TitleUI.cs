/*
 * Title screen: hides the continue button when no autosave file exists and plays the title music.
 * It starts a new game through the gamesetting scene or a saved game through the main scene. Both
 * start paths share isOperated, so only the first press of either one is acted on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;

public class TitleUI : MonoBehaviour
{
    bool isOperated;

    [SerializeField]
    Button next;

    [SerializeField]
    Transform content;

    [SerializeField]
    DungeonAdvanceEffect dungeonAdvanceEffect;

    // Start is called before the first frame update
    void Start()
    {
        // Only the autosave file's presence is checked, not its contents.
        if (!File.Exists(SaveLoadManager.GetPath(SaveLoadManager.SaveDataType.autoSave)))
        {
            next.gameObject.SetActive(false);
        }


        SoundManager.PlayBGM(ClipContainer.BGM.title);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnGameStart()
    {
        if (isOperated)
        {
            return;
        }
        isOperated = true;

        AsyncOperation asyncOpe = SceneManager.LoadSceneAsync("gamesetting");
        asyncOpe.allowSceneActivation = false;

        Initiate.Fade(asyncOpe, Color.black, 1.5f);

        // The new-game path fades in 1.5 seconds, half the 3 seconds used for loading a save, and
        // also starts the dungeon advance effect.
        dungeonAdvanceEffect.SetAnime();
    }

    public void OnGameLoad()
    {
        if (isOperated)
        {
            return;
        }
        isOperated = true;
        AsyncOperation asyncOpe = SceneManager.LoadSceneAsync("main scene");
        asyncOpe.allowSceneActivation = false;

        // ReserveLoad is called before the fade begins, while the main scene is still held from
        // activating.
        GameObject.Find("SaveLoadManager").GetComponent<SaveLoadManager>().ReserveLoad();
        Initiate.Fade(asyncOpe, Color.black, 3f);
    }
}
