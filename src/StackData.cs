/*
 * Supplies per-stack attack and defense corrections for stack effects identified by an int id. The
 * id is converted to STACK_NAME and looked up in two static tables, and ids without a table return
 * 0. Only Bone has tables, with entries for stack counts 1 through 5, matching MaxStack's fixed 5.
 */
using System.Collections.Generic;
using UnityEngine;

//スタック効果の補正値の設定を行うクラス
public static class StackData
{
    /// <summary>
    /// Returns 5 for every id, whether or not a table exists for it.
    /// </summary>
    public static int MaxStack(int id)
    {
        return 5;
    }

    //Atk補正値
    public static int AttackCorrection(int id, int stackNum)
    {
        // For Bone, stackNum must be 1 to 5: Bone with 4 gives 10, while 0 or 6 throws
        // KeyNotFoundException.
        Defs.STACK_NAME stackName = GetEnumFromId(id);
        if (!AttackCorrData.ContainsKey(stackName) || AttackCorrData[stackName] == null) { return 0; }
        return AttackCorrData[stackName][stackNum];
    }

    //Def補正値
    public static int DeffenceCorrection(int id, int stackNum)
    {
        // Same lookup as AttackCorrection on the defense table; Bone with 5 stacks gives 40.
        Defs.STACK_NAME stackName = GetEnumFromId(id);
        if (!DefCorrData.ContainsKey(stackName) || DefCorrData[stackName] == null) { return 0; }
        return DefCorrData[stackName][stackNum];
    }

    //idからStack名列挙型に変換 Effect内でStackの数字を入力してもらうため、その数字からStack名列挙型に変換する
    private static Defs.STACK_NAME GetEnumFromId(int id)
    {
        // Enum.ToObject does not check that the value is defined, so an unknown id such as 7
        // becomes an undefined STACK_NAME and the callers return 0 for it.
        return (Defs.STACK_NAME)System.Enum.ToObject(typeof(Defs.STACK_NAME), id);
    }

    
    private static Dictionary<Defs.STACK_NAME, Dictionary<int, int>> AttackCorrData = new Dictionary<Defs.STACK_NAME, Dictionary<int, int>>
    {
        {
            Defs.STACK_NAME.Bone,
            new Dictionary<int, int>
            {
              { 1, 1  },//1スタックのときに補正する値
              { 2, 2  },
              { 3, 3 },
              { 4, 10 },
              { 5, 25 }
            }

        }
    };

    private static Dictionary<Defs.STACK_NAME, Dictionary<int, int>> DefCorrData = new Dictionary<Defs.STACK_NAME, Dictionary<int, int>>
    {
        {
            Defs.STACK_NAME.Bone,
            new Dictionary<int, int>
            {
              { 1, 4  },//1スタックのときに補正する値
              { 2, 10  },
              { 3, 15 },
              { 4, 25 },
              { 5, 40 }
            }

        }
    };
}
