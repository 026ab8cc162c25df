/// <summary>
/// Attribute upgrade that repaints its background green or yellow after each upgrade.
/// </summary>
public class Button_ResearchUpgrade : AttributeUpgrade {
	public override void OnUpgrade ()
	{
		base.OnUpgrade();
		ChangeAmbience();
	}
}
