/*
 * Debug panel whose dropdown lists every item, skill, relic and equip from the loaded data
 * resources. The selected entry can be given to the player. Other buttons max out HP, show an
 * interstitial ad, clear the stored ad-removal key, or force a random event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DebugUI : MonoBehaviour
{
	[SerializeField] private Dropdown dropdown;
	List<PlayerObj> objsStored = new List<PlayerObj>();
	// Use this for initialization
	void Start()
	{
		List<Dropdown.OptionData> options = new List<Dropdown.OptionData>();
		ItemData itemData = Resources.Load("ItemData", typeof(ScriptableObject)) as ItemData;
		SkillData skillData = Resources.Load<SkillData>("SkillData");
		EquipData equipData = Resources.Load<EquipData>("EquipData");
		RelicData relicData = Resources.Load<RelicData>("RelicData");
		// Options and objects are appended in the same order (items, skills, relics, equips), so a
		// dropdown index maps directly to its object.
		itemData.ItemParameterList.ForEach(x =>
		{
			options.Add(new Dropdown.OptionData(x.Name));
			objsStored.Add(new Item(x));
		});
		skillData.SkillParameterList.ForEach(x =>
		{
			options.Add(new Dropdown.OptionData(x.Name));
			objsStored.Add(new Skill(x));
		});
		relicData.RelicParameterList.ForEach(x =>
		{
			options.Add(new Dropdown.OptionData(x.Name));
			objsStored.Add(new Relic(x));
		});
		equipData.EquipParameterList.ForEach(x =>
		{
			options.Add(new Dropdown.OptionData(x.Name));
			objsStored.Add(new Equip(x));
		});

		dropdown.AddOptions(options);
	}

	public void ItemAdd()
	{
		// Relies on objsStored matching the dropdown options one to one.
		PlayerObj obj = objsStored[dropdown.value];
		GameObject.Find("Managers").GetComponent<PlayerObjManager>().Add(obj);
	}

	public void OnPushFull()
	{
		Player player = GameObject.Find("Managers").GetComponent<PlayerManager>().GetPlayer();
		// Changes by the difference to reach exactly 999, e.g. a max HP of 120 gets +879; max HP
		// is raised first so the HP change has room.
		player.ChangeHPMax(999 - player.GetHPMax());
		player.ChangeHP(999 - player.GetHP(), Defs.DAMAGE_TYPE.heal);
	}

	public void OnPushAd()
	{
		// The ad result is ignored through an empty callback.
		AddIDGetter.RequestInterstitialAd(DoNothing);
	}

	void DoNothing()
	{
	}

	public void OnPushRemoveAdRemove()
	{
		PlayerPrefs.DeleteKey("REMOVE_AD_DATE");
	}
    
    /// <summary>
    /// Picks a random event, logs its name, updates its random values and applies its happen effect
    /// before the game enters the event state. The same argument of 8 goes to both the pick and the
    /// update.
    /// </summary>
    public void DoEventRandom()
    {
        var player = GameObject.Find("Managers").GetComponent<PlayerManager>().GetPlayer();
        var ev = GameObject.Find("Managers").GetComponent<EventManager>().GetEventRandom(player, 8);
        Debug.Log(ev.GetName());
        ev.UpdateRandomValue(player, 8);
        ev.OnHappen(player);
        GameObject.Find("Managers").GetComponent<GameManager>().EnterRandomEvent(ev);
    }
    

    // Update is called once per frame
    void Update()
	{
	}
}
