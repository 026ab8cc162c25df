using UnityEngine;

public class Button_GotoLocation : tkButton
{
	private Map mMap;

	private bool mIsPress = false;

	void Start()
	{
		mMap = GameObject.FindObjectOfType(typeof(Map)) as Map;
	}

	/// <summary>
	/// The stage starts from OnDisable, so a press only sets mIsPress and the actual Goto runs when
	/// this button is disabled later.
	/// </summary>
	void OnDisable()
	{
		if (mIsPress)
		{
			if (MapLocation.active != null)
			{
				MapLocation.active.Goto();
			}
		}
	}

	/// <summary>
	/// With no active location (every stage cleared) there is no stage to start: the dialog closes
	/// to the map.
	/// </summary>
	public override void OnRelase()
	{
		base.OnRelase();
		if (MapLocation.active == null)
		{
			PlayDialog.Hide();
			return;
		}

		// check if there's enough energy
		if (EnergyManager.count - MapLocation.active.stageData.energyConsumption < 0)
		{
			// Ok skips the energy wait and reopens the play dialog for the same stage; any other
			// result opens the store.
			DialogBox.Show("Battle", "Not enough energy, energy will fully restore after few minutes.\nCan't wait?", delegate(DialogBox.eState obj) {
				if(obj == DialogBox.eState.Ok)
				{
					// skip energy
					PlayDialog.Show(MapLocation.active.stageNum);
				}else
				{
					// go to store
					Store.Show();
				}
			}, DialogBox.eButtonType.Cancel_Ok, null);
			PrimaryStat.Hide();
		}
		else
		{
			Page.SetCurrentPage(null);

			int stageNum = MapLocation.active.stageNum;
			// Stage index 3 shows the fusion prompt until the "fusion_tuto" preference equals 1,
			// and in that case mIsPress stays false so no battle starts.
			if (stageNum == 3 && PlayerPrefs.GetInt("fusion_tuto", 0) != 1)
			{
				DialogBox.Show("Fusion", "Turn the tides of battle by creating stronger Veges.\n Try now!",
				delegate(DialogBox.eState state) {
					FusionPage.Show();
				}, DialogBox.eButtonType.Ok, null);
				
			}
			else
			{
				// Must be set before the button is disabled, or OnDisable will not start the
				// stage.
				mIsPress = true;
				PrimaryStat.Hide();
				collider.enabled = false;
			}
		}
	}

}
