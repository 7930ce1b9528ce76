using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// エンディングシーンの制御。文章の演出が終わると、統計画面へのボタンを出す。
/// </summary>
public class EndingManager : MonoBehaviour
{
    // 統計画面から戻ってきた時 true（StatsUI が立て、FadeInNormalText が読んで戻す）
    public bool fromStatsUI = false;
    // Set by ChoiceLastBossDefeatedHard on normal difficulty as the scene loads, before any
    // Start; FadeInNormalText counts its steps only while it is set.
    public bool transition = false;

    [SerializeField] private GameObject buttons;

    bool isOperated = false;

    // Update is called once per frame
    void Update()
    {
        // Hidden while the text fades in; shown at once on a return from the statistics screen
        // and on hard difficulty, where no transition runs.
        buttons.SetActive(!transition);
    }

    public void StartTransitionNormal()
    {
        transition = true;
    }

    /// <summary>
    /// Called every fixed step once the text is fully shown, so it only clears the flag.
    /// </summary>
    public void EndTransition()
    {
        transition = false;
    }

    public void OnPushStats()
    {
        if (isOperated)
        {
            return;
        }
        isOperated = true;
        AsyncOperation asyncOpe = SceneManager.LoadSceneAsync("stats");
        asyncOpe.allowSceneActivation = false;
        Initiate.Fade(asyncOpe, Color.black, 3f);
    }
}
