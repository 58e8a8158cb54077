/*
 * Serializable UnityEvent subclasses carrying a string, float or int, so handlers for them can be
 * wired up in the Inspector.
 */
using UnityEngine.Events;

namespace Events {
    [System.Serializable]
    public class StringEvent : UnityEvent <string> {}

    [System.Serializable]
    public class FloatEvent : UnityEvent <float> {}

    [System.Serializable]
    public class IntEvent : UnityEvent <int> {}
}
