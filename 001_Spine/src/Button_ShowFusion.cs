/// <summary>
/// Button whose release opens the fusion page through FusionPage.Show.
/// </summary>
public class Button_ShowFusion : tkButton 
{
	public override void OnRelase ()
	{
		base.OnRelase ();
		FusionPage.Show();
	}
}
