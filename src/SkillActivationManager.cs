/*
 * Caches the player and battle managers from the Managers object in Start.
 */
using UnityEngine;

public class SkillActivationManager : MonoBehaviour
{
    protected PlayerManager playerManager;
    protected Enemy enemy;
    private BattleManager battleManager;

    private void Start()
    {
        playerManager = GameObject.Find("Managers").GetComponent<PlayerManager>();
        battleManager = GameObject.Find("Managers").GetComponent<BattleManager>();
    }

    /// <summary>
    /// Loads the SkillData resource on each call and scans it in order. Returns the first entry
    /// whose ID matches, or null if none does.
    /// </summary>
    public SkillParameter FetchData(int id)
    {
        SkillData skillData = Resources.Load<SkillData>("SkillData");

        foreach (SkillParameter skill in skillData.SkillParameterList)
        {
            if (skill.ID == id)
            {
                return skill;
            }
        }

        return null;
    }
}
