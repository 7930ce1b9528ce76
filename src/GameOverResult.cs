/*
 * Game-over screen. Each time it is enabled it composes a record naming the dungeon, level and
 * room reached plus the cause of death, shows the enemy's image, and labels the retry button by
 * difficulty. The title and retry buttons start an async scene load with activation held back and
 * pass it to a black fade; isOperated lets only the first press act. Share captures a screenshot
 * into persistent data, waits for the file, then hands it to the social share. The file is deleted
 * when this object is destroyed.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverResult : MonoBehaviour
{
    [SerializeField]
    private Image enemyImage;
    [SerializeField]
    private Text recordText;
    [SerializeField]
    private Text buttonRetryText;

    private string imagePath = string.Empty;
    private bool isNormal;
    private bool isOperated = false;

    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Runs on every activation, so the record reflects manager state at that moment.
    /// </summary>
    private void OnEnable()
    {
        SetData();
    }

    private void SetData()
    {
        StringBuilder sb = new StringBuilder();

        // The dungeon line comes first and ends in a newline; the death line follows.
        SetDungeonData(ref sb);
        SetEnemyData(ref sb);

        recordText.text = sb.ToString();
    }

    private void SetDungeonData(ref StringBuilder stringBuilder)
    {
        GameObject obj = GameObject.Find("Managers");

        DungeonManager dm = obj.GetComponent<DungeonManager>();
        DungeonData dd = Resources.Load<DungeonData>("DungeonData");

        stringBuilder.Append("《");
        stringBuilder.Append(dd.DungeonParameterList[dm.DungeonID].Name);
        stringBuilder.Append("》");
        stringBuilder.Append(dd.DungeonParameterList[dm.DungeonID].LevelParameters[dm.DungeonLevel].Name);
        stringBuilder.Append(" ");
        // The room number is appended as a plain number before the room suffix.
        stringBuilder.Append(dm.DungeonPosition);
        stringBuilder.Append("部屋目にて、");
        stringBuilder.Append(Environment.NewLine);
    }

    private void SetEnemyData(ref StringBuilder stringBuilder)
    {
        GameObject obj = GameObject.Find("Managers");
        Enemy enemy = obj.GetComponent<BattleManager>().GetEnemy();
        BattleManager battleManager = obj.GetComponent<BattleManager>();

        // Poison and death reasons get fixed sentences. Any other reason names the enemy's
        // NextAttack as the blow that killed the player.
        if (battleManager.PlayerDeadReason == Defs.DAMAGE_TYPE.poison)
        {
            //「パラボリカ」と戦闘中、毒によって死亡した
            stringBuilder.Append(enemy.Name);
            stringBuilder.Append("と戦闘中、毒によって死亡した");
        }
        else if (battleManager.PlayerDeadReason == Defs.DAMAGE_TYPE.death)
        {
            //「パラボリカ」の死の刻印によって死亡した
            stringBuilder.Append(enemy.Name);
            stringBuilder.Append("の死の刻印によって死亡した");
        }
        else
        {
            //「パラボリカ」の“刑の執行”を受け死亡した
            stringBuilder.Append(enemy.Name);
            stringBuilder.Append("の");
            stringBuilder.Append(enemy.NextAttack.Name);
            stringBuilder.Append("を受け死亡した");
        }
        enemyImage.sprite = enemy.GetSprite();
        Material mat = enemy.GetMaterial();
        // The image's existing material is kept when the enemy has none.
        if (mat != null)
        {
            enemyImage.material = mat;
        }
        isNormal = obj.GetComponent<PlayerManager>().GetPlayer().Difficulty == Defs.DIFFICULTY_TYPE.normal;
        // The size tag shrinks the longer continue label to fit the button.
        buttonRetryText.text = isNormal ? "<size=18>コンティニュー</size>" : "もう一度";
    }

    public void OnPushTitle()
    {
        if (isOperated)
        {
            return;
        }
        // Never reset here, so once a scene change starts, further presses on either button are
        // ignored.
        isOperated = true;
        AsyncOperation async = SceneManager.LoadSceneAsync("title");
        // Holding activation keeps the new scene from appearing until the fade allows it.
        async.allowSceneActivation = false;
        GameObject.Find("Managers").GetComponent<TouchScreenManager>().GetTouchScreenOnGameOver().DeactivateOnGameOver();
        Initiate.Fade(async, Color.black, 3);
    }

    public void OnPushRetry()
    {
        if (isOperated)
        {
            return;
        }
        isOperated = true;
        GameObject.Find("Managers").GetComponent<TouchScreenManager>().GetTouchScreenOnGameOver().DeactivateOnGameOver();
        // Normal difficulty continues through the "dummy" scene; other difficulties reload the
        // active scene.
        if (isNormal)
        {
            AsyncOperation async = SceneManager.LoadSceneAsync("dummy");
            async.allowSceneActivation = false;
            Initiate.Fade(async, Color.black, 3);
        }
        else
        {
            AsyncOperation async = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
            async.allowSceneActivation = false;
            Initiate.Fade(async, Color.black, 3);
        }
    }

    public void Share()
    {
        StartCoroutine(ShareScreenShot());
    }

    private IEnumerator ShareScreenShot()
    {
        // imagePath doubles as a cache, so the screenshot is captured once and reused by later
        // shares.
        if (imagePath == string.Empty)
        {
            string fileName = "ScreenShot" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
            imagePath = Application.persistentDataPath + "/" + fileName;
            ScreenCapture.CaptureScreenshot(fileName);
            yield return new WaitForEndOfFrame();

            // Capture finishes later, so the coroutine polls once per frame until the file exists.
            while (!File.Exists(imagePath))
            {
                yield return null;
            }
        }

        Debug.Log("imagePath:" + imagePath);
        string text = "今回の到達深度はここ！　#BraveThePit";
        // Waits one second before sharing.
        yield return new WaitForSeconds(1.0f);
        Tweet(text);
    }

    private void Tweet(string text)
    {
        SocialConnector.SocialConnector.Share(text, string.Empty, imagePath);
    }

    private void OnDestroy()
    {
        // Cleanup runs only if a screenshot was taken.
        if (imagePath != string.Empty)
        {
            DeleteFile();
        }
    }

    private void DeleteFile()
    {
        FileInfo fi = new FileInfo(imagePath);

        //ファイルを削除する
        if (File.Exists(imagePath))
        {
            fi.Delete();
        }
        Debug.Log("file deleted successfully");
    }
}
