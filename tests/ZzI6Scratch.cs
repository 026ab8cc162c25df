using System.Linq;
using UnityEngine;
using Xunit;
public class ZzI6Scratch
{
	[Fact]
	public void Intro()
	{
		World.Fresh(1280, 720);
		Camera cam = World.UICamera();
		World.Create<IntroScene>("IntroScene");
		World.Button<LoadMainmenu>(Vector3.zero);
		EngineLoop.Step();
		EngineLoop.RunSeconds(1);
		World.Tap(cam, Vector3.zero);
		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "Mainmenu_HDPI", 5f));
		MenuScene.Build();
		bool ok = EngineLoop.RunUntil(() => Page.currentPage == MenuScene.map, 5f);
		System.Console.WriteLine("DBG ok=" + ok + " cur=" + Page.currentPage + " tut=" + Object.FindObjectOfType<StartBattleTutorial>() + " uls=" + PlayerData.defaultData.lastUnlockedStage + " objs=" + string.Join(",", Object.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null).Select(g => g.name)));
	}
}
