/*
 * Plays stage 1 in the game scene: the full solve to its clear, footer moves between views,
 * opening and closing zooms, a locked door's reply, leaving by the header, and a forced ghost
 * encounter. ToStage1 gets each test past the first talk. Bg names the single active background,
 * so view changes can be checked by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// GameScene and stage 1, played from the title.
public class Stg1Tests
{
	// From the opening to stage 1 with its first talk (7 rows) read.
	static Play ToStage1(string strSaved = "")
	{
		// The two waits cover the loading handover and the stage title fade before the talk taps
		// start.
		return new Play(strSaved).Do("tap Prologue", "wait 1.2", "tap CharaRool", "wait 2", "tap Start", "wait 2", "wait 3").Do(Play.Taps("Tap", 7));
	}

	/// <summary>
	/// Exactly one active Bg object is expected; Single throws if there are none or several.
	/// </summary>
	static string Bg() { return Engine.Objects.Single(go => go.name.StartsWith("Bg") && go.activeInHierarchy).name; }

	[Fact]
	public void Stage1PlaysToItsClearAndStartsStage2()
	{
		// The route reads a 10-row talk after two Rights, enters room 4's interior for 15 rows,
		// then goes through the passage and two Rights for 6 more rows, which plays the okyou
		// sound.
		Play p = ToStage1().Do("tap Right", "tap Right").Do(Play.Taps("Tap", 10)).Do("tap Left", "tap R1V2Door", "tap R4V1Door", "tap R4V1InteriorMove", "tap Right")
			.Do(Play.Taps("Tap", 15)).Do("tap Left", "tap R5V1PassageMove", "tap Right", "tap Right").Do(Play.Taps("Tap", 6));
		Assert.Contains("Play SEOkyou", p.log);
		p.Do("wait 3");
		Assert.NotNull(Play.Find("PE1(Clone)"));
		// The long wait lets the PE1 sequence finish. ClearStgNum=1 is already saved before the
		// clear button is tapped.
		p.Do("wait 35");
		Assert.NotNull(Play.Find("GameClear(Clone)"));
		Assert.Contains("ClearStgNum=1", p.Saved);
		p.Do("tap GameClear", "wait 2");
		Assert.Equal(2, Play.Mng<AppMng>().iPPPlayingStgNum);
		Assert.NotNull(Play.Find("Title2(Clone)"));
	}

	[Fact]
	public void FooterMovesBetweenViewsAndZoomsOpenAndClose()
	{
		Play p = ToStage1();
		Assert.Equal("Bg1(Clone)", Bg());
		p.Do("tap Left");
		Assert.Equal("Bg7(Clone)", Bg());
		p.Do("tap R3V1FireHydrantBtn");
		Assert.NotNull(Play.Find("R3V1ZmFireHydrant(Clone)"));
		p.Do("tap Door");
		Assert.Contains("Play SEFireHydrant", p.log);
		// An open zoom's ZmBg covers the other buttons, so taps on them are logged as blocked
		// until Center closes the zoom.
		p.Do("tap R3V1DustChuteBtn");
		Assert.Contains("tap R3V1DustChuteBtn: blocked by ZmBg(Clone)", p.log);
		p.Do("tap Center", "tap R3V1DustChuteBtn");
		Assert.NotNull(Play.Find("R3V1DustChute(Clone)"));
		GameObject goMain = GameObject.FindGameObjectWithTag("MainPanel");
		// Sent straight to the panel, only the first ctrlZmIn opens a zoom. Later calls, such as
		// the one for Meter, open nothing while one is shown.
		goMain.SendMessage("ctrlZmIn", new[] { "DustChute" });
		goMain.SendMessage("ctrlZmIn", new[] { "Groove" });
		goMain.SendMessage("ctrlZmIn", new[] { "Meter" });
		Assert.Single(Engine.Objects, go => go.name == "R3V1DustChute(Clone)");
		Assert.Null(Play.Find("R4V1ZmMeter(Clone)"));
		// Two Center taps leave no ZmObj-tagged object behind.
		p.Do("tap Center", "tap Center");
		Assert.Empty(GameObject.FindGameObjectsWithTag("ZmObj"));
		p.Do("tap Right", "tap Right", "tap R1V2Door");
		Assert.Equal("Bg8(Clone)", Bg());
		p.Do("tap R4V1Meter", "tap Center", "tap MailingMouth");
		Assert.NotNull(Play.Find("R4V1ZmMailingMouth(Clone)"));
		p.Do("tap Center", "tap Center");
		Assert.Equal("Bg2(Clone)", Bg());
	}

	[Fact]
	public void LockedRoomDoorAnswersWithHeroRows1Then51()
	{
		// A locked room door shows hero row 1, and the next tap shows row 51. A third tap closes
		// the talk and leaves the door in place.
		Play p = ToStage1().Do("tap R1V1Door", "tap R4V1Door");
		Assert.Equal("hero line 1", Play.Text("MyTalkSet"));
		p.Do("tap Tap");
		Assert.Equal("hero line 51", Engine.Objects.Last(go => go.name == "Text" && go.activeInHierarchy).GetComponent<UILabel>().text);
		p.Do("tap Tap");
		Assert.Null(Play.Find("MyTalkSet(Clone)"));
		Assert.NotNull(Play.Find("R4V1Door(Clone)"));
	}

	[Fact]
	public void HeaderButtonLeavesForTheTitleReleasingTheStage()
	{
		Play p = ToStage1();
		GameMng gcGameMng = Play.MainPanel<GameMng>();
		p.Do("tap Header/Title");
		// Leaving clears the stage's panel and object list at once, before the scene change that
		// follows 2 s later.
		Assert.Null(gcGameMng.goPanel1);
		Assert.Null(gcGameMng.listObj1);
		p.Do("wait 2");
		Assert.Equal("TopScene", Engine.strLoadedLevel);
	}

	[Fact]
	public void GhostBlocksTapsUntilItsTweenEnds()
	{
		Play p = ToStage1();
		((Play.NoGhost)UnityEngine.Random.rnd).iNext = 1;
		p.Do("tap Right");
		Assert.Equal("PanelGame1(View)", Play.Find("EncountYuurei(Clone)").transform.parent.gameObject.name);
		p.Do("tap Left");
		// The ghost puts AllNone over the screen, so taps stay blocked until its tween ends within
		// 1.6 s.
		Assert.Contains("tap Left: blocked by AllNone", p.log);
		p.Do("wait 1.6");
		Assert.Null(Play.Find("AllNone"));
		Assert.Null(Play.Find("EncountYuurei(Clone)"));
		p.Do("tap Left");
		Assert.Equal("Bg1(Clone)", Bg());
	}
}
