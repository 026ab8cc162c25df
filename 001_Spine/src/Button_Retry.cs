/*
 * Retry button that pays cash to continue a lost game, or offers the store when the player is
 * short of cash.
 */
using UnityEngine;

public class Button_Retry : tkButton {
	public Page mParentPage;
	
	public override void OnRelase ()
	{
		base.OnRelase ();
		
		// Continuing costs Constant.retry_CashAmount and is allowed only when the wallet holds it.
		if(PlayerData.defaultData.HasEnoughCash(Constant.retry_CashAmount)) {
			PlayerData.defaultData.cash -= Constant.retry_CashAmount;
			// The deduction is saved before gameplay resumes.
			PlayerData.defaultData.Save();
			TowerDefenseGameplay.Continue();
		}
		else {
			// Ok opens the store and returns to mParentPage once the store hides; Cancel returns
			// to mParentPage at once.
			DialogBox.Show("FAILED", "You dont have enough "+Constant.cashName+" to continue!\n Need fertilizer?", delegate(DialogBox.eState state) {
				DialogBox.mLastActivePage = null;
				if(state==DialogBox.eState.Ok) {
					
					Store.Show();
					Store.mState = delegate(Store.eStoreState state2) {
						if(state2 == Store.eStoreState.Hide) {
							Page.SetCurrentPage(mParentPage);
						}
					};
				}
				else {
					Page.SetCurrentPage(mParentPage);
				}
			},DialogBox.eButtonType.Cancel_Ok);
		}

	}
}
