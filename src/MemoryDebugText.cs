using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the device's system memory size, as reported by SystemInfo, on this text.
/// </summary>
public class MemoryDebugText : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		GetComponent<Text>().text = SystemInfo.systemMemorySize.ToString();
	}

	// Update is called once per frame
	void Update()
	{

	}
}
