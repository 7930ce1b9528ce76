/*
 * An option a Player can take: text, a rank-based value update, an availability test and
 * execution.
 */
using UnityEngine;

/// <summary>
/// 選択肢
/// </summary>
public interface IChoice
{
    string GetName();

    string GetDesc();

    void UpdateValue(Player player, int rank);

    bool IsAvailable(Player player);

    bool Execute(Player player);
}
