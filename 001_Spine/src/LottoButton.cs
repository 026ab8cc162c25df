/*
 * Buys and runs a lotto draw. On release it checks funds, then the PlantSeed coroutine charges
 * coins or cash, spawns one seed per mSeedNum, wiggles the pot and reveals one drawn character per
 * shine. Each draw goes through ProcessLotto, which picks a character, lets mOnGenerateLotto
 * replace it, plays its animation and appends it to the inventory. mIsProcessing is static, so
 * only one draw runs at a time across lotto buttons. mInstance points Skip at the running button,
 * whose SkipProcess finishes the remaining draws at once.
 */
using System.Collections;
using UnityEngine;

public class LottoButton : tkButton {
	public delegate CharacterItemData OnGenerateLotto(CharacterItemData pGenerated);
	public enum eType {
		Premium = 0,
		Standard = 1
	}
	
	/// <summary>
	/// Number of characters drawn per purchase.
	/// </summary>
	public int mSeedNum = 1;
	/// <summary>
	/// A positive coin price is charged and displayed; otherwise the cash price is used.
	/// </summary>
	public int mCoinValue;
	public int mCashValue;
	public eType mType = eType.Standard;
	
	
	public tk2dTextMesh mPriceLbl;
	
	public Animation mPot;
	private LottoPage mPage;
	
	private static GameObject mPotGraphic;
	private static GameObject mSeed;
	public tk2dSpriteAnimator mCharacter;
	
	private Animation mAnim;
	/// <summary>
	/// Static, so while any draw runs, every lotto button's release is ignored.
	/// </summary>
	private static bool mIsProcessing;
	private string mSeedName;
	
	private static float mShineAnimLength;
	private static float mWigglePotAnimLength;
	
	private static LottoButton mInstance;
	
	private static Button_LottoSkip mSkip;
	
	private GameObject mTmpSeed;
	
	private int mProcessedLotto;
	
	/// <summary>
	/// Optional hook that receives each drawn character and returns the one actually added.
	/// </summary>
	public static OnGenerateLotto mOnGenerateLotto = null;
	
	public static bool isProcessing{
		get {
			return mIsProcessing;
		}
	}
	#region Static Methods
	
