/*
 * Builds and lays out three rows of dungeon movement buttons, one per upcoming step, from lists of
 * dungeon events. Init fills all three rows at once. UpdateToNext drops the front row, shifts the
 * others forward, trims one button from each by move direction, then adds a new back row. After
 * either change, UpdateUI repositions, scales, fades and layers every button, and only the front
 * row stays clickable.
 */
using System.Collections.Generic;
using UnityEngine;

public class InputWrongException : System.Exception { };

public class DungeonButtonUI : MonoBehaviour {
    [SerializeField] private GameObject buttonEventRandom;
    [SerializeField] private GameObject buttonEventEnemy;
    [SerializeField] private GameObject buttonEventTreasure;
    [SerializeField] private GameObject buttonEventShop;
    [SerializeField] private GameObject buttonEventInfo;
    /// <summary>
    /// Row 0 is the current choice; rows 1 and 2 lie further back.
    /// </summary>
    List<GameObject>[] buttons = new List<GameObject>[3];
	// Use this for initialization
	void Start () {
		
	}

    public void Init(List<IDungeonEvent>[] dungeonEvents)
    {
        // Old buttons are destroyed before the length check, so a wrong input still clears the
        // rows.
        for(int y = 0; y < 3; y++)
        {
            if (buttons[y] != null)
            {
                buttons[y].ForEach(x => Destroy(x));
                buttons[y].Clear();
            }
        }

        if(dungeonEvents.Length != 3)
        {
            throw new InputWrongException();
        }

        for(int i = 0;i<3;i++)
        {
            buttons[i] = CreateRow(dungeonEvents[i]);
        }

        UpdateUI();
    }

    public void UpdateToNext(List<IDungeonEvent> nextEvents, DungeonManager.DungeonMoveType dungeonMoveType)
    {
        for (int i = 0; i < buttons[0].Count; i++)
        {
            Destroy(buttons[0][i]);
        }
        // Row 0 takes old row 1 and row 1 takes old row 2. Any shifted row with more than one
        // button loses its last button when moving left and its first when moving right. Any other
        // move type throws, but only when a row has more than one button.
        for (int i = 0; i < 2; i++)
        {
            buttons[i] = buttons[i + 1];
            if (buttons[i].Count > 1)
            {
                if (dungeonMoveType == DungeonManager.DungeonMoveType.left)
                {
                    Destroy(buttons[i][buttons[i].Count - 1]);
                    buttons[i].RemoveAt(buttons[i].Count - 1);
                }
                else if (dungeonMoveType == DungeonManager.DungeonMoveType.right)
                {
                    Destroy(buttons[i][0]);
                    buttons[i].RemoveAt(0);
                }
                else
                {
                    throw new InputWrongException();
                }
            }
        }
        buttons[2] = CreateRow(nextEvents);
        UpdateUI();
    }

    /// <summary>
    /// Rows further back are fainter: 1 for the front row, 0.4 for row 1, 0.3 for row 2.
    /// </summary>
    float GetButtonAlpha(int y)
    {
        if(y == 0)
        {
            return 1;
        }
        else if(y == 1)
        {
            return 0.4f;
        }
        else
        {
            return 0.3f;
        }
    }

    void UpdateUI()
    {
        for (int y = 0; y < 3; y++)
        {
            for (int x = 0; x < buttons[y].Count; x++)
            {
                // Sorting order 3, 2, 1 draws the front row above the rows behind it.
                buttons[y][x].transform.localPosition = GetPostion(x, y, buttons[y].Count);
                buttons[y][x].GetComponent<Canvas>().overrideSorting = true;
                buttons[y][x].GetComponent<Canvas>().sortingOrder = 3 - y;
                buttons[y][x].GetComponent<UnityEngine.UI.Button>().interactable = y == 0;
                buttons[y][x].GetComponent<Animator>().enabled = y == 0;
                if(y == 0)
                {
                    // The button's column index is passed as its move type, and only for the
                    // clickable row.
                    buttons[y][x].GetComponent<MoveButton>().SetMoveType(x);
                }
                var alpha = GetButtonAlpha(y);
                buttons[y][x].GetComponent<MoveButton>().SetAlpha(alpha);
                
                // Scale shrinks 10% per row: 1.0, 0.9, 0.8.
                float scale = 1.0f - 0.1f * y;
                buttons[y][x].transform.localScale = new Vector3(scale, scale, scale);
            }
        }
    }

    Vector3 GetPostion(int x, int y, int xMax)
    {
        // Buttons are spaced 190 apart and centred. With xMax 3 and y 0, x values 0, 1, 2 give
        // -190, 0, 190; with xMax 2 they give -95, 95. Both x and height (70 per row) shrink by
        // the row scale, so row 1 sits at 63.
        return new Vector3(((x - xMax / 2.0f) * 190.0f + 95.0f) * (1.0f - 0.1f * y), y * 70.0f * (1.0f - 0.1f * y));
    }

    List<GameObject> CreateRow(List<IDungeonEvent> eventRow)
    {
        List<GameObject> newButtonRow = new List<GameObject>();
        for (int i = 0; i < eventRow.Count; i++)
        {
            newButtonRow.Add(CreateButton(eventRow[i]));
        }

        return newButtonRow;
    }

    /// <summary>
    /// Types are matched exactly with GetType, so a subclass of a listed event type throws
    /// NotImplementedException.
    /// </summary>
    GameObject CreateButton(IDungeonEvent dungeonEvent)
    {
        if(dungeonEvent.GetType() == typeof(DungeonEventRandom))
        {
            var castedDungeonEvent = (DungeonEventRandom)dungeonEvent;
            // A random event with the Infomation ID uses the info prefab instead of the random
            // one.
            var newButton = Instantiate(castedDungeonEvent.RandomEventID == Defs.RANDOM_EVENT_ID.Infomation ? buttonEventInfo : buttonEventRandom, transform);
            newButton.GetComponent<MoveButtonRandomUI>().SetData(castedDungeonEvent);
            return newButton;
        }
        else if (dungeonEvent.GetType() == typeof(DungeonEventEnemy))
        {
            var newButton = Instantiate(buttonEventEnemy, transform);
            newButton.GetComponent<MoveButtonEnemyUI>().SetData((DungeonEventEnemy)dungeonEvent);
            return newButton;
        }
        else if (dungeonEvent.GetType() == typeof(DungeonEventTreasure))
        {
            var newButton = Instantiate(buttonEventTreasure, transform);
            newButton.GetComponent<MoveButtonTreasureUI>().SetData((DungeonEventTreasure)dungeonEvent);
            return newButton;
        }
        else if (dungeonEvent.GetType() == typeof(DungeonEventShop))
        {
            var newButton = Instantiate(buttonEventShop, transform);
            newButton.GetComponent<MoveButtonShopUI>().SetData((DungeonEventShop)dungeonEvent);
            return newButton;
        }
        else
        {
            throw new System.NotImplementedException();
        }
    }
	// Update is called once per frame
	void Update () {
		
	}
}
