/*
 * Specializes activation for items. It looks up item parameters by ID, removes a used item from
 * the inventory after the shared effect runs, and handles the effects that need custom code.
 */
using UnityEngine;

public class ItemActivationManager : ActivationManager
{
	PlayerObjManager playerObjManager;

	public override void Start()
	{
		base.Start();
		playerObjManager = GameObject.Find("Managers").GetComponent<PlayerObjManager>();
	}

	public void ProcessActivatedEffect(Item item)
	{
		// Runs the shared effect first, then removes the item by replacing it with an empty Item.
		base.ProcessActivatedEffect(item);
		playerObjManager.RemoveObj(item);
	}

	/// <summary>
	/// Reloads ItemData on each call and scans it linearly, returning null when no entry has the
	/// ID.
	/// </summary>
	public override ActivationParameter FetchData(int id)
	{
		var itemData = Resources.Load<ItemData>("ItemData");
		foreach (var data in itemData.ItemParameterList)
		{
			if (data.ID == id) return data;
		}
		return null;
	}

	public override void ParticularProcess(int id)
	{
		var player = playerManager.GetPlayer();
		switch ((Defs.ITEMS)id)
		{
			// Both items give 5 more uses to every skill slot, and the cast assumes every slot
			// holds a Skill.
			case Defs.ITEMS.dictionary:
				player.playerSkills.Items.ForEach(x => ((Skill)x).GainTimesOfUse(5));
				break;
			case Defs.ITEMS.sage_juice:
				player.playerSkills.Items.ForEach(x => ((Skill)x).GainTimesOfUse(5));
				break;
			default:
				Debug.Log("No Method Defined");
				break;
		}
	}
}
