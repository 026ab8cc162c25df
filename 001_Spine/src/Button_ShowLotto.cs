/// <summary>
/// Button whose release opens the lotto page through LottoPage.Show.
/// </summary>
public class Button_ShowLotto : tkButton 
{
	public override void OnRelase ()
	{
		base.OnRelase ();
		LottoPage.Show();
	}
}
