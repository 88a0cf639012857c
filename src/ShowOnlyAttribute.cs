/*
 * Marker attribute with no data, for a property drawer to recognise on a field.
 */
using UnityEngine;

public class ShowOnlyAttribute : PropertyAttribute {
}
