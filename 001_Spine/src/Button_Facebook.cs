/// <summary>
/// Toggles a Facebook session: logs out when a session is valid, otherwise logs in and refreshes
/// the caption only after a successful login.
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

		// The collider stays off here; nothing in this class turns it back on, even after
		// UpdateCaption.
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

			// On a failed login the label keeps "PLEASE WAIT.." because only Success refreshes the
			// caption.
			SocialNetworkHelper.FacebookLogin(true, delegate(SocialNetworkHelper.eSocialStatus status)
			{
				if (status == SocialNetworkHelper.eSocialStatus.Success)
				{
					UpdateCaption();
				}
			});
		}
	}
}
