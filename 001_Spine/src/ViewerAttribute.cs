using System;

/// <summary>
/// Names the viewer class the Inspector builds for this field instead of the default viewer for
/// the field's kind.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class ViewerAttribute : Attribute {

    Type mViewer;

    public ViewerAttribute(Type pViewer)
    {
        mViewer = pViewer;
    }

    public Type viewer
    {
        get
        {
            return mViewer;
        }
    }
}