	public static void Skip(){
		if(mIsProcessing){
			mInstance.SkipProcess();
		}
	}
	#endregion

	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		// A draw cut short by leaving the page must not keep refusing the next page's draws.
		mIsProcessing = false;
		mInstance = null;
		mSkip = null;
		mPot = null;
	}
	
	private void Start(){
		mPage = FindObjectOfType(typeof(LottoPage)) as LottoPage;
		mSeedName = mType == eType.Premium? "PremiumSeed": "NormalSeed";
		// Zero means the lengths are not measured yet; the first button to start reads both clip
		// lengths, and later buttons reuse them.
		if(mShineAnimLength == 0f){
			mShineAnimLength = mPot["PotSeedShine"].length + 0.1f;
			mWigglePotAnimLength = mPot["Wiggle"].length + 0.05f;
		}
		
		// The skip button is found once and hidden until a draw starts.
		if(mSkip == null){
			mSkip = FindObjectOfType(typeof(Button_LottoSkip)) as Button_LottoSkip;
			mSkip.gameObject.SetActive(false);
		}
			
		if(mPotGraphic == null){
			mPotGraphic = mPot.transform.FindChild("Pot").gameObject;
			mSeed = mPot.transform.FindChild("Seed").gameObject;
		}
		if(mCoinValue>0){
			mPriceLbl.text = mCoinValue + string.Empty;
		}else {
			mPriceLbl.text = mCashValue + string.Empty;
		}
		mPriceLbl.Commit();
	}
	
	public override void OnRelase ()
	{
		base.OnRelase ();
		
		if(!mIsProcessing){
			// Both checks must pass, even though only one of the two prices is charged.
			if(PlayerData.defaultData.HasEnoughCash(mCashValue) && PlayerData.defaultData.HasEnoughCoins(mCoinValue)){
				StartCoroutine(PlantSeed());
			}else {
				// Page input is switched while the dialog shows and restored in its callback; the
				// title and message depend on whether a coin price is set.
				mPage.process = global::Page.eProcessType.Disable_Enable;
				if(mCoinValue >0){
					DialogBox.Show("Regular Lotto", "Not enough XP, try buying on market to proceed!", delegate(DialogBox.eState obj) {
						if(obj == DialogBox.eState.Ok){
							LottoPage.Show();
						}
						mPage.process = Page.eProcessType.De_Activate;
					}, DialogBox.eButtonType.Ok, null);
				}else {
					DialogBox.Show("Premium Lotto", "Not enough Fertilizer, try buying on market to proceed!", delegate(DialogBox.eState obj) {
						Debug.Log(obj);
						mPage.process = Page.eProcessType.De_Activate;
						if(obj == DialogBox.eState.Ok){
							LottoPage.Show();
						}
						mPage.process = Page.eProcessType.De_Activate;
					}, DialogBox.eButtonType.Ok, null);
				}
			}
		}
	}
	
	private IEnumerator PlantSeed(){
		// A coin price takes precedence; cash is charged only when there is no coin price.
		if(mCoinValue>0){
			CoinsView.instance.coins -= mCoinValue;
		}else if(mCashValue >0){
			CashView.instance.cash -= mCashValue;
		}
		PlayerData.defaultData.Save();
		DailyTip.mInstance.mCloseButton.collider.enabled = false;
		mProcessedLotto = 0;
		mSkip.gameObject.SetActive(true);
		mInstance = this;
		mIsProcessing = true;
		float planttime = 0f;
		// Seeds spawn 0.3 s apart, and each is destroyed 0.2 s after its clip ends. planttime
		// keeps the last seed's clip length.
		for(int i=0; i<mSeedNum; i++){
			mTmpSeed = Instantiate(Resources.Load("Utilities/Prefabs/Lotto/"+mSeedName, typeof(GameObject))) as GameObject;
			planttime = mTmpSeed.animation.clip.length;
			Destroy(mTmpSeed, planttime + 0.2f);
			yield return new WaitForSeconds(0.3f);
		}
		
		// With mSeedNum 3 and a 1 s clip, seeds spawn at 0, 0.3 and 0.6 s, the loop ends at 0.9 s,
		// this wait lasts until 1.9 s, and then three wiggles follow.
		yield return new WaitForSeconds(planttime);
		for(int i=0; i<3; i++){
			mPot.Play();
			yield return new WaitForSeconds(mWigglePotAnimLength);
		}
		mCharacter.renderer.enabled = true;
		
		//Show character every shine
		while(mProcessedLotto < mSeedNum){
			ProcessLotto ();
			mProcessedLotto ++;
			
			mPot.Play("PotSeedShine");
			StartCoroutine(HighlightCharacter(4f));
			
			yield return new WaitForSeconds(mShineAnimLength);
		}
		mCharacter.renderer.enabled = false;
		mIsProcessing = false;
		mCharacter.Stop();
		mSkip.gameObject.SetActive(false);
		PlayerData.defaultData.Save();
		DailyTip.mInstance.mCloseButton.collider.enabled = true;
	}
	
	private IEnumerator HighlightCharacter(float pTime){
		// Colour updates start 1 s after the call and repeat every frame for pTime seconds; the
		// do-while runs at least once.
		yield return new WaitForSeconds(1f);
		float elapsed = Time.time;
		UpdateTKColor color = mCharacter.GetComponent<UpdateTKColor>();
		
		do {
			color.UpdateColor();
			yield return new WaitForEndOfFrame();
		}while(Time.time - elapsed < pTime);
	}
	
	private void ProcessLotto(){
		// Premium sets 10, standard 4: LottoData draws from the premium table above 5.
		FusionLotto.lottoData.luckyness = mType==eType.Premium? 10f: 4f;
		CharacterItemData chara;
		if(!LottoPage.mIsTutorial){
			chara = FusionLotto.Lotto();
			AnalyticsHelper.Lotto(chara.characterType, mType == eType.Premium? true : false); 
		}else {
			chara = new CharacterItemData("Mushroom", 0, 0f);
		}
		
		// Applied after the draw, so the hook's return value is what is displayed and stored.
		if(mOnGenerateLotto != null){
			chara = mOnGenerateLotto(chara);
		}
		
		mCharacter.Stop();
		mCharacter.Library = GameUtility.LoadUpdate("tk/Animations/" + chara.characterType, typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
		mCharacter.Play("Moving");
		mCharacter.ClipFps = 10;
		
		CharacterItemData[] items = PlayerData.defaultData.characterInventory;
		
		// An empty inventory starts as a one-slot array; otherwise the array grows by one and the
		// new character goes last.
		if(items != null){
			System.Array.Resize(ref items, items.Length + 1);			
		}else {
			items = new CharacterItemData[1];
		}
		items[items.Length - 1] = chara;
		PlayerData.defaultData.characterInventory = items;
	}
	
	private void SkipProcess(){
		// Stops PlantSeed and any HighlightCharacter on this button, so the rest of the sequence
		// finishes here.
		StopAllCoroutines();
		if(mTmpSeed != null){
			Destroy(mTmpSeed);
		}
		
		// Draws not shown yet are still made, for example 7 more when 3 of 10 were done, so the
		// inventory receives mSeedNum characters in all.
		while(mProcessedLotto < mSeedNum){
			ProcessLotto();
			mProcessedLotto ++;
		}
		
		
		mPot.Stop();
		// The pot graphic goes back to a fixed rest pose and the seed is hidden, because the
		// stopped animations may have left them mid-motion.
		mPotGraphic.transform.localPosition = new Vector3(-0.914601f, -0.9613916f, 0.05272261f);
		mPotGraphic.transform.localEulerAngles = Vector3.zero;
		mSeed.transform.localScale = Vector3.zero;
		mCharacter.renderer.enabled = false;
		mIsProcessing = false;
		mCharacter.Stop();
		mSkip.gameObject.SetActive(false);
		PlayerData.defaultData.Save();
		DailyTip.mInstance.mCloseButton.collider.enabled = true;
	}
}
