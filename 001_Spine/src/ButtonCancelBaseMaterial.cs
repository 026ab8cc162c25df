/// <summary>
/// Returns the base slot's card to the inventory list and empties the slot, which reactivates the
/// hidden card so its move can run, then rechecks fusion.
/// </summary>
public class ButtonCancelBaseMaterial : tkButton 
{
	public CharacterListView mCharacterInventory;
	private FusionCharacterView mBaseMaterial;
	
	private void Awake()
	{
		mBaseMaterial = GetComponent<FusionCharacterView>();
		base.Awake();
	}
	
	public override void OnRelase ()
	{
		base.OnRelase ();
		if(mBaseMaterial.item!=null)
		{
			mCharacterInventory.MoveItem(mBaseMaterial.item);
			mBaseMaterial.item = null;
			mCharacterInventory.IsFusionAvailable();
		}
	}
}
