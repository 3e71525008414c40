/*
 * Walks the title flow as a player would: the prologue and its timed skip, the credits roll, the
 * loading scene, and the top menu with help, share and debug buttons and an idle replay. It also
 * covers stage select and the gallery. Each test builds a Play from saved prefs, advances it with
 * tap and wait steps, and then checks the loaded scene name, the spawned clones, the log of sounds
 * and URL openings, and the saved prefs string.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void PrologueTapRunsSkipSequenceThenTopThroughLoading()
	{
		Play p = new Play();
		Assert.NotNull(Play.Find("Prologue(Clone)"));
		// Tapping the prologue starts its skip sequence, which switches the music to bgm04 and
		// brings up the credits within 3 s.
		p.Do("tap Prologue", "wait 3");
		Assert.Contains("Play bgm04", p.log);
		Assert.NotNull(Play.Find("CharaRool(Clone)"));
		p.Do("wait 10");
		// About 13 s after the tap, AllBlood is up and Effect1 has already been removed.
		Assert.NotNull(Play.Find("AllBlood(Clone)"));
		Assert.Null(Play.Find("Effect1(Clone)"));
		p.Do("wait 2");
		// Skip(1) passes over the first LoadLevel entry, so the check falls on the load the skip
		// sequence issues.
		Assert.Equal(new[] { "LoadLevel LoadScene" }, p.log.Where(s => s.StartsWith("LoadLevel")).Skip(1).Take(1));
		p.Do("wait 2");
		Assert.Equal("TopScene", Engine.strLoadedLevel);
	}

	[Fact]
	public void PrologueSkipsItselfAfter17sAndCreditsTapGoesToTop()
	{
		// With no tap, the prologue skips itself after 17 s; 18.5 s leaves some margin.
		Play p = new Play().Do("wait 18.5");
		Assert.Contains("Play bgm04", p.log);
		p.Do("wait 2", "tap CharaRool", "wait 2");
		Assert.Equal("TopScene", Engine.strLoadedLevel);
	}

	[Fact]
	public void TopSceneHelpUrlsAndIdleReplay()
	{
		Play p = new Play().Do("tap Prologue", "wait 1.2", "tap CharaRool", "wait 2", "tap HelpOpen");
		Assert.NotNull(Play.Find("HelpClose"));
		p.Do("tap HelpClose", "tap LINE", "tap Twitter");
		Assert.Null(Play.Find("HelpClose"));
		Assert.Contains("OpenURL http://line.example/share", p.log);
		Assert.Contains("OpenURL http://twitter.example/share", p.log);
		Assert.Null(Play.Find("____Debug"));
		// The two waits let the top scene sit idle past its replay timeout and then finish loading
		// the opening again.
		p.Do("wait 200", "wait 2");
		Assert.Equal("OpeningScene", Engine.strLoadedLevel);
	}

	[Fact]
	public void DebugButtonsSaveSevenClearedAndClearProgress()
	{
		// Passing true makes the debug buttons available; by default no ____Debug object exists.
		// DebugSet saves seven cleared whatever was stored, and DebugInit removes the key
		// entirely.
		Play p = new Play("ClearStgNum=2", true).Do("tap Prologue", "wait 1.2", "tap CharaRool", "wait 2", "tap DebugSet");
		Assert.Equal(7, Play.Mng<AppMng>().iPPClearStgNum);
		Assert.Contains("ClearStgNum=7", p.Saved);
		p.Do("tap DebugInit");
		Assert.DoesNotContain("ClearStgNum", p.Saved);
	}

	[Fact]
	public void LoadingWaitsThenLoadsNamedSceneOrTop()
	{
		// The loading scene holds for at least 1.4 s and has handed over by 1.6 s.
		Play p = new Play().Do("tap Prologue", "wait 1.2", "tap CharaRool");
		Assert.Equal("LoadScene", Engine.strLoadedLevel);
		p.Do("wait 1.4");
		Assert.Equal("LoadScene", Engine.strLoadedLevel);
		p.Do("wait 0.2");
		Assert.Equal("TopScene", Engine.strLoadedLevel);
		// With no target scene name set, the loading scene falls back to TopScene.
		Play.Mng<AppMng>().strMoveSceneName = null;
		Application.LoadLevel("LoadScene");
		p.Do("wait 2");
		Assert.Equal("TopScene", Engine.strLoadedLevel);
	}

	[Fact]
	public void StageSelectShowsClearedPlusOneAndStartsChosenStage()
	{
		// Two cleared stages show buttons for stages 1 to 3, and Lock clones cover the other five
		// of eight.
		Play p = new Play("ClearStgNum=2").Do("tap Prologue", "wait 1.2", "tap CharaRool", "wait 2", "tap StageSelect", "wait 2");
		Assert.NotNull(Play.Find("Stg3(Clone)"));
		Assert.Null(Play.Find("Stg4(Clone)"));
		Assert.Equal(5, Engine.Objects.Count(go => go.name == "Lock(Clone)"));
		// Choosing a stage stores it as the playing stage at once. The game scene then shows that
		// stage's main panel.
		p.Do("tap Stg3");
		Assert.Equal(3, Play.Mng<AppMng>().iPPPlayingStgNum);
		Assert.Contains("PlayingStgNum=3", p.Saved);
		p.Do("wait 2");
		Assert.NotNull(Play.MainPanel<Stg3>());
	}

	[Fact]
	public void GalleryShowsOpenIconsAndDetail()
	{
		// Gallery entries map to icons by 1-based position. Icon 8 stays hidden unless all seven
		// entries are set.
		Play p = new Play("GalleryState=1,0,1,0,0,0,0").Do("tap Prologue", "wait 1.2", "tap CharaRool", "wait 2", "tap Gallery", "wait 2");
		Assert.NotNull(Play.Find("GalleryIcon1(Clone)"));
		Assert.NotNull(Play.Find("GalleryIcon3(Clone)"));
		Assert.Null(Play.Find("GalleryIcon2(Clone)"));
		Assert.Null(Play.Find("GalleryIcon8(Clone)"));
		// Detail 3 uses text1 and shows NoData, while the bonus detail in the next test uses text2
		// and hides NoData.
		p.Do("tap GalleryIcon3");
		Assert.Equal("text1", Play.Find("CharaText").GetComponent<UISprite>().spriteName);
		Assert.NotNull(Play.Find("NoData"));
		p.Do("tap Close");
		Assert.Null(Play.Find("GalleryDetail3(Clone)"));
	}

	[Fact]
	public void GalleryWithAllSevenShowsBonusAndHidesNoData()
	{
		Play p = new Play("GalleryState=1,1,1,1,1,1,1").Do("tap Prologue", "wait 1.2", "tap CharaRool", "wait 2", "tap Gallery", "wait 2");
		Assert.NotNull(Play.Find("GalleryIcon8(Clone)"));
		p.Do("tap GalleryIcon8");
		Assert.Equal("text2", Play.Find("CharaText").GetComponent<UISprite>().spriteName);
		Assert.Null(Play.Find("NoData"));
	}

	[Fact]
	public void SavedProgressSurvivesASecondStart()
	{
		Play p = new Play().Do("tap Prologue", "wait 1.2", "tap CharaRool", "wait 2");
		Play.Mng<PPMng>().setPPClearStgNum(4);
		// Restarting the host reads the prefs again, so the saved clear count returns to AppMng.
		p.host.Start();
		p.Do("wait 0.1");
		Assert.Equal(4, Play.Mng<AppMng>().iPPClearStgNum);
	}
}
