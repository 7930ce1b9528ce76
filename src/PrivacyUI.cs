using UnityEngine;
using UnityEngine.SceneManagement;
public class PrivacyUI : MonoBehaviour
{
    [SerializeField]
    GameObject privacyWindow;
    // Start is called before the first frame update
    void Start()
    {
        // Consent is stored as 1 under this key; while the key is unset (0) the window shows.
        if (PlayerPrefs.GetInt("PRIVACY_OK_VER1", 0) == 0)
        {
            privacyWindow.SetActive(true);
        }
        else
        {
            privacyWindow.SetActive(false);
            // Once consent has been given, the window is skipped and the title scene loads
            // directly.
            OnPushOK();
        }
    }
    public void OnPushOK()
    {
        PlayerPrefs.SetInt("PRIVACY_OK_VER1", 1);

        SceneManager.LoadScene("title");
    }
    public void OnPushNG()
    {
        Application.Quit();
    }
    public void OnPushCheck()
    {
        Application.OpenURL("http://gamestudio.example/privacy.html");
    }
}
