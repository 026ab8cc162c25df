/// <summary>
/// Keeps the button active only if its feature key is unlocked.
/// </summary>
public class Button_Unlockable : Button_SetActivePage
{
	public string mUnlockedableKey;

	protected override void Awake()
	{
		base.Awake();
		gameObject.SetActive(GameUtility.IsFeatureUnlocked(mUnlockedableKey));
	}
}
