/*
 * Maps sound enums to AudioClips assigned in the Inspector, using each enum's integer value
 * directly as the array index.
 */
using UnityEngine;

public class ClipContainer : MonoBehaviour {

    public enum BGM
    {
        none,
        field,
        boss,
        title,
        lose,
        win
    }

    public enum SE
    {
        none,
        attack_sword,
        select,
        long_push,
        purchase,
        heal,
        buff,
        debuff,
        fire,
        ice,
        thunder,
        stage_change,
        footsteps,
        blow,
        dodge,
        poison,
        defeat,
        fanfare
    }

    [SerializeField] AudioClip[] clipsSE;
    [SerializeField] AudioClip[] clipsBGM;

    //SEのクリップ取得
    public AudioClip GetClip(SE se)
    {
        // Arrays must follow enum order with element 0 for none; an enum value beyond the array
        // length throws IndexOutOfRangeException.
        return clipsSE[(int)se];
    }

    //BGMのクリップ取得
    public AudioClip GetClip(BGM bgm)
    {
        return clipsBGM[(int)bgm];
    }

}
