/*
 * Concrete, non-generic subclass of UnityEvent<int>, usable as a field type.
 */
using UnityEngine;
using UnityEngine.Events;

public class IntEvent : UnityEvent<int> {
}
