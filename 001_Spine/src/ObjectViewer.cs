/*
 * Shows one serialized object as a foldout of child viewers. Init gets these from
 * Inspector.GetAllViewers on the first OnGUI and keeps them afterwards. A viewer with no parent
 * registers itself with ObjectViewerHelper, which then draws it on every GUI pass. Only such a
 * viewer shows Revert and Apply buttons, which copy values between the live object and the
 * serialized copy. Children created by array viewers pass their parent and are drawn by it
 * instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectViewer : DefaultViewer {

    IValueViewer mParent;
    bool mIsInit = false;
    SerializeObject mTarget;
    string mFieldName;
    int mHash;
    Vector2 mLocation;
    /// <summary>
    /// Only a non-zero location turns on drawing inside a fixed 200 by 500 area at that point;
    /// nothing here turns it off again.
    /// </summary>
    public Vector2 renderRegion { get { return mLocation; } set { mLocation = value; if (mLocation != Vector2.zero) { mRenderRegion = true; } } }
    bool mRenderRegion = false;

    List<IUnityGUI> guis = new List<IUnityGUI>();

    public void Initialize(string pFieldName, SerializeObject pObject, IValueViewer pParent)
    {
        mFieldName = pFieldName;
        mParent = pParent;
        mTarget = pObject;
        // The id is read here, so an id set before Initialize, as ObjectArrayViewer1 does, becomes
        // the foldout id.
        mHash = GetHashCode();
        if (mParent == null)
        {
            ObjectViewerHelper.AddGUI(this);
        }
    }
    /// <summary>
    /// Unregisters this viewer from ObjectViewerHelper and drops the references it holds.
    /// </summary>
    void Finalize()
    {
        ObjectViewerHelper.RemoveGUI(this);
        guis = null;
        mParent = null;
        mTarget = null;
    }

    public override void Initialize(SerializeValue pValue, IValueViewer pParent)
    {
        base.Initialize(pValue, pParent);
        // The object and field name come from the value; the base call sets target, which Revert
        // and Apply read.
        Initialize(  pValue.fieldName, pValue.objectValue, pParent);
    }

    private void Init()
    {
        if (mIsInit)
        {
            return;
        }
        IValueViewer[] viewers = Inspector.GetAllViewers(mTarget, this);
        foreach (IValueViewer iv in viewers)
        {
            // Only viewers that can draw themselves are kept.
            if (iv is IUnityGUI)
            {
                guis.Add(iv as IUnityGUI);
            }
        }
        mIsInit = true;
    }


    public override void OnGUI()
    {
        base.OnGUI();

        if (mRenderRegion)
        {
            GUILayout.BeginArea(new Rect(mLocation.x, mLocation.y, 200, 500));
        }

        Init();
        bool fold = Foldout(mFieldName, mHash);
        if (fold)
        {
            RenderWithIndent(SPACING, delegate
            {
                foreach (IUnityGUI ivg in guis)
                {
                    if ((ivg as IValueViewer).enabled)
                    {
                        ivg.OnGUI();
                    }
                }
                if (mParent == null)
                {
                    GUILayout.Space(SPACING);
                    GUILayout.BeginHorizontal();
                    {
                        // Revert copies the live object's values into the serialized copy
                        // (ReferenceToSerialize); Apply copies them the other way.
                        if (GUILayout.Button("Revert"))
                        {
                            if (mParent != null)
                            {
                                target.UpdateValue(eSerializeUpdateType.ReferenceToSerialize);
                            }
                            else
                            {
                                target.objectValue.UpdateValues(eSerializeUpdateType.ReferenceToSerialize);
                            }
                        }
                        if (GUILayout.Button("Apply"))
                        {
                            target.objectValue.UpdateValues(eSerializeUpdateType.SerializeToReference);
                        }
                    }
                    GUILayout.EndHorizontal();
                }
            });
        }
        
        if (mRenderRegion)
        {
            GUILayout.EndArea();
        }
    }
}
