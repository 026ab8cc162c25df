/*
 * Animated main menu bar with a static handle for Show. Awake puts a "new" label on the upgrade
 * button when characters were just unlocked, and on each menu button whose feature key is among
 * the unlocked features; clicking such a button removes its label.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class Menu_PrimaryBar : PageAnimator
{
	private static Menu_PrimaryBar mInstance;

	// generic menu
	public GameObject mSettings;
	public GameObject mDictionary;
	public GameObject mUpgrade;
	public GameObject mInventory;
	public GameObject mMarket;

	private GameObject mNewMark;

	protected override void Awake()
	{
		base.Awake();

		// Static Show uses the bar that woke last.
		mInstance = this;

		List<string> unlockedCharacters = TowerDefenseGameplay.unlockedCharacters;
		if (unlockedCharacters != null && unlockedCharacters.Count > 0)
		{
			// This label gets no click handler, so clicking does not remove it.
			mNewMark = CreateNewStatus();
			mNewMark.transform.parent = mUpgrade.transform;
			mNewMark.transform.localPosition = new Vector3(.19f, .054f, -.016f);
		}

		MarkIfUnlocked("fusion", mInventory);
		MarkIfUnlocked("dic", mDictionary);
		MarkIfUnlocked("store", mMarket);
		MarkIfUnlocked("upgrades", mUpgrade);
		// Inventory can get two marks, from "fusion" and "equip"; its first click removes both.
		MarkIfUnlocked("equip", mInventory);
	}
	private void MarkIfUnlocked(string pKey, GameObject pGUI)
	{
		if (GameUtility.unlockedFeatures.Contains(pKey))
		{
			mNewMark = CreateNewStatus();
			mNewMark.transform.parent = pGUI.transform;
			mNewMark.transform.localPosition = new Vector3(.19f, .054f, -.016f);

			// mNewMark is overwritten by later calls, so each handler keeps its own label in this
			// local.
			GameObject newMark = mNewMark;
			pGUI.GetComponentInChildren<tkButton>().onClick += delegate(tkButton obj) {
				// Clears every click handler on the button, this one included, so the removal runs
				// once.
				obj.onClick = null;
				Destroy(newMark);
			};	
		}
	}

	public GameObject CreateNewStatus()
	{
		return GameObject.Instantiate(Resources.Load("Utilities/Prefabs/NewLabel", typeof(GameObject))) as GameObject;
	}

	public static void Show()
	{
		mInstance.animation.Play();
	}

	public static void Hide()
	{

	}

	protected override void OnActive()
	{
		base.OnActive();
		Show();
	}

	protected override void OnDeactivate()
	{
		base.OnDeactivate();
		Hide();
	}
}
