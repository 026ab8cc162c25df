/*
 * Shows an enum value as a stepper over its names, and stores the chosen position in the value's
 * intValue.
 */
using System;

public class EnumViewer : DefaultViewer {

    public string[] mEnumsSTR;

    public override void Initialize(SerializeValue pValue, IValueViewer pParent)
    {
        base.Initialize(pValue, pParent);
        mEnumsSTR= Enum.GetNames(pValue.systemType);
    }
    public override void OnGUI()
    {
        base.OnGUI();
        target.intValue = DefaultViewer.StringList(target.fieldName, mEnumsSTR, target.intValue);
    }
}
