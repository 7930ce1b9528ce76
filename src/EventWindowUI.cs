/*
 * Shows a random event's title, description and up to three choice buttons in an animated window.
 * A choice press comes back through OnChoice and goes to the event manager, which ends the event.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventWindowUI : MonoBehaviour {
    [SerializeField] private EventManager eventManager;
    [SerializeField] private WindowAnime eventWindow;
    [SerializeField] private Text eventTitle;
    [SerializeField] private Text eventDesc;
    [SerializeField] private EventChoiceButton[] choiceButtons;
    IEvent randomEvent;
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		
	}

    public void OnEnterEvent(IEvent ev)
    {
        randomEvent = ev;
        eventTitle.text = ev.GetName();
        eventDesc.text = ev.GetDesc();
        Player player = GameObject.Find("Managers").GetComponent<PlayerManager>().GetPlayer();
        // Only three buttons exist, so choices beyond the third are never shown; buttons with no
        // matching choice are hidden.
        for(int i = 0;i<3;i++)
        {
            if(randomEvent.GetChoices().Count > i)
            {
                choiceButtons[i].gameObject.SetActive(true);
                choiceButtons[i].SetData(randomEvent.GetChoices()[i], player);
            }
            else
            {
                choiceButtons[i].gameObject.SetActive(false);
            }
        }
        eventWindow.Activate();
    }

    public void OnLeaveEvent()
    {
        eventWindow.Deactivate();
    }

    /// <summary>
    /// Called by EventChoiceButton.OnPush.
    /// </summary>
    public void OnChoice(IChoice choice)
    {
        eventManager.EventEnd(choice);
    }
}
