/*
 * Shows a floor-change banner with a name and a floor number written as a Japanese numeral, then
 * destroys itself when its animation ends.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class LevelChangedEffect : MonoBehaviour
{
  [SerializeField]
  private UnityEngine.UI.Text name;
  [SerializeField]
  private UnityEngine.UI.Text floorNum;

  Animator animator;

  private string[] nums = new string[] { "一", "二", "三", "四", "五", "六", "七", "八", "九" };
  void Start ()
  {
    animator = GetComponent<Animator>();
  }

  public void SetText (string _name, int _floorNum)
  {
    name.text = _name;
    // _floorNum indexes nums directly, so only 0 to 8 are valid. Any other value throws.
    floorNum.text = string.Format("第{0}階層", nums[_floorNum]);
  }

  void Update ()
  {
    // The object destroys itself once the layer 0 state passes 99% of its normalized time.
    if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.99f) {
      Destroy (gameObject);
    }
  }
}
