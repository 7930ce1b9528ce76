using UnityEngine;

/// <summary>
/// Component with no behaviour; both of its Unity callbacks are empty.
/// </summary>
public class RandomEventData : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
