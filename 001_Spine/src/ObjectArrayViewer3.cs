/*
 * Shows an array of objects as a table. Each element becomes a RenderObject row holding only its
 * int, string, float and boolean fields, and the first row also draws a header of field names.
 * Rows are built in Init and rebuilt only when the size field changes and Return is pressed. Edits
 * are written directly into each row's SerializeValues; nothing here calls UpdateValue.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectArrayViewer3 : DefaultViewer {

    List<RenderObject> mObjects;


    public override void Initialize(SerializeValue pValue, IValueViewer pParent)
    {
        base.Initialize(pValue, pParent);
        Init();
    }

    private void Init()
    {
        mObjects = new List<RenderObject>();
        SerializeObject[] objects = target.arrayValue.objectValues;
        for (int i = 0; i < objects.Length; i++)
        {
            // Row i gets id base i * 100 + 1, and only row 0 gets the header.
            mObjects.Add(new RenderObject(i * 100 + 1, objects[i], this, mSkin, i <= 0));
        }
    }

    /// <summary>
    /// One table row. Its list records which values to show, chosen when the row is built.
    /// </summary>
    public struct RenderObject
    {
        DefaultViewer mViewer;
        SerializeObject mObject;
        List<SerializeValue> mValues;
        bool mRenderCaption;
        GUISkin mSkin;
        int mIdBase;

        public RenderObject(int pIdBase, SerializeObject pObject, DefaultViewer pViewer, GUISkin pSkin, bool pRenderCaption = false)
        {
            mValues = new List<SerializeValue>();
            mObject = pObject;
            mRenderCaption = pRenderCaption;
            mSkin = pSkin;
            mViewer = pViewer;
            mIdBase = pIdBase;
            foreach (SerializeValue sv in pObject.serializeValues)
            {
                // Fields of other types are left out and get no column.
                switch (sv.type)
                {
                    case eSerializeDatatype.INT:
                    case eSerializeDatatype.STRING:
                    case eSerializeDatatype.FLOAT:
                    case eSerializeDatatype.BOOLEAN:
                        mValues.Add(sv);
                        break;
                }
            }
        }
      /// <summary>
      /// Every cell and header label uses this same width, 15% of the screen width when the struct
      /// is first used, so the headers line up with the cells below.
      /// </summary>
      static float  mWidth = Screen.width * 0.15f;
        public void Render()
        {
          
            if (mRenderCaption)
            {
                GUILayout.BeginHorizontal();
                GUILayout.Space(20);
                foreach (SerializeValue sv in mValues)
                {
                    GUILayout.Label("|", mSkin.label);
                    GUILayout.Label(sv.fieldName, mSkin.label, GUILayout.Width(mWidth));
                }
                GUILayout.EndHorizontal();
            }

            // Each cell's control id is mIdBase + viewer id + column. With viewer id 5000, row 2
            // column 1 is 201 + 5000 + 1 = 5202. Ids from different rows stay apart as long as a
            // row has no more than 100 shown fields.
            int column = 0;
            GUILayout.BeginHorizontal();
            {
                foreach (SerializeValue sv in mValues)
                {
                    switch (sv.type)
                    {
                        case eSerializeDatatype.BOOLEAN:
                            // Booleans are drawn directly as toggles and need no control id, but
                            // column still counts them, so each id follows the field's position.
                            sv.boolValue = GUILayout.Toggle(sv.boolValue, "|", mSkin.toggle, GUILayout.Width(mWidth));
                            break;
                        case eSerializeDatatype.FLOAT:
                            sv.floatValue = mViewer.FloatField(20, "|", sv.floatValue, mIdBase + mViewer.id + column,false, mWidth);
                            break;
                        case eSerializeDatatype.INT:
                            sv.intValue = mViewer.IntField(20, "|", sv.intValue, mIdBase + mViewer.id + column, false, mWidth);
                            break;
                        case eSerializeDatatype.STRING:
                            sv.stringValue = mViewer.StringField(20, "|", sv.stringValue, mIdBase + mViewer.id + column, false, false, mWidth);
                            break;
                    }
                    column++;
                }
            }
            GUILayout.EndHorizontal();

        }
    }
    public override void OnGUI()
    {
        base.OnGUI();
        bool fold = Foldout(target.fieldName, GetHashCode());
        if (fold)
        {
            RenderWithIndent(SPACING, delegate
            {
                int l = target.arrayValue.objectValues.Length;
                // The size field uses the viewer's own id, which is one below the id of row 0's
                // first cell.
                int newValue = IntField(20, "Size", l, GetHashCode());
                // A new size takes effect only on a pass whose key is Return; Init then rebuilds
                // every row, so the row ids and the header stay consistent.
                if (l != newValue && Event.current.keyCode == KeyCode.Return)
                {
                    target.arrayValue.Resize(newValue);
                    Init();
                }

                // RenderObject is a struct, so each iteration works on a copy; this is enough
                // because Render only writes through the referenced SerializeValues.
                foreach (RenderObject ro in mObjects)
                {
                    ro.Render();
                }
            });
        }
    }
}
