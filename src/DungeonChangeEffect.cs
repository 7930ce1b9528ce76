/*
 * Changes dungeon level in steps: OnChangeLevel stores the target and callback, fades to black,
 * then requests an interstitial ad. The ad's completion only sets a flag, and the next Update runs
 * OnFadeEnd, which recolors the light, starts a long walk, runs the callback, spawns the level
 * banner and plays sounds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DungeonChangeEffect : MonoBehaviour
{

	[SerializeField]Light light;
	[SerializeField]Color[] colors;
	[SerializeField]DungeonAdvanceEffect dungeonAdvanceEffect;
	[SerializeField]GameObject levelChangeEffectPrefab;
	[SerializeField]Transform effectParent;

	int nextLevel;
	string nextLevelStr;
    System.Action actionOnFadeEnd;

    bool isCalledBackByAds=false;
    private void Start(){
    }
    
    private void Update(){
        // Clearing the flag first makes OnFadeEnd run once per ad completion.
        if(isCalledBackByAds){
            isCalledBackByAds=false;
            OnFadeEnd();
        }
    }
    
    public void OnLoad(int level){
		// colors needs an entry for every level index passed here or to OnChangeLevel.
		light.color=colors[level];
        SoundManager.PlaySE(ClipContainer.SE.stage_change);
	}

	public void OnChangeLevel(int _nextLevel, System.Action _action, string _nextLevelStr){
		actionOnFadeEnd=_action;
		nextLevel=_nextLevel;
        nextLevelStr=_nextLevelStr;
        Initiate.Fade(null, Color.black,0.6f, AdCheck);
    }

    private void AdCheck(){
        AddIDGetter.RequestInterstitialAd(AdEnd);
    }
    private void AdEnd(){
        isCalledBackByAds=true;
    }
	private void OnFadeEnd(){
		light.color=colors[nextLevel];
        dungeonAdvanceEffect.SetAnimeLong();
		actionOnFadeEnd();
		GameObject obj=Instantiate(levelChangeEffectPrefab,effectParent);
		obj.GetComponent<LevelChangedEffect>().SetText(nextLevelStr,nextLevel);
        SoundManager.PlaySE(ClipContainer.SE.stage_change);
        SoundManager.PlayBGM(ClipContainer.BGM.field);
	}
}
