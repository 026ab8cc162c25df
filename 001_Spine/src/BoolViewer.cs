using UnityEngine;

public class BoolViewer : DefaultViewer {

    public override void OnGUI()
    {
        base.OnGUI();
        // A toggle needs no edit buffer, so no id is used. When read-only the toggle is drawn but
        // its result is ignored.
        bool value = GUILayout.Toggle(target.boolValue, target.fieldName, mSkin.toggle);
        if (!readonlyValue)
        {
            target.boolValue = value;
        }
    }
}
