/*
 * Shakes the object's local position around its resting point for a given time, unless camera
 * movement is turned off in the game environment. A new shake stops the running one and restarts
 * from the same resting point.
 */
using System.Collections;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
  // The position before the shake, kept while one runs so a shake called during it ends there too.
  private Vector3? restPosition;

  public void Shake (float duration, float magnitude)
  {
    if (GameEnvironment.GetValue(GameEnvironment.EnvID.enableCameraMove) == 0) {
      return;
    }
    // Stops any running shake so only one coroutine moves the transform at a time.
    StopAllCoroutines();
    StartCoroutine(DoShake(duration, magnitude));
  }

  private IEnumerator DoShake (float duration, float magnitude)
  {
    Vector3 pos = restPosition ?? transform.localPosition;
    restPosition = pos;

    float elapsed = 0f;

    while (elapsed < duration) {
      // The offset grows with the square of progress: scale is 0.25 at half the duration and near
      // 1 at the end. Each frame the offset is random within plus or minus magnitude times scale.
      float scale = Mathf.Pow(elapsed / duration, 2);
      float x = pos.x + Random.Range(-1f, 1f) * magnitude * scale;
      float y = pos.y + Random.Range(-1f, 1f) * magnitude * scale;

      transform.localPosition = new Vector3(x, y, pos.z);

      elapsed += Time.deltaTime;

      yield return null;
    }

    // Restores the resting position and clears it, so the next shake reads the current position
    // again.
    transform.localPosition = pos;
    restPosition = null;
  }
}
