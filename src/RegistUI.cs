/*
 * Shows the player's resistance to four elements and four status effects, one mark per stat. It
 * registers as an observer on the player so the marks refresh whenever the player notifies.
 * SetNextAttack highlights in green the stats an incoming attack uses, and null or ClearNextAttack
 * resets all to white. A zero resistance row can be hidden completely through a game environment
 * setting.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RegistUI : MonoBehaviour
{
	PlayerManager playerManager;
	[SerializeField] Text fire;
	[SerializeField] Text ice;
	[SerializeField] Text thunder;
	[SerializeField] Text curse;
	[SerializeField] Text silence;
	[SerializeField] Text paralyze;
	[SerializeField] Text poison;
	[SerializeField] Text darkness;
	[SerializeField] Text caption_fire;
	[SerializeField] Text caption_ice;
	[SerializeField] Text caption_thunder;
	[SerializeField] Text caption_curse;
	[SerializeField] Text caption_silence;
	[SerializeField] Text caption_paralyze;
	[SerializeField] Text caption_poison;
	[SerializeField] Text caption_darkness;
	List<Defs.ELEMENTS> elements = new List<Defs.ELEMENTS>();
	Effect[] effects = new Effect[4];
	// Use this for initialization
	void Start()
	{
		playerManager = GameObject.Find("Managers").GetComponent<PlayerManager>();
		// The observer is registered before the first manual refresh, so later player changes keep
		// the display current.
		playerManager.GetPlayer().AddObserver(UpdateData);
		// Zero-amount effects are built once and reused as query keys for every refresh.
		effects[0] = new Effect(Defs.EFFECTS.silence, 0, 0);
		effects[1] = new Effect(Defs.EFFECTS.paralyze, 0, 0);
		effects[2] = new Effect(Defs.EFFECTS.poison, 0, 0);
		effects[3] = new Effect(Defs.EFFECTS.darkness, 0, 0);

		UpdateData(playerManager.GetPlayer());
	}

	// Update is called once per frame
	void Update()
	{

	}

	void UpdateData(Character character)
	{
		UpdateData(fire, character.GetElementRegistValue(GetList(Defs.ELEMENTS.FIRE)));
		UpdateData(ice, character.GetElementRegistValue(GetList(Defs.ELEMENTS.ICE)));
		UpdateData(thunder, character.GetElementRegistValue(GetList(Defs.ELEMENTS.THUNDER)));
		UpdateData(curse, character.GetElementRegistValue(GetList(Defs.ELEMENTS.CURSE)));
		UpdateData(silence, character.GetEffectRegistValue(effects[0]));
		UpdateData(paralyze, character.GetEffectRegistValue(effects[1]));
		UpdateData(poison, character.GetEffectRegistValue(effects[2]));
		UpdateData(darkness, character.GetEffectRegistValue(effects[3]));
	}

	Color GetColor(bool isFocused)
	{
		return isFocused ? Color.green : Color.white;
	}

	/// <summary>
	/// Value text and caption are colored together. The four element rows check the attack's
	/// elements, and the four effect rows check the effects it adds to the opponent.
	/// </summary>
	public void SetNextAttack(Attack attack)
	{
		if(attack == null)
		{
			ClearNextAttack();
			return;
		}
		fire.color = caption_fire.color = GetColor(attack.elements.Contains(Defs.ELEMENTS.FIRE));
		ice.color = caption_ice.color = GetColor(attack.elements.Contains(Defs.ELEMENTS.ICE));
		thunder.color = caption_thunder.color = GetColor(attack.elements.Contains(Defs.ELEMENTS.THUNDER));
		curse.color = caption_curse.color = GetColor(attack.elements.Contains(Defs.ELEMENTS.CURSE));
		silence.color = caption_silence.color = GetColor(attack.additionalEffectToOpponent.Exists(x => x.EffectID == Defs.EFFECTS.silence));
		paralyze.color = caption_paralyze.color = GetColor(attack.additionalEffectToOpponent.Exists(x => x.EffectID == Defs.EFFECTS.paralyze));
		poison.color = caption_poison.color = GetColor(attack.additionalEffectToOpponent.Exists(x => x.EffectID == Defs.EFFECTS.poison));
		darkness.color = caption_darkness.color = GetColor(attack.additionalEffectToOpponent.Exists(x => x.EffectID == Defs.EFFECTS.darkness));
	}

	public void ClearNextAttack()
	{
		fire.color = caption_fire.color = GetColor(false);
		ice.color = caption_ice.color = GetColor(false);
		thunder.color = caption_thunder.color = GetColor(false);
		curse.color = caption_curse.color = GetColor(false);
		silence.color = caption_silence.color = GetColor(false);
		paralyze.color = caption_paralyze.color = GetColor(false);
		poison.color = caption_poison.color = GetColor(false);
		darkness.color = caption_darkness.color = GetColor(false);
	}

	/// <summary>
	/// The same list is cleared and refilled on each call, so a returned list is valid only until
	/// the next call.
	/// </summary>
	List<Defs.ELEMENTS> GetList(Defs.ELEMENTS element)
	{
		elements.Clear();
		elements.Add(element);
		return elements;
	}

	/// <summary>
	/// Maps a resistance value to a mark: 0 a dash, 1 a circle, 2 or more a double circle, negative
	/// a cross.
	/// </summary>
	void UpdateData(Text text, int value)
	{
		// The row is reactivated first so a row hidden at value 0 reappears once its value
		// changes.
		text.transform.parent.gameObject.SetActive(true);
		if (value == 0)
		{
			text.text = "－";
			// Any nonzero setting hides the whole row, not just the text.
			if(GameEnvironment.GetValue(GameEnvironment.EnvID.enableSimpleRegistUI) != 0)
			{
				text.transform.parent.gameObject.SetActive(false);
			}
		}
		else if (value == 1)
		{
			text.text = "○";
		}
		else if (value >= 2)
		{
			text.text = "◎";
		}
		else
		{
			text.text = "×";
		}
	}
}
