/*
 * Shows an int array under a foldout, with a count field that resizes the array and one numeric
 * field per element. A changed element is stored and pushed to the live object through
 * UpdateValue. readonlyValue applies to the count field and every element.
 */
using System;

public class IntArrayViewer1 : DefaultViewer {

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
        l = target.arrayValue.intValues.Length;
        bool fold = Foldout(target.fieldName, mHashCode);
        if (fold)
        {
            // The count field uses mHashCode + 1 and elements take the following ids, so with 5000
            // the count field is 5001 and element 0 is 5002.
            int h = mHashCode + 1;
            int newValue = IntField(20, "Elements", l, h, readonlyValue);
            if (newValue != l)
            {
                // Shrinking or growing keeps the leading values; growing pads with zeros.
                // Only element edits call UpdateValue.
                Array.Resize<int>(ref target.arrayValue.intValues, newValue);
                l = newValue;
            }
            for (int i = 0; i < l; i++)
            {
                h++;
                int cmpValue = IntField(20, "" + i, target.arrayValue.intValues[i], h, readonlyValue);
                if (cmpValue != target.arrayValue.intValues[i])
                {
                    target.arrayValue.intValues[i] = cmpValue;
                    target.UpdateValue(eSerializeUpdateType.SerializeToReference);
                }
            }
        }
    }
}
