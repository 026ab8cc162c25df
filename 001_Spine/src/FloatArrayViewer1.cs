/*
 * Shows a float array under a foldout, with a count field that resizes the array and one numeric
 * field per element. A changed element is stored and pushed to the live object through
 * UpdateValue. readonlyValue applies to the count field and to every element.
 */
using System;
using UnityEngine;

public class FloatArrayViewer1 : DefaultViewer {

    int mHashCode;

    public override void Initialize(SerializeValue pValue, IValueViewer pParent)
    {
        base.Initialize(pValue, pParent);
        mHashCode = GetHashCode();
    }

    int l;
    public override void OnGUI()
    {
        base.OnGUI();
        l = target.arrayValue.floatValues.Length;
        bool fold = Foldout(target.fieldName, mHashCode);
        if (fold)
        {
            // The count field uses mHashCode + 1 and the elements use the ids after it, so with
            // 5000 the count field is 5001 and element 0 is 5002.
            int h = mHashCode + 1;
            int newValue = IntField(20, "Elements", l, h, readonlyValue);
            if (newValue != l)
            {
                // Shrinking or growing keeps the leading values; growing pads with zeros.
                // No UpdateValue call is made here; only element edits push to the live object.
                Array.Resize<float>(ref target.arrayValue.floatValues, newValue);
                l = newValue;
            }
            for (int i = 0; i < l; i++)
            {
                h++;
                float cmpValue = FloatField(20, "" + i, target.arrayValue.floatValues[i], h, readonlyValue);
                if (cmpValue != target.arrayValue.floatValues[i])
                {
                    target.arrayValue.floatValues[i] = cmpValue;
                    target.UpdateValue(eSerializeUpdateType.SerializeToReference);
                }
            }
        }
    }
}
