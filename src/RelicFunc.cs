/*
 * Static rules for relic bonuses, each scanning the relic list and matching relic IDs. The stat
 * and resistance helpers add into counters or returned totals, so duplicate relics stack, and
 * callers apply the results. The other helpers adjust prices, money gains, effect durations and
 * healing.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class RelicFunc
{
	#region ステータス関連
	/// <summary>
	/// Flat bonuses go to valueAdd and percent bonuses to valueRate. Both are added to the caller's
	/// values, not reset.
	/// </summary>
	public static void CalcAtk(Character chara, List<Relic> relics, ref int valueAdd, ref int valueRate)
	{
		// Pinch checks use HP * 4 <= HPMax, meaning at most a quarter of max HP; for example, 12
		// of 48 qualifies and 13 does not.
		foreach (var r in relics)
		{
			//ATK +3
			if (r.GetID() == (int)Defs.RELICS.attackUp) valueAdd += 3;

			//HPが極少の時ATKが20%増加
			if (r.GetID() == (int)Defs.RELICS.pinch_attackUp)
				if (chara.GetHP() * 4 <= chara.GetHPMax()) valueRate += 20;

			//ATK 10%増加
			if (r.GetID() == (int)Defs.RELICS.attackUpRate) valueRate += 10;

			//HPの数で3が含まれていればATK30%増加
			if (r.GetID() == (int)Defs.RELICS.three_attackUp)
			{
				// Checks each decimal digit of HP from the lowest up. For example, HP 134 gives
				// digits 4 then 3 and adds 30 once, while HP 0 or below skips the loop.
				int hp = chara.GetHP();
				for (; hp > 0; hp /= 10)
				{
					if (hp % 10 == 3)
					{
						valueRate += 30;
						break;
					}
				}
			}

			//デバフを付与されているならATKが20%増加
			if (r.GetID() == (int)Defs.RELICS.debuff_attackUp)
			{
				if (chara.GetEffects().Exists(x => Defs.DEBUFF.Contains(x.effecttype)))
					valueRate += 20;
			}
		}
	}

	public static void CalcDef(Character chara, List<Relic> relics, ref int valueAdd, ref int valueRate)
	{
		foreach (var r in relics)
		{
			//防御力 +3
			if (r.GetID() == (int)Defs.RELICS.defenceUp) valueAdd += 3;

			//HPが全開の時DEFが20%増加
			if (r.GetID() == (int)Defs.RELICS.hpMax_defenceUp)
				if (chara.GetHP() == chara.GetHPMax()) valueRate += 20;

			//DEF10%アップ遺物
			if (r.GetID() == (int)Defs.RELICS.defenceUpRate) valueRate += 10;
		}
	}
	#endregion


	//耐性関連
	public static int CalcElementRegistValue(Character chara, List<Relic> relics, List<Defs.ELEMENTS> elements)
	{
		// Each matching relic adds 1 and cursed_skull subtracts 1, so the total can be negative.
		// The priest relic also counts as curse resistance.
		int registValue = 0;
		foreach (var r in relics)
		{
			//炎属性耐性
			if (r.GetID() == (int)Defs.RELICS.fireRegist)
			{
				if (elements.Exists(x => x == Defs.ELEMENTS.FIRE)) registValue++;
			}

			//冷属性耐性
			if (r.GetID() == (int)Defs.RELICS.iceRegist)
			{
				if (elements.Exists(x => x == Defs.ELEMENTS.ICE)) registValue++;
			}

			//雷属性耐性
			if (r.GetID() == (int)Defs.RELICS.thunderRegist)
			{
				if (elements.Exists(x => x == Defs.ELEMENTS.THUNDER)) registValue++;
			}

			//呪い耐性
			//呪い攻撃にもダメージ耐性がかかってしまうため処理を特殊化
			if (r.GetID() == (int)Defs.RELICS.curseRegist || r.GetID() == (int)Defs.RELICS.priest)
			{
				if (elements.Exists(x => x == Defs.ELEMENTS.CURSE)) registValue++;
			}

			//呪い弱点
			if (r.GetID() == (int)Defs.RELICS.cursed_skull)
			{
				if (elements.Exists(x => x == Defs.ELEMENTS.CURSE)) registValue--;
			}

			//HPが減少しているときに火冷雷耐性が上昇
			if (r.GetID() == (int)Defs.RELICS.pinch_elementRegist)
			{
				if (chara.GetHP() * 4 <= chara.GetHPMax())
				{
					if (elements.Exists(x => x == Defs.ELEMENTS.FIRE || x == Defs.ELEMENTS.ICE ||x == Defs.ELEMENTS.THUNDER)) registValue++;
				}
			}
		}
		return registValue;
	}
	public static int GetEffectRegistValue(Character chara, List<Relic> relics, Defs.EFFECTS effect)
	{
		// Effects other than the four listed always give 0.
		int registValue = 0;
		foreach (var r in relics)
		{
			switch(effect)
			{
				case Defs.EFFECTS.paralyze:
					if (r.GetID() == (int)Defs.RELICS.paralyzeRegist) registValue++;
					break;
				case Defs.EFFECTS.silence:
					if (r.GetID() == (int)Defs.RELICS.silenceRegist) registValue++;
					break;
				case Defs.EFFECTS.poison:
					if (r.GetID() == (int)Defs.RELICS.poisonRegist) registValue++;
					break;
				case Defs.EFFECTS.darkness:
					if (r.GetID() == (int)Defs.RELICS.darknessRegist) registValue++;
					break;
			}
		}
		return registValue;
	}

	public static void OnGetEffect(Character chara, Relic relic)
	{
		//最大HP増加
		if (relic.GetID() == (int)Defs.RELICS.hpUp) chara.ChangeHPMax(10);
	}

	public static int GetFixedPrice(Character chara, List<Relic> relics, PlayerObj playerObj)
	{
		//アイテムの値段を20%下げる
		int discount = 100;

		foreach (var r in relics)
		{
			if (r.GetID() == (int)Defs.RELICS.getSale)
			{
				discount -= 20;
			}
		}

		// Two copies of getSale give 60%, e.g. price 55 becomes 33 after rounding down.
		return playerObj.GetPrice() * discount / 100;
	}

	//バトル後に効果が発動するアイテム
	public static void CheckAfterBattleEffect(Character chara, List<Relic> relics)
	{
		foreach (var r in relics)
		{
			if (r.GetID() == (int)Defs.RELICS.afterBattleRegan)
			{
				// Heals a tenth of max HP per relic, truncated; for example, HPMax 45 heals 4.
				chara.ChangeHP(chara.GetHPMax() / 10, Defs.DAMAGE_TYPE.heal);
			}
		}
	}

	//効果の種類(バフ・デバフ)に応じて効果時間を変更する遺物
	public static void FixSkillTime(Character chara, List<Relic> relics, Effect effect)
	{
		// Changes the effect in place. Debuffs lose a turn per relic but never go below 1, so 2
		// becomes 1 and 1 stays 1. Buffs gain a turn per relic.
		int newValue = effect.EffectTime;
		foreach (var r in relics)
		{
			if (r.GetID() == (int)Defs.RELICS.debuffMinusOneTurn)
			{
				//デバフ効果
				if (Defs.DEBUFF.Exists(x => x == effect.effecttype))
				{
					newValue = Mathf.Max(1, newValue - 1);   //最小効果時間が１
				}
			}
			if (r.GetID() == (int)Defs.RELICS.buffPlusOneTurn)
			{
				//バフ効果
				if (Defs.BUFF.Exists(x => x == effect.effecttype))
				{
					newValue++;
				}
			}
		}
		effect.SetEffectTime(newValue);
	}

	public static int GainFixedMoney(int money, List<Relic> relics)
	{
		int fix = 100;
		foreach(var r in relics)
		{
			if (r.GetID() == (int)Defs.RELICS.rogue)
			{
				// Each rogue relic adds 10%, truncated; for example, 25 gold with one relic gives
				// 27.
				fix += 10;
			}
		}
		return money * fix / 100;
	}

	public static int GainHPOnMove(List<Relic> relics)
	{
		int heal = 0;
		foreach (var r in relics)
		{
			if (r.GetID() == (int)Defs.RELICS.warrior)
			{
				// The heal is set, not added, so extra copies still give 2.
				heal = 2;
			}
		}
		return heal;
	}
}
