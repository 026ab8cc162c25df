/*
 * Runs the human player: it registers as mPlayerControl and keeps the wallet label showing
 * cash/capacity through wallet events. In building games it places a resource tower beside the
 * reference tower position. It forwards game over and continue to the scene's CharacterDeploySlot.
 */
using System.Text;
using UnityEngine;

public class ControlledPlayer : PlayerIngame
{
	public tk2dTextMesh mWalletCapacityLbl;
	public CountAnimator mScoreAnimator;
	private ResourceProvider mResource;
	private StringBuilder mStrBuilder;
	
	public ResourceProvider mainResource { get { return mResource; }}
	
	protected override void Awake ()
	{
		base.Awake ();
		PlayerIngame.mPlayerControl = this;
		if(Constant.isBuildingGame)
		{
			// Example: the resource building sits resourceBuildingDistance along +x from
			// Tower.referencePosition and 0.2 units lower.
			Vector3 l = Tower.referencePosition;
			l.x += Constant.resourceBuildingDistance;
			l.y -= 0.2f; 
			TowerData td  = GameDatabase.active.GetTowerData(Constant.resourceBuildingType);
			
			GameObject o = Tower.SetupTower(this, l, td);
			mResource = o.AddComponent<ResourceProvider>();
			
			Tower m = o.GetComponent<Tower>();
			m.Initialize(this, td);
		}
	}
	
	public override void Initialize(PlayerData pPlayerData, string pCharacterSet)
	{
		base.Initialize(pPlayerData, pCharacterSet);
		
		// This is set only if AIPlayer's Awake has already run; otherwise it is null.
		mOpponent = PlayerIngame.mPlayerAI;
		
		mWalletCapacityLbl.text = wallet.cash +"/"+wallet.capacity;
		mWalletCapacityLbl.Commit();
		
		wallet.onChangedCapacity += OnChangeCapacity_Cash;
		wallet.onChangedCash += OnChangeCapacity_Cash;
	}
	
	/// <summary>
	/// pValue is not read; the label is rebuilt from the wallet. The int cast drops any fraction,
	/// so a cash value of 12.7 shows as 12.
	/// </summary>
	private void OnChangeCapacity_Cash(int pValue) {
		mStrBuilder= new StringBuilder(20);
		mStrBuilder.Append((int)wallet.cash);
		mStrBuilder.Append("/");
		mStrBuilder.Append(wallet.capacity);
		mWalletCapacityLbl.text = mStrBuilder.ToString();
		mWalletCapacityLbl.Commit();
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		// Unsubscribes only when a wallet was created.
		if(mWallet != null) {
			wallet.onChangedCapacity -= OnChangeCapacity_Cash;
			wallet.onChangedCash -= OnChangeCapacity_Cash;
		}
		PlayerIngame.mPlayerControl = null;
	}
	
	public override void OnGameover ()
	{
		base.OnGameover ();
		((CharacterDeploySlot)FindObjectOfType(typeof(CharacterDeploySlot))).OnGameover();
	}
	
	public override void Continue ()
	{
		base.Continue ();
		((CharacterDeploySlot)FindObjectOfType(typeof(CharacterDeploySlot))).OnContinue();
	}

}
