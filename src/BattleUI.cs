/*
 * Connects the battle logic to the battle screen: it shows and hides the enemy panel, the fight
 * button and the dungeon buttons, and it starts the turn, item and death animations. Each Begin
 * method raises the GameManager's modal animation count before its animation starts. The matching
 * End method lowers it and then tells the BattleManager to refresh. The fight button is disabled
 * every frame while the GameManager reports an animation running. Start finds the managers on the
 * object named "Managers", so that object must exist in the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleUI : MonoBehaviour
{
  [SerializeField]
  private PlayerUI playerUI;
  [SerializeField]
  private EnemyUI enemyUI;
  [SerializeField]
  private GameObject fightButton;
  [SerializeField]
  private DungeonButtonUI dungeonButtonUI;
  [SerializeField]
  private GameManager gameManager;
  [SerializeField]
  private GameObject damageForeseeBase;
  [SerializeField]
  private UnityEngine.UI.Text damageForeseeValue;
  [SerializeField]
  private ModalAnime[] modalAnimes;
  [SerializeField]
  private GameObject enemyImage;
  [SerializeField]
  private Image damageForeseeImage;

  private BattleManager battleManager;
  private SpriteManager spriteManager;
  private DirectionEffectManager directionEffectManager;

  // Use this for initialization
  void Start ()
  {
    GameObject managers = GameObject.Find("Managers");
    battleManager = managers.GetComponent<BattleManager>();
    directionEffectManager = managers.GetComponent<DirectionEffectManager>();
    spriteManager = managers.GetComponent<SpriteManager>();
  }

  /// <summary>
  /// Entering a battle swaps the dungeon buttons for the enemy panel and fight button. It also sets
  /// every listed modal animator to the battle animation speed multiplier.
  /// </summary>
  public void OnEnterBattle (Enemy enemy)
  {
    enemyUI.gameObject.SetActive(true);
    enemyUI.SetCharacter(enemy);
    fightButton.SetActive(true);
    foreach (ModalAnime modalAnime in modalAnimes) {
      modalAnime.GetComponent<Animator>().speed = BattleUIAnime.GetAnimeSpeedMultipler();
    }

    dungeonButtonUI.gameObject.SetActive(false);
  }

  public void OnLeaveBattle ()
  {
    enemyUI.gameObject.SetActive(false);
    fightButton.SetActive(false);

    dungeonButtonUI.gameObject.SetActive(true);
  }
  
  // Update is called once per frame
  void Update ()
  {
    // Checked every frame, so the button turns back on as soon as the last modal animation ends.
    fightButton.GetComponent<UnityEngine.UI.Button>().interactable = !gameManager.IsAnimating;

  }

  public void OnPushFight ()
  {
    battleManager.UpdateTurn(0);
  }


  public void CallRegistEffect (System.Type targetType)
  {
    if (targetType == typeof(Enemy)) {
      // The effect is placed 30 units below the enemy image or 30 units above the player panel.
      // Any other type throws.
      directionEffectManager.CreateRegistEffect(enemyImage.transform.position + new Vector3(0, -30));
    } else if (targetType == typeof(Player)) {
      directionEffectManager.CreateRegistEffect(playerUI.transform.position + new Vector3(0, 30));
    } else {
      throw new System.NotImplementedException();
    }
  }

  public void OnBeginUpdateTurn(DamageForeseeData damageForesee)
  {
    gameManager.AddModalAnime();
    GetComponent<BattleUIAnime>().StartBattleAnime(damageForesee);
  }

  /// <summary>
  /// Lowers the modal count before RefleshTurn, so the turn refresh runs with this animation no
  /// longer counted.
  /// </summary>
  public void OnEndAnime()
  {
    gameManager.RemoveModalAnime();
    battleManager.RefleshTurn();
  }

  public void SetForeseeData(Dictionary<int, DamageForeseeData> damagesPlayerToEnemy)
  {
    damageForeseeBase.SetActive(true);

    // Only the entry with key 0 is read, and a missing key throws. The icon switches to the lethal
    // sprite when that entry is lethal.
    damageForeseeValue.text = damagesPlayerToEnemy[0].damageAmount.ToString();

    damageForeseeImage.sprite = spriteManager.GetSprite
    (damagesPlayerToEnemy[0].lethal ? SpriteManager.Sprites.ICON_LETHAL : SpriteManager.Sprites.ICON_DAMAGE);
  }

  public void ClearForeseeData ()
  {
    damageForeseeBase.SetActive(false);
  }

  public void OnBeginItemAnime (Defs.BATTLE_MOTION battleMotion, bool isRegisted)
  {
    gameManager.AddModalAnime();
    GetComponent<BattleUIAnime>().StartItemAnime(battleMotion, isRegisted);
  }

  public void OnEndItemAnime ()
  {
    gameManager.RemoveModalAnime();
    battleManager.RefleshData();
  }

  public void OnBeginPlayerDeadAnime ()
  {
    gameManager.AddModalAnime();
    GetComponent<BattleUIAnime>().StartPlayerDeadAnime();
  }
}
