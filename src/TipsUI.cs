/*
 * Opens the tip window and then sets its text; Deactivate only closes the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipsUI : MonoBehaviour
{
    [SerializeField]
    Text instruction;
    [SerializeField]
    WindowAnime window;

    public void Activate(string str)
    {
        window.Activate();
        instruction.text = str;
    }

    public void Deactivate()
    {
        window.Deactivate();
    }
}
