using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the ending text's alpha up to 0.8 on difficulty 0, starting more than 100 fixed steps
/// after the transition begins.
/// </summary>
public class FadeInNormalText : MonoBehaviour {
	private float alfa;
	private float red;
	private float green;
	private float blue;
    [SerializeField] private EndingManager endingManager;
	private float speed = 0.005f;
	private float maxAlfa = 0.8f;
	int count = 0;
  	// Use this for initialization
  	void Start () {
    	red = GetComponent<Text>().color.r;
		green = GetComponent<Text>().color.g;
		blue = GetComponent<Text>().color.b;
		Debug.LogFormat("fromStatUI?:{0}", endingManager.fromStatsUI);
		// Returning from the stats screen on normal difficulty shows the text at full alpha at once
		// and consumes the flag.
		if(endingManager.fromStatsUI && StatisticsManager.GetStatisticsData().difficulty == Defs.DIFFICULTY_TYPE.normal)
			{
			endingManager.fromStatsUI = false;
			alfa = maxAlfa;
			GetComponent<Text> ().color = new Color(red, green, blue, alfa);
		}
  	}

 	// Update is called once per frame
 	void FixedUpdate () {
		if(endingManager.transition)
		{
			count++;
		}
		if(StatisticsManager.GetStatisticsData().difficulty == Defs.DIFFICULTY_TYPE.normal && count > 100)
		{
		alfa += speed;
		// Clamped so the equality test below can succeed; at 0.005 per step the fade takes 160
		// steps from zero.
		alfa = Mathf.Min(alfa, maxAlfa) ;
		GetComponent<Text> ().color = new Color(red, green, blue, alfa);
		if(alfa == maxAlfa)
		{
			// Runs every step once alpha reaches the maximum, not just once.
			endingManager.EndTransition();
		}
		}
	}
}
