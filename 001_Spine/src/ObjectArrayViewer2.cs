/*
 * Pages through an array of objects one element at a time. Navigator draws the bar, the switch
 * turns its result into a move, add or delete, and each of those ends in SetIndex. SetIndex
 * rebuilds mGUIS with the viewers Inspector.GetAllViewers returns for the selected element. Only
 * those viewers exist and are drawn; other elements get viewers only when selected. mCurrentIndex
 * and mGUIS must stay in step, since SetIndex rebuilds only when the index changes or the list is
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectArrayViewer2 : DefaultViewer {

    int mHashCode;
    
    /// <summary>
    /// -1 means nothing is selected; SetIndex also sets this when the array is empty.
    /// </summary>
    protected int mCurrentIndex = -1;
    protected List<IValueViewer> mGUIS = new List<IValueViewer>();

    public override void Initialize(SerializeValue pValue, IValueViewer pParent)
    {
        base.Initialize(pValue, pParent);
        mHashCode = GetHashCode();
        SetIndex(0);
    }
    public override void OnGUI()
    {
        base.OnGUI();
        bool fold = DefaultViewer.Foldout(target.fieldName, mHashCode);
        if (fold)
        {
            GUILayout.BeginVertical(mSkin.box);
            // Selection is retried on each pass while nothing is selected, so once an empty array
            // gains elements, its first element is shown.
            if (mCurrentIndex < 0)
            {
                SetIndex(0);
            }
            RenderWithIndent(SPACING, delegate
            {
                // Navigator's index is used only for SetIndex; the other cases work from
                // mCurrentIndex.
                NavigateResult navigation = Navigator(mCurrentIndex, target.arrayValue.objectValues.Length);
                GUILayout.Space(5);
                switch (navigation.navigation)
                {
                    case eNavigate.MoveFirst:
                        MoveFirst();
                        break;
                    case eNavigate.Previous:
                        MovePrevious();
                        break;
                    case eNavigate.SetIndex:
                        SetIndex(navigation.index);
                        break;
                    case eNavigate.Next:
                        MoveNext();
                        break;
                    case eNavigate.MoveLast:
                        MoveLast();
                        break;
                    case eNavigate.Add:
                        Add();
                        break;
                    case eNavigate.Delete:
                        Delete();
                        break;
                }
                if (mGUIS.Count > 0)
                {
                    foreach (IValueViewer iv in mGUIS)
                    {
                        // Only viewers that can draw themselves are called; the others stay in the
                        // list but are not drawn.
                        if (iv is IUnityGUI)
                        {
                            (iv as IUnityGUI).OnGUI();
                        }
                    }
                }
                else
                {
                    // Shown while no element's viewers exist, for example after the last element
                    // is deleted.
                    GUILayout.Label("Empty!");
                }
            });
            GUILayout.EndVertical();
        }
    }
    protected virtual void MoveFirst()
    {
        SetIndex(0);
    }
    /// <summary>
    /// Passes Length, one past the end, and relies on SetIndex's clamp to select the last element.
    /// </summary>
    protected virtual void MoveLast()
    {
        SetIndex(target.arrayValue.objectValues.Length);
    }
    protected virtual void MovePrevious()
    {
        SetIndex(mCurrentIndex - 1);
    }
    protected virtual void MoveNext()
    {
        SetIndex(mCurrentIndex + 1);
    }
    /// <summary>
    /// Clamps into 0..Length-1, which gives -1 for an empty array. On a change, or when no viewers
    /// are shown, it builds viewers for the selected element with ids id + 1, id + 2… so their
    /// cache entries and fold states stay separate.
    /// </summary>
    protected virtual void SetIndex(int pCurrentIndex)
    {
        if (pCurrentIndex < 0)
        {
            pCurrentIndex = 0;
        }
        else if (pCurrentIndex >= target.arrayValue.objectValues.Length)
        {
            pCurrentIndex = target.arrayValue.objectValues.Length - 1;
        }
        if (pCurrentIndex != mCurrentIndex || mGUIS.Count == 0)
        {
            mCurrentIndex = pCurrentIndex;
            if (target.arrayValue.objectValues.Length > 0)
            {
                mGUIS.Clear();
                IValueViewer[] viewers = Inspector.GetAllViewers(target.arrayValue.objectValues[mCurrentIndex], this);
                mGUIS.AddRange(viewers);
                int i = 1;
                foreach (IValueViewer iv in viewers)
                {
                    iv.id = id + i;
                    i++;
                }
            }
        }
    }
    /// <summary>
    /// Grows the array by one, then selects the new last element: with 3 elements it resizes to 4,
    /// and SetIndex(4) clamps to 3.
    /// </summary>
    protected virtual void Add()
    {
        target.arrayValue.Resize(target.arrayValue.objectValues.Length + 1);
        MoveLast();
    }
    /// <summary>
    /// Rebuilds the array without the selected element, so mCurrentIndex must be a valid index. It
    /// drops the deleted element's viewers, then asks SetIndex for the previous index, which is
    /// clamped to 0.
    /// </summary>
    protected virtual void Delete()
    {
        // Example: deleting index 0 of 3 leaves 2 elements and asks for index -1, which clamps to
        // 0. Because mGUIS was just cleared, SetIndex rebuilds even though the index is unchanged,
        // and shows what was the second element.
        if (target.arrayValue.objectValues.Length > 0)
        {
            List<SerializeObject> tmpValues = new List<SerializeObject>(20);
            tmpValues.AddRange(target.arrayValue.objectValues);
            tmpValues.RemoveAt(mCurrentIndex);
            target.arrayValue.objectValues = tmpValues.ToArray();
            mGUIS.Clear();
            SetIndex(mCurrentIndex - 1);
        }
    }

}
