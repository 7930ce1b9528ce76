using UnityEngine;
using UnityEngine.UI;

public class TouchScreenGuide : MonoBehaviour, IOnAnimeEnd
{
    [SerializeField] private Text guide;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Activate(string text)
    {
        guide.text = text;
        gameObject.SetActive(true);
        GetComponent<Animator>().SetTrigger("FadeIn");
    }

    public void Deactivate()
    {
        // Only an active guide fades. The object stays active until OnAnimeEnd runs.
        if (gameObject.activeSelf)
        {
            GetComponent<Animator>().SetTrigger("FadeOut");
        }
    }

    public void OnAnimeEnd()
    {
        gameObject.SetActive(false);
    }
}
