/*
 * Shows a Japanese description of the job stored under the PlayerPrefs key SETTING_JOB. Start
 * shows the stored job, and Update rereads the key each frame and rewrites the text only when the
 * number differs from the one last shown, so a selection saved elsewhere appears on the next
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The GetComponent&lt;Text&gt; calls in Start and Update depend on this attribute keeping a Text
/// on the same object.
/// </summary>
[RequireComponent(typeof(Text))]
public class JobText : MonoBehaviour
{
    int oldShownNum = 0;
    void Start()
    {
        oldShownNum = PlayerPrefs.GetInt("SETTING_JOB", 0);
        GetComponent<Text>().text = GetStr(oldShownNum);
    }

    // Update is called once per frame
    void Update()
    {
        int value = PlayerPrefs.GetInt("SETTING_JOB", 0);
        if (value != oldShownNum)
        {
            oldShownNum = value;
            GetComponent<Text>().text = GetStr(value);
        }
    }

    /// <summary>
    /// Maps a job number to its text through the Defs.JOB_TYPE values; any number other than the
    /// four listed jobs throws ArgumentOutOfRangeException, from Start or from Update.
    /// </summary>
    string GetStr(int num)
    {
        switch (num)
        {
            case (int)Defs.JOB_TYPE.warrior:
                return "君は勇猛果敢な戦士だ。" + System.Environment.NewLine + "魔王を打ち倒し、名誉ある覇者となることを望んでいる。" + System.Environment.NewLine + "長所：歩くたびに体力が回復する。ステータスの伸びが良い。";
            case (int)Defs.JOB_TYPE.rogue:
                return "君は姑息な盗賊だ。名誉なんて犬にでも食わせておけば良い。" + System.Environment.NewLine + "目的はただ一つ、ダンジョンの奥深くに眠る豪奢な財宝だ。" + System.Environment.NewLine + "長所：宝箱から良いものが出る。手に入るゴールドが増加する。";
            case (int)Defs.JOB_TYPE.priest:
                return "君は敬虔な神官だ。" + System.Environment.NewLine + "神の名の下に悪鬼を祓わなくてはならない。" + System.Environment.NewLine + "長所：休憩するたびにステータスが上がる。呪いに強い。";
            case (int)Defs.JOB_TYPE.tourist:
                return "君は間抜けな観光客だ。" + System.Environment.NewLine + "一体、この洞窟は何なんだ？" + System.Environment.NewLine + "好奇心に任せて危険なダンジョンに足を踏み入れてしまう……";
            default:
                throw new System.ArgumentOutOfRangeException("num");
        }
    }
}
