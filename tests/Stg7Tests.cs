/*
 * Plays stage 7 through the host, starting each test from a fresh Play with its own saved progress
 * file and captured log. ToHunt and ToHide are shared routes: collect the items, hear the stand
 * talk, then run through the hunt to the hiding place. The tests check the clear, both bad ends, a
 * retry in a stage already cleared, memory card 6 and closing a text-only talk. Each wait advances
 * the engine clock, so timed events fire only once their waits are done.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Stage 7 through the host, as the player plays it: from the stage select with stage 6 cleared.
public class Stg7Tests
{
	/// <summary>Gum (R5V2, passage 1), Brush (R5V1, passage 2), the stand talk at R3V1, the aim,
	/// then the hunt starts at R2V1 when talk 39 is tapped away.</summary>
	static Play ToHunt(string strSaved = "")
	{
		Play p = Play.AtStage(7, strSaved).Do("tap R2V1Door", "tap R4V1Door", "tap R4V1InteriorMove", "tap Right", "tap Stg7Gum", "tap Tap",
			"tap Left", "tap R5V1PassageMove", "tap Right", "tap R2V2Door", "tap R4V1Door", "tap R4V1InteriorMove",
			"tap Stg7Brush", "tap Tap", "tap R5V1PassageMove", "tap Left", "tap Left",
			"tap StandChara1", "wait 0.7", "tap Tap", "wait 1.6");
		// The hunt music is logged before talk 39 is shown, and tapping that talk away in the
		// return starts the hunt.
		Assert.Contains("Play kizabgm", p.log);
		Assert.Equal("hero line 39", Play.Text("MyTalkSet"));
		return p.Do("tap Tap");
	}

	/// <summary>From R2V1 in the hunt to the hiding place at R5V2, each view left at once.</summary>
	static readonly string[] ToHide = { "wait 2.5", "tap Right", "wait 2.5", "tap R2V2Door", "wait 2.5", "tap R4V1Door",
		"tap R4V1InteriorMove", "wait 2.5", "tap Right", "wait 2.5", "tap Stg7HideBtn" };

	[Fact]
	public void Stg7ClearThroughHuntHidingStairAndBody()
	{
		Play p = ToHunt().Do(ToHide);
		// The route to the hiding place must log the SEKoe sound exactly once.
		Assert.Equal(1, p.log.Count(s => s == "Play SEKoe"));
		p.Do("wait 10.2");
		Assert.Equal("stage 7 talk 10", Play.Text("TalkSet"));
		p.Do("wait 3.5");
		Assert.Contains("Play bgm02", p.log);
		Assert.Equal("hero line 42", Play.Text("MyTalkSet"));
		p.Do("tap Tap", "tap Stg7BlackView", "tap Left", "tap R5V1PassageMove", "tap Right",
			"tap R2StairDoorLock", "tap R2StairDoorLock", "tap R2StairDoorLock", "wait 2.6");
		Assert.NotNull(Play.Find("Stg7Dead(Clone)"));
		Assert.Equal("stage 7 talk 11", Play.Text("TalkSet"));
		p.Do("tap Tap", "tap Tap", "tap Tap", "wait 1.2");
		Assert.NotNull(Play.Find("GameClear(Clone)"));
		Assert.Contains("ClearStgNum=7", p.Saved);
		p.Do("tap GameClear", "wait 3");
		Assert.Equal("GameScene", Engine.strLoadedLevel);
		Assert.Equal(8, Play.Mng<AppMng>().iPPPlayingStgNum);
		Assert.NotNull(Play.Find("Title8(Clone)"));
	}

	[Theory]
	[InlineData("linger")]
	[InlineData("leave")]
	public void Stg7BadEndsLingeringTwiceOrLeavingTheHidingPlaceEarly(string strHow)
	{
		Play p = ToHunt();
		if (strHow == "linger")
		{
			p.Do("wait 3.2", "wait 1.6");
			Assert.Equal("hero line 40", Play.Text("MyTalkSet"));
			p.Do("tap Tap", "wait 3.2", "wait 1.6");
		}
		else p.Do(ToHide).Do("wait 3", "tap Stg7BlackView", "wait 1.6");
		Assert.Equal("hero line 41", Play.Text("MyTalkSet"));
		p.Do("tap Tap", "wait 1.2");
		Assert.NotNull(Play.Find("GameOver(Clone)"));
		Assert.Contains("Play gameover", p.log);
	}

	[Fact]
	public void RetryAfterGameOverInAReplayedStageLoadsGameScene()
	{
		// With ClearStgNum=7 saved, lingering twice reaches game over, and the retry is expected
		// to load stage 8's title.
		ToHunt("ClearStgNum=7").Do("wait 3.2", "wait 1.6", "tap Tap", "wait 3.2", "wait 1.6", "tap Tap", "wait 1.2", "tap Retry", "wait 3");
		Assert.Equal("GameScene", Engine.strLoadedLevel);
		Assert.Equal(8, Play.Mng<AppMng>().iPPPlayingStgNum);
		Assert.NotNull(Play.Find("Title8(Clone)"));
	}

	[Fact]
	public void Stg7MemoryCard6FromPassageView2()
	{
		Play p = Play.AtStage(7, "NormalEnd=1").Do("tap Right", "tap R2V2Door", "tap R4V1Meter", "tap Stg7ZmMemoryCard");
		Assert.Contains("GalleryState=0,0,0,0,0,1,0", p.Saved);
		p.Do("tap Tap");
		Assert.NotNull(Play.Find("MemoryGetText(Clone)"));
		Assert.NotNull(Play.Find("MemoryCard(Clone)"));
	}

	[Fact]
	public void TextOnlyRowTapClosesTheTalk()
	{
		Play p = Play.AtStage(7);
		// As a NextTextOnlyTap row's button calls it: the text-only talk with its Tap shown.
		GameObject.FindGameObjectWithTag("MainPanel").SendMessage("ctrlCharaTalkOnlyStart", new[] { "8", "1" });
		Assert.Equal("stage 7 talk 8", Play.Text("TalkSet"));
		p.Do("tap Tap");
		// The log must not report a missing receiver for the talk's end call, and the talk panel
		// must be gone.
		Assert.DoesNotContain("SendMessage ctrlCharaTalkOnlyEnd has no receiver!", p.log);
		Assert.Null(Play.Find("PanelGame7(Talk)"));
	}
}
