/// <summary>
/// Toggles a Facebook session: logs out when a session is valid, otherwise logs in and refreshes
/// the caption whatever the login's result.
/// </summary>
public class Button_Facebook : tkButton
{
	public tk2dTextMesh mLabel;
	public bool mUpdateCaption = true;

	private void OnEnable()
	{
		if (mUpdateCaption)
		{
			UpdateCaption();
		}
	}

	private void StartProcess()
	{
		mLabel.text = "PLEASE WAIT..";
		mLabel.Commit();

		collider.enabled = false;
	}

	private void UpdateCaption()
	{
		if (SocialNetworkHelper.IsFacebookSessionValid())
		{
			mLabel.text = "LOGOUT FACEBOOK";
		}
		else
		{
			mLabel.text = "LOGIN FACEBOOK";
		}
		// Re-enables the button that StartProcess disabled.
		collider.enabled = true;
		mLabel.Commit();
	}

	public override void OnRelase()
	{
		base.OnRelase();
		if (SocialNetworkHelper.IsFacebookSessionValid())
		{
			SocialNetworkHelper.FacebookLogout();
		}
		else
		{
			StartProcess();

			SocialNetworkHelper.FacebookLogin(true, delegate(SocialNetworkHelper.eSocialStatus status)
			{
				UpdateCaption();
			});
		}
	}
}
