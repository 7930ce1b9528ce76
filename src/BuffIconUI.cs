/*
 * Keeps one BuffIcon per effect of a character in sync with that character's effect list. Icons
 * whose effect has gone are destroyed, icons still matching are kept, and new effects get freshly
 * instantiated icons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuffIconUI : MonoBehaviour
{
    // 状態アイコン
    [SerializeField] private GameObject iconPrefab;
    // アイコン表示親オブジェクト
    [SerializeField] private GameObject iconContentParent;


    private List<GameObject> icons = new List<GameObject>();
    void Start()
    {

    }

    /// <summary>
    /// Matching uses List.Contains, so effects are compared by Equals, by reference unless Effect
    /// overrides it. Example: icons for A and B with new list B, C destroys A, keeps B and creates
    /// C.
    /// </summary>
    public void OnDataChange(Character character)
    {
        List<Effect> effectsDesiredNext = character.GetEffects();
        List<Effect> effectsOld = new List<Effect>();

        // 現在のアイコンを消す（新しいリストにはない状態なので
        for (int i = 0; i < icons.Count; i++)
        {
            BuffIcon buffIcon = icons[i].GetComponent<BuffIcon>();
            if (!effectsDesiredNext.Contains(buffIcon.GetEffect()))
            {
                Destroy(icons[i]);
                // Marked null instead of removed so the loop index stays valid; RemoveAll below
                // compacts the list.
                icons[i] = null;
            }
            else
            {
                // 消えないアイコンはでエフェクトの情報を記録しておく
                effectsOld.Add(buffIcon.GetEffect());
            }
        }
        // 消したアイコンをリストから削除する
        icons.RemoveAll(x => x==null);

        // 有効な状態がなければGameObjectごと消しておく（表示パフォーマンス向上のため）
        gameObject.SetActive(effectsDesiredNext.Count > 0);


        // 新しいリストで新規追加したエフェクトだけの情報を取り出して、追加アイコンを生成する
        List<Effect> effectsNew = new List<Effect>();
        effectsNew.AddRange(effectsDesiredNext);
        // Leaves only effects that no kept icon already shows, so no duplicate icons are created.
        effectsNew.RemoveAll(eff => effectsOld.Contains(eff));
        effectsNew.ForEach(eff=>{
            GameObject icon = Instantiate(iconPrefab, iconContentParent.transform);
            icon.GetComponent<BuffIcon>().SetEffect(eff);
            icons.Add(icon);
        });

    }

}
