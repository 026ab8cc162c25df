using UnityEngine;

/// <summary>
/// Settings page; shown in battle it is the pause menu: the game stands still while it is current.
/// </summary>
public class SettingsMenu : GUIPage
{
	public tkButton mResume;

	private bool mInGame;

	private static SettingsMenu mInstance;

	protected override void Awake()
	{
		base.Awake();
		// Leaving the page resumes; a quit button inside leaves it too, through the Fader.
		mResume.onClick = delegate(tkButton obj) {
			Page.SetCurrentPage(null);
		};
	}

	public override void OnActivate()
	{
		base.OnActivate();
		if (mInGame)
		{
			Time.timeScale = 0;
			if (TowerDefenseGameplay.onPause != null)
			{
				TowerDefenseGameplay.onPause();
			}
		}
	}

	public override void OnDeactivate()
	{
		base.OnDeactivate();
		if (mInGame)
		{
			Time.timeScale = 1;
			if (TowerDefenseGameplay.onResume != null)
			{
				TowerDefenseGameplay.onResume();
			}
		}
	}

	public static void Show(bool pInGame)
	{
		if (mInstance == null)
		{
			mInstance = (Instantiate(Resources.Load("Utilities/Prefabs/SettingsMenu", typeof(GameObject))) as GameObject).GetComponent<SettingsMenu>();
		}
		mInstance.mInGame = pInGame;
		Page.SetCurrentPage(mInstance);
	}
}
