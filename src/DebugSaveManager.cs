/*
 * Button handlers that make the scene's SaveLoadManager save or load the debug save data type.
 */
using UnityEngine;

public class DebugSaveManager : MonoBehaviour
{
	public void OnDebugSave()
	{
		GameObject.Find("SaveLoadManager").GetComponent<SaveLoadManager>().DoSave(SaveLoadManager.SaveDataType.debug);
	}

	public void OnDebugLoad()
	{
		GameObject.Find("SaveLoadManager").GetComponent<SaveLoadManager>().DoLoad(SaveLoadManager.SaveDataType.debug);
	}
}
