/*
 * Single equip page, created from the HD or standard prefab on the first Show and reused after
 * that. Activation opens a DailyTip whose close continues to the Map, or to LevelEnderLose when
 * there is no Map, but only if the holder has a character; otherwise a dialog reopens this page.
 * On the first run a three-step tutorial locks the lotto and fusion colliders, the tip's close and
 * scrolling until the last step.
 */
using UnityEngine;

public class EquipPage : Page 
{
	private ScrollView mScrollView;
	public ItemHolder mMaterialHolder;
	public tkButton mFusionButton;
	public Collider mLotto;
	public Collider mFusion;
	
	//tutorial
	private HolderTutorial tutorial;
	private TutorialDialog tutorialStep;
	private DailyTip mTip;
	
	private static EquipPage mCurrent;
	
	public EquipPage () { }
	
	public override void OnActivate ()
	{
		base.OnActivate ();
		
		mTip = DailyTip.Show(delegate()
		{
			if(mMaterialHolder.GetRawMaterials().Length>0)
			{
				if(Map.instance!=null)
				{
					Page.SetCurrentPage(Map.instance);
				}
				else
				{
					Page.SetCurrentPage(LevelEnderLose.mInstance);
				}
			}
			else
			{
				DialogBox.Show("Equip Characters", "Need to set at least one character to slot to continue!", delegate(DialogBox.eState obj) {
					Show();
				});
			}
		});
		
		WillShowTutorial();
	}
	
	public override void OnDeactivate ()
	{
		base.OnDeactivate ();
		// Removes any tutorial dialog still shown when the page is left.
		if(tutorial!=null)
		{
			Destroy(tutorial.gameObject);
		}
		if(tutorialStep!=null)
		{
			Destroy(tutorialStep.gameObject);
		}
	}
	
	public static new void Show()
	{
		DialogBox.mLastActivePage = null;
		if(mCurrent==null)
		{
			mCurrent = (Instantiate(Resources.Load("Utilities/Prefabs/Equip"+(GameUtility.isHD()?"HD":string.Empty),typeof(GameObject))) as GameObject).GetComponent<EquipPage>();
		}
		else
		{
			Page.SetCurrentPage(mCurrent);
		}
	}
	
	private void WillShowTutorial()
	{
		// PlayerPrefs "equip_tut" defaults to 0, so the tutorial runs until its last step stores
		// 1.
		if(PlayerPrefs.GetInt("equip_tut",0)==0)
		{
			mLotto.enabled = false;
			mFusion.enabled = false;
			mTip.mCloseButton.collider.enabled = false;
			mScrollView = transform.GetComponentInChildren<ScrollView>();
			mScrollView.enableScroll = false;
			
			// An intro dialog comes first, then a holder tutorial that succeeds when a character
			// lands in the holder, then a closing dialog that unlocks the controls; tutorialStep
			// holds the latest step.
			tutorialStep = TutorialDialog.Show(null,"Equip different kinds of Veges!","Vege Barracks",delegate(eStatus pStatus) {
				tutorialStep = HolderTutorial.Show(Vector3.zero,
					mMaterialHolder,
					new Vector3(-0.2f,-0.61f,0),
					new Vector3(-0.4f,0.54f,0),
					"Now we can arrange Veges to the slot, select and drag them to the top!","Vege Barracks",
					delegate(eStatus status) {
					if(status == eStatus.Success)
					{
						tutorialStep = TutorialDialog.Show(null,
							"Great, you can now use your new vege to next battle field!","Done",
							delegate (eStatus status2) {
							mFusion.enabled = true;
							mLotto.enabled = true;
							mTip.mCloseButton.collider.enabled = true;
							mScrollView.enableScroll = true;
							PlayerPrefs.SetInt("equip_tut",1);
						},"TutorialDialogOk",true,0f,Constant.tutorialDelay);
					}
				},Constant.tutorialDelay);
			},"TutorialDialogOk",true,0f,Constant.tutorialDelay);             
		}
	}
}
