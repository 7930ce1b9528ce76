/*
 * Shows an enemy's portrait, stats and one AttackPatternUI row per attack in its pattern. The
 * displayed values come from an Enemy instance built from the parameters. Deactivate hands this
 * object to the window's closing animation in its kill list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class EnemyInfoUI : MonoBehaviour
{
    [SerializeField]
    private Image enemyImage;
    [SerializeField]
    private Text nameEnemy;
    [SerializeField]
    private Text hp;
    [SerializeField]
    private Text atk;
    [SerializeField]
    private Text def;
    [SerializeField]
    private GameObject attackPatternContent;
    [SerializeField]
    private GameObject attackpatternPrefab;
    [SerializeField]
    private WindowAnime window;
    [SerializeField]
    private RegistUIEnemy registUI;

    public void SetData(EnemyParameter enemy)
    {
        // The stats shown and the attack power in every row both come from this instance, not the
        // raw parameters.
        Enemy e = new Enemy(enemy, 1);
        bool isNormal = GameObject.Find("Managers").GetComponent<PlayerManager>().GetPlayer().Difficulty == Defs.DIFFICULTY_TYPE.normal;
        enemyImage.sprite = enemy.EnemySprite;
        enemyImage.material = enemy.EnemyMaterial;
        nameEnemy.text = enemy.Name;
        hp.text = e.GetHP().ToString();
        atk.text = e.GetAtk().ToString();
        def.text = e.GetDef().ToString();
        AttackData attackData = (AttackData)Resources.Load("AttackData");
        // Each call adds new rows under the content object. Nothing here removes earlier rows; the
        // whole window object is handed over on Deactivate.
        foreach(Defs.ATTACKS attackID in enemy.AttackPattern)
        {
            GameObject obj = Instantiate(attackpatternPrefab, attackPatternContent.transform);
            // AttackParameterList is indexed by the enum value, so its order must match
            // Defs.ATTACKS.
            obj.GetComponent<AttackPatternUI>().SetData(e, attackData.AttackParameterList[(int)attackID], isNormal);
        }
        registUI.UpdateData(e);
    }

    public void OnPushExit()
    {
        GameObject.Find("Managers").GetComponent<InfoManager>().LeaveInfo();
    }

    public void Activate()
    {
        window.Activate();
    }

    public void Deactivate()
    {
        List<GameObject> objectsToKill = new List<GameObject>();
        objectsToKill.Add(this.gameObject);
        // The list holds only this window's own object.
        window.Deactivate(objectsToKill);
    }
}
