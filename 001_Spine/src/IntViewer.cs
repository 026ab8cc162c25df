/// <summary>
/// Edits a single int value through IntField, following readonlyValue.
/// </summary>
public class IntViewer : DefaultViewer {

    public override void OnGUI()
    {
        base.OnGUI();
        target.intValue = IntField(1, target.fieldName, target.intValue, GetHashCode(), readonlyValue);
    }
}
