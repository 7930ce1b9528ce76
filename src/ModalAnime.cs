using UnityEngine;

public class ModalAnime : MonoBehaviour
{
  /// <summary>
  /// Cached statically and shared by all instances; looked up by the "Managers" object name on
  /// first use.
  /// </summary>
  private static GameManager gameManager;

  // Use this for initialization
  void Start()
  {

  }

  private GameManager GetGameManager()
  {
    if (gameManager == null) {
      gameManager = GameObject.Find("Managers").GetComponent<GameManager>();
    }
    return gameManager;
  }

  // Update is called once per frame
  void Update()
  {

  }

  /// <summary>
  /// Each enable counts as one modal animation; OnEndAnime, called from the animation, releases it.
  /// </summary>
  void OnEnable ()
  {
    GetGameManager().AddModalAnime();
  }

  void OnEndAnime ()
  {
    GetGameManager().RemoveModalAnime();
  }
}
