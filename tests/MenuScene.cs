// Test fixture: the objects the Mainmenu scene holds, woken in the order the code needs
// (Map with its segments and stage markers from Resources/Map, then the camera's MapPanner, then the
// top bar and Mainmenu).
using UnityEngine;

public static class MenuScene
{
	public static Camera camera;
	public static Map map;
	public static MapPanner panner;
	public static Menu_PrimaryBar bar;
	public static Mainmenu menu;

	public static Mainmenu Build()
	{
		GameObject cam = new GameObject("UICamera");
		cam.SetActive(false);
		cam.transform.position = new Vector3(0, 0, -10);
		camera = cam.AddComponent<Camera>();
		cam.AddComponent<tk2dUIManager>();
		panner = cam.AddComponent<MapPanner>();
		map = World.Create<Map>("Map", delegate(Map m) { m.mPanner = panner; });
		cam.SetActive(true);

		bar = World.Create<Menu_PrimaryBar>("PrimaryBar", delegate(Menu_PrimaryBar b)
		{
			b.gameObject.AddComponent<Animation>().clips = new[] { "PrimaryBar_Entrance" };
			b.mSettings = Child<tkButton>(b.transform, "Settings", new Vector3(-4, 4, 0)).gameObject;
			b.mDictionary = Child<tkButton>(b.transform, "Dictionary", new Vector3(-2, 4, 0)).gameObject;
			b.mUpgrade = Child<tkButton>(b.transform, "Upgrade", new Vector3(0, 4, 0)).gameObject;
			b.mInventory = Child<tkButton>(b.transform, "Inventory", new Vector3(2, 4, 0)).gameObject;
			b.mMarket = Child<tkButton>(b.transform, "Market", new Vector3(4, 4, 0)).gameObject;
			// The balances shown on the bar.
			Label<CashView>(b.transform, "Cash").mText = Label<tk2dTextMesh>(b.transform, "CashLabel");
			Label<CoinsView>(b.transform, "Coins").mText = Label<tk2dTextMesh>(b.transform, "CoinsLabel");
			Label<EnergyView>(b.transform, "Energy").mLabel = Label<tk2dTextMesh>(b.transform, "EnergyLabel");
		});

		menu = World.Create<Mainmenu>("Mainmenu");
		return menu;
	}

	/// <summary>For the tests that follow: ends the scene while the test's own persistent folder is
	/// set (EnergyManager saves the player on destroy) and drops the static hooks its objects leave
	/// (the battle tutorial's on PlayDialog, the markers' on the score system).</summary>
	public static void Clear()
	{
		EngineLoop.Reset();
		PlayDialog.mOnClose = null;
		World.SetStatic(typeof(FBScoreSystem.FBScoreSystem), "onInitialized", null);
	}

	static T Label<T>(Transform pParent, string pName) where T : Component
	{
		GameObject go = new GameObject(pName);
		go.transform.parent = pParent;
		return go.AddComponent<T>();
	}

	/// <summary>A button of type T under pParent, woken with it.</summary>
	public static T Child<T>(Transform pParent, string pName, Vector3 pPos) where T : tkButton
	{
		GameObject go = new GameObject(pName);
		go.transform.parent = pParent;
		go.transform.position = pPos;
		go.AddComponent<BoxCollider>();
		go.AddComponent<tk2dUIItem>();
		return go.AddComponent<T>();
	}
}
