/*
 * Drives a walking effect: while a countdown is positive, FixedUpdate scrolls every renderer's
 * main texture downward and bobs the camera on a sine wave, slowing the scroll over the
 * countdown's final 0.2 seconds. SetAnime and SetAnimeLong set the countdown only when the
 * camera-move setting is nonzero. When it reaches zero, OnAnimeFinished puts the camera back at
 * its base height.
 */
using UnityEngine;
using UnityEngine.UI;

public class DungeonAdvanceEffect : MonoBehaviour
{
	[SerializeField]Renderer[] renderers;
	[SerializeField]GameObject cameraObject;

	private readonly float scrollSpeed=0.25f;		//秒
	private readonly float animeTimeMax=1.0f;			//秒
	private readonly float cameraUpDownMax=0.02f; //高低差
	private float animeRemainTime=0f;
	private float animatingTime=0f;
	private float cameraBaseY=1.0f;

    private void Start(){
    }

	private void FixedUpdate(){
		if(animeRemainTime>0f){
			// The first renderer's offset is the shared source, so all renderers must start with
			// the same offset to stay in step.
			float offsetValue=renderers[0].material.GetTextureOffset("_MainTex").y-GetFixedSpeed()*Time.fixedDeltaTime;
			for(int i=0;i<renderers.Length;i++){
				Renderer r=renderers[i];
				r.material.SetTextureOffset("_MainTex",new Vector2(0f,offsetValue));
			}
			// animatingTime resets only on finish, so chained walks continue the bob's phase; with
			// animeTimeMax 1 this gives two ±0.02 cycles per second.
			cameraObject.transform.position=new Vector3(cameraObject.transform.position.x
                                                        , cameraBaseY+cameraUpDownMax*Mathf.Sin(animatingTime/animeTimeMax*2f*2f*Mathf.PI)
			                                            ,cameraObject.transform.position.z);
            animeRemainTime-=Time.fixedDeltaTime;
            animatingTime+=Time.fixedDeltaTime;
            if(animeRemainTime<=0f){
                OnAnimeFinished();
            }
		}
	}

    private float GetFixedSpeed(){
        //速度調整
        float stopTimeMax=animeTimeMax/5f;
        if(animeRemainTime<stopTimeMax){
            // Linear slowdown: with 0.1 s left, the speed is 0.25*0.1/0.2 = 0.125.
            return scrollSpeed*animeRemainTime/stopTimeMax;
        } else {
            return scrollSpeed;
        }
    }
	private void OnAnimeFinished(){
        cameraObject.transform.position=new Vector3(cameraObject.transform.position.x
        											,cameraBaseY
        											,cameraObject.transform.position.z);
        animatingTime=0f;
	}

	public void SetAnime(){
        if(GameEnvironment.GetValue(GameEnvironment.EnvID.enableCameraMove)==0){
            return;
        }

        // Near zero restarts at 1 s; below 1 s adds 1 s, so 0.4 becomes 1.4; at 1 s or more, as
        // after SetAnimeLong, the time is left unchanged, though footsteps still play.
        if(animeRemainTime<=0.01f){
            animeRemainTime=animeTimeMax;
        } else if(animeRemainTime<1.0f){ //まだ繋げられる
            animeRemainTime+=animeTimeMax;
        }

		SoundManager.PlaySE(ClipContainer.SE.footsteps);
	}

    public void SetAnimeLong(){
        if(GameEnvironment.GetValue(GameEnvironment.EnvID.enableCameraMove)==0){
            return;
        }

        animeRemainTime=animeTimeMax*2f;
        SoundManager.PlaySE(ClipContainer.SE.footsteps);
    }
}
