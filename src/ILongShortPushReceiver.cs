/*
 * Receives two callbacks, one for a short press and one for a long press.
 */
using UnityEngine;

public interface ILongShortPushReceiver
{
	void OnShortPush();

	void OnLongPush();
}
