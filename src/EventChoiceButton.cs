/*
 * Shows one event choice's title and description and passes the chosen choice back to the event
 * window on press.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventChoiceButton : MonoBehaviour {
    [SerializeField] private Text choiceTitle;
    [SerializeField] private Text choiceDesc;
    [SerializeField] private EventWindowUI eventWindowUI;
    IChoice choice;
    public void SetData(IChoice _choice, Player player)
    {
        choice = _choice;
        // The button is disabled when the current player does not meet the choice's condition.
        GetComponent<Button>().interactable = choice.IsAvailable(player);
        choiceTitle.text = choice.GetName();
        choiceDesc.text = choice.GetDesc();
    }

	public void OnPush()
    {
        eventWindowUI.OnChoice(choice);
    }
}
