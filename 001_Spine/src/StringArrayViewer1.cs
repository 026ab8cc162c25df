using UnityEngine;

public class StringArrayViewer1 : DefaultViewer {

    int mHashCode;

    public override void Initialize(SerializeValue pValue, IValueViewer pParent = null)
    {
        base.Initialize(pValue, pParent);
        mHashCode = GetHashCode();
    }

    int l;
    public override void OnGUI()
    {
        base.OnGUI();
        l = target.arrayValue.stringValues.Length;
        bool fold = Foldout(target.fieldName, mHashCode);
        if (fold)
        {
            // Field ids are mHashCode + 1 for the count, then + 2, + 3… per element.
            int newValue = IntField(20, "Elements", l, mHashCode + 1, readonlyValue);
            // The resize waits for Return, as in ObjectArrayViewer1, and keeps the leading values.
            // Only element edits call UpdateValue.
            if (newValue != l && Event.current.keyCode == KeyCode.Return)
            {
                target.arrayValue.Resize(newValue);
                l = newValue;
            }
            for (int i = 0; i < l; i++)
            {
                string cmpValue = OnRenderItem(i, target.arrayValue.stringValues[i]);
                if (cmpValue != target.arrayValue.stringValues[i])
                {
                    target.arrayValue.stringValues[i] = cmpValue;
                    target.UpdateValue(eSerializeUpdateType.SerializeToReference);
                }
            }
        }
    }

    /// <summary>
    /// Draws one element and returns its edited value. Subclasses replace the text field with
    /// their own editor.
    /// </summary>
    protected virtual string OnRenderItem(int pIndex, string pValue)
    {
        return StringField(20, "" + pIndex, pValue, mHashCode + 2 + pIndex, false, readonlyValue);
    }
}
