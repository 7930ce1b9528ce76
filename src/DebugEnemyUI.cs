/*
 * Fills a dropdown with every enemy defined in the EnemyData resource and starts a battle against
 * the chosen one, keeping a parallel list whose indexes match the dropdown options.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DebugEnemyUI : MonoBehaviour
{
	[SerializeField] private Dropdown dropdown;
	List<Enemy> objsStored = new List<Enemy>();
	// Use this for initialization
	void Start()
	{
		List<Dropdown.OptionData> options = new List<Dropdown.OptionData>();
		EnemyData data = Resources.Load<EnemyData>("EnemyData");
		data.EnemyParameterList.ForEach(x =>
		{
			options.Add(new Dropdown.OptionData(x.Name));
			objsStored.Add(new Enemy(x, 0));
		});
		dropdown.AddOptions(options);
	}

	public void Fight()
	{
		// The dropdown index selects from the parallel list, so both must stay filled in the same
		// order.
		Enemy obj = objsStored[dropdown.value];
		GameObject.Find("Managers").GetComponent<GameManager>().EnterBattleState(obj);
	}

	// Update is called once per frame
	void Update()
	{

	}
}
