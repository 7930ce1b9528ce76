/*
 * Shows a given character's resistance to four elements and four status effects as marks, for
 * enemy display. Unlike the player panel it registers no observer and refreshes only when
 * UpdateData is called, and it never hides rows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RegistUIEnemy : MonoBehaviour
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
	List<Defs.ELEMENTS> elements = new List<Defs.ELEMENTS>();
    Effect[] effects = new Effect[4];
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void UpdateData(Character character)
	{
        // The query effects are rebuilt with zero amounts on every call and then used as keys for
        // the effect resistance lookups.
        effects[0] = new Effect(Defs.EFFECTS.silence, 0, 0);
        effects[1] = new Effect(Defs.EFFECTS.paralyze, 0, 0);
        effects[2] = new Effect(Defs.EFFECTS.poison, 0, 0);
        effects[3] = new Effect(Defs.EFFECTS.darkness, 0, 0);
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
	/// The shared list is reused on every call, so each result must be used before the next call.
	/// </summary>
	List<Defs.ELEMENTS> GetList(Defs.ELEMENTS element)
	{
		elements.Clear();
		elements.Add(element);
		return elements;
	}

	/// <summary>
	/// 0 shows a dash, 1 a circle, 2 or more a double circle, and a negative value a cross.
	/// </summary>
	void UpdateData(Text text, int value)
	{
		if (value == 0)
		{
			text.text = "－";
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
