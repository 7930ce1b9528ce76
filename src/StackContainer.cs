/*
 * Counts stacks per stack ID and turns them into attack and defence corrections through StackData.
 * The multiplier, accuracy and dodge getters return fixed values of 100 or 0.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class StackContainer
{

	Dictionary<int, int> StackList;

	public StackContainer()
	{
		StackList = new Dictionary<int, int>();
	}

	public void	Add(Effect effect)
	{
		// A new ID starts at 1, and later adds are capped at StackData.MaxStack for that ID.
		if(StackList.ContainsKey(effect.effectvalue))
		{
			StackList[effect.effectvalue] = Mathf.Min(StackList[effect.effectvalue] + 1, StackData.MaxStack(effect.effectvalue));
		}
		else
		{
			StackList.Add(effect.effectvalue, 1);
		}
	}

	public int GetAttackCorrection()
	{
		int ret = 0;
		foreach(var stack in StackList)
		{
			ret += StackData.AttackCorrection(stack.Key, stack.Value);
		}
		return ret;
	}

	public int GetDefCorrection()
	{
		int ret = 0;
		foreach (var stack in StackList)
		{
			ret += StackData.DeffenceCorrection(stack.Key, stack.Value);
		}
		return ret;
	}

	public int GetAttackMultiplier()
	{
		return 100;
	}
	public int GetDefMultiplier()
	{
		return 100;
	}

	public int GetAccuracyCorrection()
	{
		return 0;
	}

	public int GetDodgeCorrection()
	{
		return 0;
	}

	/// <summary>
	/// Returns how many stacks were removed, or 0 if the ID had none.
	/// </summary>
	public int ClearStack(int id)
	{
		if (!StackList.ContainsKey(id)) return 0;

		int ret = StackList[id];
		StackList.Remove(id);
		return ret;
	}

	public Dictionary<int, int> GetStackList()
	{
		// Returns the live dictionary, so changes made by the caller affect this container.
		return StackList;
	}
}
