/*
 * Checks single game rules straight on the managers instead of through a full play-through:
 * stage-number clamping in AppMng, PlayerPrefs saving and reading in PPMng, BtnMng message
 * routing, the GameSE sound pool and UI Root height scaling. Each test starts a fresh Play from a
 * saved-prefs string and reaches the managers through Play.Mng. Time moves only through "wait"
 * steps, so effects that are delayed or timed show up after those steps.
 */
using UnityEngine;
using Xunit;

// Rules the jobs rest on, each through the game's own classes on the host's Manager and scenes.
public class RulesTests
{
	/// <summary>
	/// Reaches the top scene with a prologue tap, 1.2 s, a credits tap, then 2 s for the loading
	/// scene to hand over.
	/// </summary>
	static Play AtTop(string strSaved = "") { return new Play(strSaved).Do("tap Prologue", "wait 1.2", "tap CharaRool", "wait 2"); }

	/// <summary>
	/// Rows traced: with three cleared, asking 0 or 6 both play 4 (cleared plus one), 4 stays 4 and
	/// 2 stays 2. With eight cleared, both 10 and 0 end at 8, so the last stage caps the result.
	/// </summary>
	[Theory]
	[InlineData(3, 0, 4)]
	[InlineData(3, 6, 4)]
	[InlineData(3, 4, 4)]
	[InlineData(3, 2, 2)]
	[InlineData(8, 10, 8)]
	[InlineData(8, 0, 8)]
	public void ChkStgNoClampsToClearedPlusOneAndLastStage(int iCleared, int iAsked, int iPlayed)
	{
		new Play("ClearStgNum=" + iCleared);
		Play.Mng<AppMng>().chkStgNo(iAsked);
		Assert.Equal(iPlayed, Play.Mng<AppMng>().iPPPlayingStgNum);
	}

	[Fact]
	public void PPMngSavesReadsBackAndSplitsGalleryState()
	{
		Play p = new Play("TrueEnd=1");
		PPMng gcPPMng = Play.Mng<PPMng>();
		AppMng gcAppMng = Play.Mng<AppMng>();
		Assert.Equal(1, gcAppMng.iPPTrueEnd);
		Assert.Equal(0, gcAppMng.iPPNormalEnd);
		gcPPMng.setPPNormalEnd(1);
		Assert.Contains("NormalEnd=1", p.Saved);
		// Gallery state starts as seven zeros when nothing is saved. setPPGalleryState(2) sets the
		// second entry, so the slot number counts from 1.
		Assert.Equal("0,0,0,0,0,0,0", string.Join(",", gcAppMng.strArrGalleryState));
		gcPPMng.setPPGalleryState(2);
		Assert.Contains("GalleryState=0,1,0,0,0,0,0", p.Saved);
		// getPPGalleryState splits the stored string on commas without padding, so a three-entry
		// save reads back as three entries, and slot 0 then writes zeros of that same length.
		PlayerPrefs.SetString("GalleryState", "1,1,0");
		gcPPMng.getPPGalleryState();
		Assert.Equal(new[] { "1", "1", "0" }, gcAppMng.strArrGalleryState);
		gcPPMng.setPPGalleryState(0);
		Assert.Equal("0,0,0", PlayerPrefs.GetString("GalleryState"));
	}

	[Fact]
	public void BtnMngSendsToManagerMainPanelNamedObjectAndSelf()
	{
		Play p = AtTop();
		GameObject goBtn = new GameObject("Btn");
		BtnMng bm = goBtn.AddComponent<BtnMng>();
		bm.BtnTarget = EnBtnTarget.Other;
		bm.strTOName = "MainPanel";
		bm.strFuncName = "openHelp";
		// Other sends strFuncName to the object named strTOName, MainPanel sends it to the tagged
		// MainPanel, and Self calls it on the button's own object.
		goBtn.SendMessage("OnClick");
		Assert.NotNull(Play.Find("HelpClose"));
		bm.BtnTarget = EnBtnTarget.MainPanel;
		bm.strFuncName = "closeHelp";
		goBtn.SendMessage("OnClick");
		Assert.Null(Play.Find("HelpClose"));
		GameObject goMng = GameObject.FindGameObjectWithTag("Manager");
		BtnMng bmSelf = goMng.AddComponent<BtnMng>();
		bmSelf.BtnTarget = EnBtnTarget.Self;
		bmSelf.strFuncName = "callTwitter";
		// With bWait set the call is delayed: nothing is logged at 0.4 s, but it is logged by 0.6
		// s.
		bmSelf.bWait = true;
		goMng.SendMessage("OnClick");
		p.Do("wait 0.4");
		Assert.DoesNotContain("OpenURL http://twitter.example/share", p.log);
		p.Do("wait 0.2");
		Assert.Contains("OpenURL http://twitter.example/share", p.log);
	}

	[Fact]
	public void GameSEPoolKeepsPlayingNamesAndEvictsTheOldest()
	{
		Play p = new Play();
		GameSE se = GameSE.instance;
		foreach (string s in new[] { "COMMON", "POST", "MAIL", "Cat", "Bar" }) se.PlaySE(s);
		Assert.Equal(new[] { "COMMON", "POST", "MAIL", "Cat", "Bar" }, se.strArrSE);
		// Two more sounds push out the two oldest names, COMMON and POST, and stop their sources
		// while the new ones play.
		se.PlaySE("Lamp");
		se.PlaySE("Kabin");
		Assert.Equal(new[] { "MAIL", "Cat", "Bar", "Lamp", "Kabin" }, se.strArrSE);
		Assert.False(se.SECommon.isPlaying);
		Assert.False(se.SEPost.isPlaying);
		Assert.True(se.SELamp.isPlaying);
		se.StopSE("MAIL");
		// setSETidy drops stopped names and shifts the rest forward, padding the end with null.
		// After 1.1 s every name has gone, so all five slots are null.
		se.setSETidy();
		Assert.Equal(new[] { "Cat", "Bar", "Lamp", "Kabin", null }, se.strArrSE);
		p.Do("wait 1.1");
		se.setSETidy();
		Assert.Equal(new string[5], se.strArrSE);
	}

	[Theory]
	[InlineData(640, 1136, 1136)]
	[InlineData(768, 1024, 960)]
	public void ScalableUIRootRaisesHeightOnlyOnTallerScreens(int iWidth, int iHeight, int iManual)
	{
		Play p = new Play();
		Screen.SetResolution(iWidth, iHeight, false);
		p.Do("wait 0.1");
		Assert.Equal(iManual, GameObject.Find("UI Root").GetComponent<UIRoot>().manualHeight);
	}
}
