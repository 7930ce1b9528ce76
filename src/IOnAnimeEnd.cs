/*
 * A single callback for the end of an animation; TouchScreenGuide uses it to hide itself.
 */
using UnityEngine;

public interface IOnAnimeEnd
{
	void OnAnimeEnd();
}
