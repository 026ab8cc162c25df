/*
 * Debug panel drawn with immediate-mode GUI. It shows an inspector of the active game database in
 * a scroll view, plus buttons to wipe saved data, save edits locally or to the server, pull the
 * database from the server and reload. Each server button clears the other's status, so only the
 * latest result label shows.
 */
using UnityEngine;

public class DebugScene : MonoBehaviour {

	DefaultViewer  mViewer;
	Vector2 mScroll;
	string mStatus = string.Empty;
	string mUpdateStatus = string.Empty;

	void OnEnable()
	{
		if(mViewer == null)
			mViewer = (DefaultViewer)Inspector.RenderObject(GameDatabase.active);
		// Disabled so the viewer draws only through the explicit OnGUI call inside the scroll
		// view.
		mViewer.enabled = false;
	}

	void OnDisable()
	{
	}

	void OnGUI()
	{
		mScroll = GUILayout.BeginScrollView(mScroll);
		mViewer.OnGUI();
		GUILayout.EndScrollView();
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		if(GUILayout.Button("ResetSavedData", DefaultViewer.mSkin.button))
		{
			PlayerPrefs.DeleteAll();
			PlayerData.defaultData.Reset();
		}
		if(GUILayout.Button("SaveToServer", DefaultViewer.mSkin.button))
		{
			mUpdateStatus = string.Empty;
			mStatus = "Saving";
			// Edits made in the inspector are written back into the database before it is saved.
			mViewer.target.objectValue.UpdateValues(eSerializeUpdateType.SerializeToReference);
			GameDatabase.active.SaveToServer(delegate (ParsePlayerPrefs.eResultStatus obj) {
				if(obj == ParsePlayerPrefs.eResultStatus.Success)
				{
					mStatus = "Success";
				}
				else
				{
					mStatus = "Failed";
				}
			});
		} if(mStatus.Length > 0) {GUILayout.Label(mStatus);}
		if(GUILayout.Button("UpdateFromServer", DefaultViewer.mSkin.button))
		{
			mStatus = string.Empty;
			mUpdateStatus = "Updating";
			GameDatabase.UpdateFromServer(delegate (ParsePlayerPrefs.eResultStatus arg1, GameDatabase arg2) {
				if(arg1 == ParsePlayerPrefs.eResultStatus.Success)
				{
					mUpdateStatus = "Success";
					// The current database is backed up before the downloaded one is saved and
					// reloaded, then the last scene reloads to use it.
					GameDatabase.active.Backup();
					arg2.Save();
					arg2.Reload();
					BaseScene.LoadScene(BaseScene.lastLoadedScene, false);
				}
				else
				{
					mUpdateStatus = "Failed";
				}
			});
		} if(mUpdateStatus.Length > 0) {GUILayout.Label(mUpdateStatus);}
		if(GUILayout.Button("Reload", DefaultViewer.mSkin.button))
		{
			GameDatabase.active.Reload();
			BaseScene.LoadScene("IntroScene", true);
		}
		if(GUILayout.Button("Save", DefaultViewer.mSkin.button))
		{
			mViewer.target.objectValue.UpdateValues(eSerializeUpdateType.SerializeToReference);
			GameDatabase.active.Save();
		}
		GUILayout.EndHorizontal();
	}
}
