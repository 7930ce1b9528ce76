/*
 * Spawns floating text popups for battle events: it instantiates textEffectPrefab under
 * createParent and sets the label through TextEffect. Revive and immortal popups appear 30 units
 * above the player's transform or 30 below the enemy's; the other popups use a position given by
 * the caller.
 */
using UnityEngine;

public class DirectionEffectManager : MonoBehaviour
{
    [SerializeField]
    private Transform createParent;
    [SerializeField]
    private GameObject textEffectPrefab;
    [SerializeField]
    private Transform player;
    [SerializeField]
    private Transform enemy;


    void Start()
    {

    }
    void Update()
    {

    }
    
    /// <summary>
    /// Each call creates a new instance, and nothing in this class destroys it.
    /// </summary>
    private void CreateTextEffect(string str, Vector3 pos)
    {
        var obj = Instantiate(textEffectPrefab, pos, Quaternion.identity, createParent);
        obj.GetComponent<TextEffect>().SetText(str);
    }
    
    public void CreateDodgeEffect(Vector3 pos)
    {
        CreateTextEffect("回避！",pos);
    }
    public void CreateUnmovableEffect(Vector3 pos)
    {
        CreateTextEffect("行動不能", pos);
    }
    public void CreateRegistEffect(Vector3 pos)
    {
        CreateTextEffect("抵抗！", pos);
    }
    public void CreateBlockEffect(Vector3 pos)
    {
        CreateTextEffect("ブロック！", pos);
    }
    public void CreateReviveEffect(bool isPlayer)
    {
        CreateTextEffect("復活！", isPlayer ? player.position + new Vector3(0, 30) : enemy.position + new Vector3(0, -30));
    }
    public void CreateImmortalEffect(bool isPlayer)
    {
        CreateTextEffect("不死！", isPlayer ? player.position + new Vector3(0, 30) : enemy.position + new Vector3(0, -30));
    }
}
