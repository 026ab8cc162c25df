using System.Collections.Generic;
using UnityEngine;

public class ObjectArrayViewer1 : DefaultViewer {

    List<ObjectViewer> mViewers;
    int mHashCode;

    public override void Initialize(SerializeValue pValue, IValueViewer pParent)
    {
        base.Initialize(pValue, pParent);
        mHashCode = GetHashCode();
        mViewers = new List<ObjectViewer>(5);
        InitViewers();
    }

    /// <summary>
    /// Rebuilds every child from scratch, because Clear empties the list first. Each child's id is
    /// this viewer's id plus its index plus one, apart from this viewer's own fold id. Passing this
    /// as the parent keeps children out of ObjectViewerHelper.
    /// </summary>
    private void InitViewers()
    {
        mViewers.Clear();
        int length = target.arrayValue.objectValues.Length;
        if (length > mViewers.Count)
        {
            for (int i = mViewers.Count; i < length; i++)
            {
                ObjectViewer ov = new ObjectViewer();
                ov.id = id + i + 1;
                ov.Initialize("" + i, target.arrayValue.objectValues[i], this);
                mViewers.Add(ov);
            }
        }
    }
    int l;
    public override void OnGUI()
    {
        base.OnGUI();
        l = target.arrayValue.objectValues.Length;
        bool fold = Foldout(target.fieldName, mHashCode);
        if (fold)
        {
            // Offsetting by 1000000 keeps the count field's id apart from the children's id +
            // index values.
            int h = mHashCode + 1000000;
            int newValue = IntField(SPACING, "Elements", l, h);
            // The resize waits for Return, so a count can be typed without resizing on every
            // keystroke. Use() stops other controls from acting on the same key event.
            if (Event.current.keyCode == KeyCode.Return)
            {
                if (newValue != l)
                {
                    target.arrayValue.Resize(newValue);
                    InitViewers();
                    l = newValue;
                    Event.current.Use();
                }
            }
            DefaultViewer.RenderWithIndent(SPACING, delegate
            {
                // Iterating a snapshot lets the list be rebuilt without breaking the enumeration.
                foreach (ObjectViewer ov in mViewers.ToArray())
                {
                    if (ov.enabled)
                    {
                        ov.OnGUI();
                    }
                }
            });
        }
    }
}
