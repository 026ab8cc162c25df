/*
 * Edits a single float value through FloatField, following readonlyValue.
 */
using UnityEngine;

public class FloatViewer : DefaultViewer {

    public override void OnGUI()
    {
        base.OnGUI();
        target.floatValue = FloatField(1, target.fieldName, target.floatValue, GetHashCode(), readonlyValue);
    }
}
