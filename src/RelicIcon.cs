/*
 * Displays one relic's sprite and, on either a short or a long press, opens the shared instruction
 * balloon with that relic's description. The balloon manager is taken from the Managers object in
 * Start, and the balloon's action callback is DoNone, so confirming does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class RelicIcon : MonoBehaviour, ILongShortPushReceiver
{
    [SerializeField]
    Image iconRelic;

    Relic relic;

    InstructionBalloonManager instructionBalloon;

    // Start is called before the first frame update
    void Start()
    {
        GameObject managers = GameObject.Find("Managers");
        instructionBalloon = managers.GetComponent<InstructionBalloonManager>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetRelic(Relic r)
    {
        // A null relic is ignored, leaving the previous relic and sprite in place.
        if(r == null)
        {
            return;
        }
        relic = r;
        iconRelic.sprite = relic.GetSprite();

    }

    public void OnShortPush()
    {
        OnPush();
    }

    public void OnLongPush()
    {
        OnPush();
    }

    public void OnPush()
    {
        // false goes in the same parameter slot that RewardButton fills with its button's
        // interactable state.
        instructionBalloon.SetParams(GameString.GetInstruction(relic), "使う", false,
            new UnityEngine.Events.UnityAction(DoNone), ClipContainer.SE.select);
        instructionBalloon.SetShow(true);
    }

    public void DoNone()
    {

    }
}
