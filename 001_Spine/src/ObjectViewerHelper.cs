/*
 * Scene component that draws every registered, enabled viewer on each GUI pass. The first AddGUI
 * creates it on a new GameObject. When it is destroyed, the list and the instance are cleared, so
 * the next AddGUI starts over with a fresh component.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectViewerHelper : MonoBehaviour {

    internal static List<DefaultViewer> mOnGUIS = new List<DefaultViewer>();
    private static ObjectViewerHelper mHelper;
    private static void CreateIfNotExist()
    {
        if (mHelper == null)
        {
            mHelper = new GameObject("_obj").AddComponent<ObjectViewerHelper>();
        }
    }
    private void OnDestroy()
    {
        mOnGUIS.Clear();
        mHelper = null;
    }

    public static void AddGUI(DefaultViewer pGUI)
    {
        CreateIfNotExist();
        mOnGUIS.Add(pGUI);
    }
    public static void RemoveGUI(DefaultViewer pGUI)
    {
        mOnGUIS.Remove(pGUI);
    }

    void OnGUI()
    {
        foreach (DefaultViewer dv in mOnGUIS)
        {
            if (dv.enabled)
            {
                dv.OnGUI();
            }
        }
    }
}
