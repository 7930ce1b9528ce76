/*
 * Shows end-of-run statistics and offers return and share actions. Start fills each label from
 * StatisticsManager's data, using GameString for difficulty, job and time. OnReturn subscribes a
 * sceneLoaded handler before starting the held load of the ending scene, so the handler can flag
 * the new EndingManager as reached from this screen. Share captures the screen to a file once,
 * reuses that file on later shares and passes it to SocialConnector; OnDestroy deletes it.
 */
using System.Collections;
using System.Linq;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StatsUI : MonoBehaviour
{
    [SerializeField]
    Text difficulty;
    [SerializeField]
    Text job;
    [SerializeField]
    Text time;
    [SerializeField]
    Text enemyDefeated;
    [SerializeField]
    Text damageDealed;
    [SerializeField]
    Text damageTaken;
    [SerializeField]
    Text turns;
    [SerializeField]
    Text damageBlocked;
    [SerializeField]
    Text moneyEarned;
    [SerializeField]
    Text moneyUsed;
    
    /// <summary>
    /// Path of the captured screenshot; it stays empty until the first share, which tells both
    /// ShareScreenShot that a capture is needed and OnDestroy that a file exists to delete.
    /// </summary>
    string imagePath;
    bool isOperated;

    // Start is called before the first frame update
    void Start()
    {
        StatisticsData data = StatisticsManager.GetStatisticsData();
        difficulty.text = GameString.GetDifficultyText(data.difficulty);
        job.text = GameString.GetJobText(data.job);
        time.text = GameString.GetTimeText(data.gameTime);
        enemyDefeated.text = data.enemyDefeated.ToString();
        damageDealed.text = data.damageDealed.ToString();
        damageTaken.text = data.damageTaken.ToString();
        turns.text = data.battleTurnPassed.ToString();
        damageBlocked.text = data.blockedDamage.ToString();
        moneyEarned.text = data.goldEarned.ToString();
        moneyUsed.text = data.goldUsed.ToString();
        imagePath = string.Empty;
    }

    public void OnReturn()
    {
        if (isOperated)
        {
            return;
        }
        isOperated = true;

        // Subscribed before the load starts, so the handler is in place whenever the ending scene
        // finishes loading.
        SceneManager.sceneLoaded += SceneManager_sceneLoaded;
        AsyncOperation asyncOpe = SceneManager.LoadSceneAsync("ending");
        asyncOpe.allowSceneActivation = false;

        Initiate.Fade(asyncOpe, Color.black, 3f);
    }

    void SceneManager_sceneLoaded(Scene nextScene, LoadSceneMode mode)
    {
        // Only an Easy run reaches the ending through this path. The ending unsubscribes the
        // handler on any difficulty.
        if (nextScene.name == "ending" && StatisticsManager.GetStatisticsData().difficulty == Defs.DIFFICULTY_TYPE.normal)
        {
            // Runs only when the run's difficulty is normal. It takes the first root object of the
            // ending scene that holds an EndingManager; ToList()[0] throws if there is none.
            var endingManager = nextScene.GetRootGameObjects().Where(x => x.GetComponent<EndingManager>() != null).ToList()[0].GetComponent<EndingManager>();
            endingManager.fromStatsUI = true;
            SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
        }
        else if (nextScene.name == "ending")
        {
            // Scenes other than the ending leave the handler subscribed until the ending scene
            // arrives.
            SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
        }
    }

    public void Share()
    {
        StartCoroutine(ShareScreenShot());
    }

    IEnumerator ShareScreenShot()
    {
        // Captures only on the first share; later shares resend the same file.
        if (imagePath == string.Empty)
        {
            // The timestamp is 14 digits, year through second, so captures made in different
            // seconds get different names.
            string fileName = "ScreenShot" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
            imagePath = Application.persistentDataPath + "/" + fileName;
            ScreenCapture.CaptureScreenshot(fileName);
            // The capture is taken at the end of the frame and written afterwards, so the
            // coroutine waits out the frame and then polls every frame until the file exists at
            // imagePath.
            yield return new WaitForEndOfFrame();
            while (!File.Exists(imagePath))
            {
                yield return null;
            }
        }
        Debug.Log("imagePath:" + imagePath);
        string text = "今回の到達深度はここ！　#BraveThePit";
        yield return new WaitForSeconds(1);
        Tweet(text);
    }

    void Tweet(string text)
    {
        SocialConnector.SocialConnector.Share(text, string.Empty, imagePath);
    }

    void OnDestroy()
    {
        // Deletes the screenshot when this screen is destroyed, and only if a share created one.
        if (imagePath != string.Empty)
        {
            DeleteFile();
        }
    }

    void DeleteFile()
    {
        FileInfo file = new FileInfo(imagePath);
        if (File.Exists(imagePath))
        {
            file.Delete();
        }
        Debug.Log("file deleted successfully");
    }
}
