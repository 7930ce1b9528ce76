/*
 * Rebuilds the relic icon row each time OnDataChange is called with a character. It destroys the
 * icons it created on the previous call and hides the panel when the character has no relics.
 * Otherwise it instantiates one RelicIcon prefab per relic under the content parent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RelicIconUI : MonoBehaviour
{
    [SerializeField]
    GameObject iconPrefab;
    
    [SerializeField]
    GameObject iconContentParent;

    List<GameObject> icons = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {

    }

    public void OnDataChange(Character character)
    {
        icons.ForEach(x => Destroy(x));
        icons.Clear();


        var relics = character.CharacterRelics;
        // With zero relics the panel is hidden and the loop below creates nothing.
        gameObject.SetActive(relics.Count > 0);

        relics.ForEach(relic =>
        {
            var icon = Instantiate(iconPrefab, iconContentParent.transform);
            icon.GetComponent<RelicIcon>().SetRelic(relic);
            icons.Add(icon);
        });
    }
}
