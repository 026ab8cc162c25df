/*
 * Shows an enum array under a foldout. It draws an element count field that resizes the array,
 * then one label stepper per element that picks an enum name, and writes each change back to the
 * live object through UpdateValue. The stored int of each element is used directly as the index
 * into the name list.
 */
using UnityEngine;

public class EnumArrayViewer1 : DefaultViewer {

    int mHashCode;
    string[] mNames;
    int l;
    public override void Initialize(SerializeValue pValue, IValueViewer pParent)
    {
        base.Initialize(pValue, pParent);
        mHashCode = GetHashCode();
        // The array's element type is the enum whose names label the steppers.
        mNames = System.Enum.GetNames(pValue.systemType.GetElementType());
    }
    public override void OnGUI()
    {
        base.OnGUI();
        l = target.arrayValue.intValues.Length;
        bool fold = Foldout(target.fieldName, mHashCode);
        if (fold)
        {
            int h = mHashCode + 1;
            int newValue = IntField(20, "Elements", l, h);
            if (newValue != l)
            {
                target.arrayValue.Resize(newValue);
                l = newValue;
            }
            for (int i = 0; i < l; i++)
            {
                int cmpValue = DefaultViewer.StringList("" + i, mNames, target.arrayValue.intValues[i], 20);
                if (cmpValue != target.arrayValue.intValues[i])
                {
                    target.arrayValue.intValues[i] = cmpValue;
                    target.UpdateValue(eSerializeUpdateType.SerializeToReference);
                }
            }
        }
    }
}
