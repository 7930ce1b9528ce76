using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A listener set in the inspector on a prefab: calls a method without arguments on a component of
/// the same prefab, so that each instance calls its own copy.
/// </summary>
public class PersistentCall : MonoBehaviour
{
    public Component target;
    public string method;

    public void Invoke(BaseEventData data)
    {
        target.GetType().GetMethod(method).Invoke(target, null);
    }

    /// <summary>Adds an EventTrigger entry that calls target.method().</summary>
    public static void Add(Component target, EventTriggerType type, string method)
    {
        var call = target.gameObject.AddComponent<PersistentCall>();
        call.target = target;
        call.method = method;
        Build.Trigger(target.gameObject, type, call.Invoke);
    }
}
