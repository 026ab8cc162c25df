public class StringViewer : DefaultViewer {

    public override void OnGUI()
    {
        base.OnGUI();
        // The field id is this viewer's hash code. target.stringValue is assigned on every frame.
        target.stringValue = StringField(1, target.fieldName, target.stringValue, GetHashCode(), false, readonlyValue);
    }
}
