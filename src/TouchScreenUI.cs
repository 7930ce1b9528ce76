/*
 * Shows a full-screen overlay that runs a given action on pointer release and fades in a guide
 * text. Deactivate removes the listeners, hides the overlay and fades the guide out. The game-over
 * pair only toggles visibility.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchScreenUI : MonoBehaviour
{
    [SerializeField] private TouchScreenGuide touchScreenGuide;

    public void Activate(Action onTouch, string guideText)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerUp;
        entry.callback.AddListener((x) => onTouch());
        // Each call appends an entry and only Deactivate clears them, so repeated activations fire
        // every stored callback.
        GetComponent<EventTrigger>().triggers.Add(entry);
        gameObject.SetActive(true);

        touchScreenGuide.Activate(guideText);
    }

    public void Deactivate()
    {
        GetComponent<EventTrigger>().triggers.Clear();
        gameObject.SetActive(false);
        touchScreenGuide.Deactivate();
    }

    public void ActivateOnGameOver()
    {
        gameObject.SetActive(true);
    }

    public void DeactivateOnGameOver()
    {
        gameObject.SetActive(false);
    }
}
