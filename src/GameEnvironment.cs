/*
 * Stores settings as PlayerPrefs integers keyed "ENVVAL" plus the EnvID name, such as
 * ENVVALvolumeBGM. GetValue first compares the stored ENVVER with ENV_VER. On a mismatch,
 * InitEnvValue writes defaults only for missing keys and stamps the version, so existing choices
 * survive.
 */
using UnityEngine;
public class GameEnvironment : MonoBehaviour
{
    public enum EnvID{
        enableTips=0,
        enableCameraMove,
        enableShortPush,
        enableSimpleRegistUI,
        enableBattleAnimeAccel,
        volumeBGM,
        volumeSE,
        enableAlertOnSkip
    }

    /// <summary>
    /// A new EnvID needs a default in InitEnvValue and a bump here; otherwise installs already
    /// stamped 4 read 0 for it.
    /// </summary>
    const int ENV_VER=4;

    public static int GetValue(EnvID id){
        if(PlayerPrefs.GetInt("ENVVER", 0)!=ENV_VER){
            InitEnvValue();
        }

        // Keys use enum names, so renaming a member orphans its saved value.
        return PlayerPrefs.GetInt("ENVVAL"+id, 0);
    }
    public static void SetValue(EnvID id, int val){
        PlayerPrefs.SetInt("ENVVAL"+id,val);
    }

    public static void InitEnvValue(){
        if(!PlayerPrefs.HasKey("ENVVAL"+EnvID.enableTips))PlayerPrefs.SetInt("ENVVAL"+EnvID.enableTips,1);
        if(!PlayerPrefs.HasKey("ENVVAL"+EnvID.enableCameraMove))PlayerPrefs.SetInt("ENVVAL"+EnvID.enableCameraMove,1);
        if(!PlayerPrefs.HasKey("ENVVAL"+EnvID.enableShortPush))PlayerPrefs.SetInt("ENVVAL"+EnvID.enableShortPush,1);
        if(!PlayerPrefs.HasKey("ENVVAL"+EnvID.enableSimpleRegistUI))PlayerPrefs.SetInt("ENVVAL"+EnvID.enableSimpleRegistUI,1);
        if(!PlayerPrefs.HasKey("ENVVAL"+EnvID.enableBattleAnimeAccel))PlayerPrefs.SetInt("ENVVAL"+EnvID.enableBattleAnimeAccel,0);
        if(!PlayerPrefs.HasKey("ENVVAL"+EnvID.volumeBGM))PlayerPrefs.SetInt("ENVVAL"+EnvID.volumeBGM,5);
        if(!PlayerPrefs.HasKey("ENVVAL"+EnvID.volumeSE))PlayerPrefs.SetInt("ENVVAL"+EnvID.volumeSE,5);
        if(!PlayerPrefs.HasKey("ENVVAL"+EnvID.enableAlertOnSkip))PlayerPrefs.SetInt("ENVVAL"+EnvID.enableAlertOnSkip,1);
        
        PlayerPrefs.SetInt("ENVVER",ENV_VER);

    }
}
