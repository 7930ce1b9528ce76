using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// "dummy" シーン：通常難易度のコンティニュー。GameOverResult のリトライと MenuUI のコンティニューがここへ来る。
/// </summary>
public class DummySceneLoader : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The reservation survives the load because SaveLoadManager is kept across scenes; it
        // loads the continue-save once the main scene's Managers exist.
        GameObject.Find("SaveLoadManager").GetComponent<SaveLoadManager>().ReserveContinue();
        SceneManager.LoadScene("main scene");
    }
}
