using UnityEngine;
using Xunit;

// Stage 5 played through the host: its clear, its stand talk and memory card 4.
public class Stg5Tests
{
	/// <summary>From the title to stage 5, through the title fade and the nine rows of talk 1.</summary>
	static Play AtStart(string strSaved = "")
	{
		return Play.AtStage(5, strSaved).Do(Play.Taps("TalkSet/Tap", 9));
	}

	[Fact]
	public void WalkthroughEndsInClearSavesFiveAndStartsStageSix()
	{
		Play p = AtStart();
		// The stair key behind the lamp, turned five times.
		p.Do("tap Left", "tap R3V1FireHydrantBtn");
		p.Do(Play.Taps("Stg5ZmLamp", 5));
		p.Do("tap Stg5ZmStairKey", "tap MyTalkSet/Tap", "tap Center", "tap Right", "tap Right", "tap Right");
		// The bar breaks the boards, the key opens the stair door: talk 14.
		p.Do("tap Stg5Bar", "tap MyTalkSet/Tap", "tap IIBar", "tap Stg5Wood", "wait 2.1", "tap MyTalkSet/Tap");
		p.Do("tap IIStairKey", "tap R2StairDoorLock/KeyLock");
		p.Do(Play.Taps("R2StairDoorLock", 3));
		Assert.True(Play.Shown("stage 5 talk 14"));
		p.Do(Play.Taps("TalkSet/Tap", 3));
		// The face at the mailing mouth, then the shadow, then the body behind the opened door.
		p.Do("tap Center", "tap Left", "tap Left", "tap R2V1Door", "tap R4V1Door/MailingMouth", "tap Window", "wait 1.8");
		Assert.True(Play.Shown("hero line 26"));
		p.Do("tap MyTalkSet/Tap", "tap R4V1Door/MailingMouth", "tap Window");
		Assert.NotNull(Play.Find("StgZmDeadShadow(Clone)"));
		p.Do("tap Center", "tap Center", "tap R2V1Door", "tap R4V1Door", "tap R4V1InteriorMove", "wait 2.2");
		Assert.NotNull(Play.Find("Stg5Dead(Clone)"));
		p.Do("tap R5V1PassageMove", "tap Right", "tap Right", "tap R2StairDoorLock");
		Assert.True(Play.Shown("stage 5 talk 17"));
		p.Do(Play.Taps("TalkSet/Tap", 5));
		p.Do("wait 1.2");
		Assert.NotNull(Play.Find("GameClear(Clone)"));
		Assert.Contains("ClearStgNum=5", p.Saved);
		p.Do("tap GameClear", "wait 2");
		Assert.Equal("GameScene", Engine.strLoadedLevel);
		Assert.Equal(6, Play.Mng<AppMng>().iPPPlayingStgNum);
		Assert.NotNull(Play.Find("Title6(Clone)"));
	}

	[Fact]
	public void StandPictureAtFirstVisitOfRoomTwoViewTwoStartsTalkTen()
	{
		Play p = AtStart().Do("tap Right");
		Assert.NotNull(Play.Find("StandChara5(Clone)"));
		p.Do("tap StandChara5", "wait 0.7");
		Assert.Null(Play.Find("StandChara5(Clone)"));
		Assert.True(Play.Shown("stage 5 talk 10"));
		p.Do(Play.Taps("TalkSet/Tap", 4));
		p.Do("tap Left", "tap Right");
		Assert.Null(Play.Find("StandChara5(Clone)"));
	}

	[Fact]
	public void MemoryCardFourFromNameplateAfterNormalEnd()
	{
		Play p = AtStart("NormalEnd=1").Do("tap Right", "tap Right", "tap R2V3Door", "tap R4V1Door/Nameplate", "tap Stg5MemoryCard");
		Assert.Contains("GalleryState=0,0,0,1,0,0,0", p.Saved);
		Assert.True(Play.Shown("hero line 5"));
		p.Do("tap MyTalkSet/Tap");
		Assert.NotNull(Play.Find("MemoryCard(Clone)"));
		Assert.Null(Play.Find("Stg5MemoryCard(Clone)"));
	}
}
