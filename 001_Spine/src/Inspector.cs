using System;
using System.Collections.Generic;

/// <summary>
/// Builds the runtime inspector: one viewer per serialized value. A [Viewer] attribute on the
/// field picks the viewer class, otherwise the default for the value's kind is used.
/// </summary>
public static class Inspector {

    /// <summary>
    /// Wraps pObject and returns a root ObjectViewer for it. Having no parent, the root registers
    /// with ObjectViewerHelper and gets the Revert and Apply buttons.
    /// </summary>
    public static IValueViewer RenderObject(object pObject)
    {
        ObjectViewer viewer = new ObjectViewer();
        viewer.Initialize(new SerializeValue(pObject), null);
        return viewer;
    }

    /// <summary>
    /// Returns an initialized viewer for every value that has one. Kinds without a viewer
    /// (delegates, unknown types, bool arrays) are left out, so the result holds no nulls.
    /// </summary>
    public static IValueViewer[] GetAllViewers(SerializeObject pObject, IValueViewer pParent)
    {
        List<IValueViewer> viewers = new List<IValueViewer>();
        foreach (SerializeValue sv in pObject.serializeValues)
        {
            Type viewerType = GetViewerType(sv);
            if (viewerType != null)
            {
                IValueViewer iv = (IValueViewer)Activator.CreateInstance(viewerType);
                iv.Initialize(sv, pParent);
                viewers.Add(iv);
            }
        }
        return viewers.ToArray();
    }

    private static Type GetViewerType(SerializeValue pValue)
    {
        ViewerAttribute attribute = (ViewerAttribute)Attribute.GetCustomAttribute(pValue.fieldInfo, typeof(ViewerAttribute));
        if (attribute != null)
        {
            return attribute.viewer;
        }
        switch (pValue.type)
        {
            case eSerializeDatatype.INT:
                // There is no scalar enum kind, so enum fields are told apart here.
                return pValue.systemType.IsEnum ? typeof(EnumViewer) : typeof(IntViewer);
            case eSerializeDatatype.FLOAT:
                return typeof(FloatViewer);
            case eSerializeDatatype.STRING:
                return typeof(StringViewer);
            case eSerializeDatatype.BOOLEAN:
                return typeof(BoolViewer);
            case eSerializeDatatype.OBJECT:
                return typeof(ObjectViewer);
            case eSerializeDatatype.INT_ARRAY:
                return typeof(IntArrayViewer1);
            case eSerializeDatatype.FLOAT_ARRAY:
                return typeof(FloatArrayViewer1);
            case eSerializeDatatype.STRING_ARRAY:
                return typeof(StringArrayViewer1);
            case eSerializeDatatype.ENUM_ARRAY:
                return typeof(EnumArrayViewer1);
            case eSerializeDatatype.OBJECT_ARRAY:
                return typeof(ObjectArrayViewer1);
        }
        return null;
    }
}
