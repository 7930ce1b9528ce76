// Stands in for the "Initiate" scene-fade asset: the fade's seconds are counted in game time, then
// the held scene may activate (allowSceneActivation), or the action is called when there is none.
using System;
using StandIn;
using UnityEngine;

public static class Initiate
{
    public static void Fade(AsyncOperation op, Color color, float seconds) => Fade(op, color, seconds, null);

    public static void Fade(AsyncOperation op, Color color, float seconds, Action onFaded) =>
        Runtime.After(seconds, () =>
        {
            if (op != null) op.allowSceneActivation = true;
            else onFaded?.Invoke();
        });
}
