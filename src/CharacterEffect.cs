/*
 * Holds a character's timed effects and stack counters and sorts each incoming effect by type,
 * unless an active blocking effect rejects it. Stack effects go to the StackContainer, good and
 * bad statuses keep one entry per type, and all other effects are appended.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CharacterEffect
{
	public StackContainer Stacks;

	public CharacterEffect()
	{
		this.Effects = new List<Effect>();
		this.Stacks = new StackContainer();
	}
	public List<Effect> Effects { get; private set; }

	public void AddSkillEffect (Effect effect)
	{
		// Debuff防止（黒衣の応援状態）
		if (Effects.Exists(x => x.effecttype == Defs.EFFECTS.BlockDebuffs) && Defs.DEBUFF.Exists(x => x == effect.effecttype) ||
		    Effects.Exists(x => x.effecttype == Defs.EFFECTS.BlockBadStatus) && Defs.BAD_STATUS.Exists(x => x == effect.effecttype))
		{
			return;
		}

		if (effect.effecttype == Defs.EFFECTS.Stack)
		{
			Stacks.Add(effect);
		}
		else if (effect.effecttype == Defs.EFFECTS.RemoveStack)
		{
			Stacks.ClearStack(effect.effectvalue);
		}
		else if (Defs.BAD_STATUS.Exists(x => x == effect.effecttype) || Defs.GOOD_STATUS.Exists(x => x == effect.effecttype))
		{
			// Only an existing entry with fewer turns left is removed. For example, if poison has
			// 3 turns left, a new 2-turn poison is dropped, while a new 5-turn poison replaces the
			// old one.
			Effects.RemoveAll(x => x.effecttype == effect.effecttype && x.EffectTime < effect.EffectTime);   //同じ効果を持ったエフェクトを現在のターン数を更新する大きいほうに入れ替える
			if (false == Effects.Exists(x => x.effecttype == effect.effecttype))
			{
				//リストにまだ登録されていない(入れ替え後に実行されないことで入れ替えが行われている)ならリストに追加
				Effects.Add(effect);
			}
		}
		else
		{
			Effects.Add(effect);
		}
	}
	public void CheckSkillEffects()
	{
		// PassTurn is called on every effect, and each one that reports zero or fewer turns left
		// is dropped.
		Effects.RemoveAll(x => x.PassTurn() <= 0);
	}

	public void ClearSkillEffects()
	{
		Effects.Clear();
	}
}
