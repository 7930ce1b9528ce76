/*
 * An event with text, a rank-based occurrence test and random refresh, a choice list, a ratio and
 * an on-happen hook.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IEvent
{
    string GetName();

    string GetDesc();

    bool IsHappen(Player player, int rank);

    void UpdateRandomValue(Player player, int rank);

    List<IChoice> GetChoices();

    int GetRatio();

    void OnHappen(Player player);
}
