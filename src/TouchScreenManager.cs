/*
 * Exposes two touch screen UIs assigned in the inspector: a general one and a separate one for
 * game over.
 */
using UnityEngine;

public class TouchScreenManager : MonoBehaviour
{
    [SerializeField]
    TouchScreenUI touchScreen;
    [SerializeField]
    TouchScreenUI touchScreenOnGameOver;

    public TouchScreenUI GetTouchScreen()
    {
        return touchScreen;
    }

    public TouchScreenUI GetTouchScreenOnGameOver()
    {
        return touchScreenOnGameOver;
    }
}
