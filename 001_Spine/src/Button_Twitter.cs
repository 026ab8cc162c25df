/// <summary>
/// Same toggle as the Facebook button, for a Twitter session.
/// </summary>
public class Button_Twitter : tkButton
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
		if (SocialNetworkHelper.IsTwitterSessionValid())
		{
			mLabel.text = "LOGOUT TWITTER";
		}
		else
		{
			mLabel.text = "LOGIN TWITTER";
		}
		// Re-enables the button that StartProcess disabled.
		collider.enabled = true;
		mLabel.Commit();
	}

	public override void OnRelase()
	{
		base.OnRelase();
		if (SocialNetworkHelper.IsTwitterSessionValid())
		{
			SocialNetworkHelper.TwitterLogout();
		}
		else
		{
			StartProcess();

			SocialNetworkHelper.TwitterLogin(true, delegate(SocialNetworkHelper.eSocialStatus status)
			{
				UpdateCaption();
			});
		}
	}
}
