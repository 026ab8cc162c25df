/// <summary>
/// Starts fusion on the FusionPage at release, but only while enableFuse is on;
/// CharacterListView.IsFusionAvailable sets it.
/// </summary>
public class ButtonFuse : tkButton 
{
	public FusionPage mPage;
	private bool mEnableFuse;
	
	public bool enableFuse {
		get {
			return mEnableFuse;
		}
		set {
			if(mEnableFuse!=value)
			{
				mEnableFuse = value;
			}
		}
	}
	
	public override void OnRelase ()
	{
		base.OnRelase ();
		if(mEnableFuse)
		{
			mPage.BeginFuse();
		}
	}
}
