using UnityEngine;
using Xunit;

// Stage 6 played through the host, as the player taps it.
public class Stg6Tests
{
	/// <summary>From the top to stage 6: talk 6, RoomKey and Ax, the room door from passage view 2,
	/// the veranda wall broken with the Ax and crossed once (passage view 3, R5V4).</summary>
	static Play CrossVeranda(string strSaved = "")
	{
		Play p = Play.AtStage(6, strSaved).Do("tap Right", "tap Tap", "tap Tap", "tap Tap", "tap Stg6RoomKey", "tap Tap",
			"tap Left", "tap R1V1Door", "tap R4V1Door", "tap R4V1InteriorMove", "tap Stg6Ax", "tap Tap",
			"tap R5V1PassageMove", "tap Right", "tap R1V2Door", "tap IIRoomKey", "tap R4V1Door", "tap R4V1InteriorMove",
			"tap Right", "tap R5V2Veranda", "tap IIAx", "tap Stg6VerandaBreak", "wait 0.6", "tap Stg6VerandaBreak", "wait 0.1");
		return p;
	}

	/// <summary>R5V4 to R5V1 and through the passage (to R1V3 from passage view 3, to R1V2 from 2).</summary>
	static readonly string[] strArrToPassage = { "tap Center", "tap Left", "tap R5V1PassageMove" };

	static void NoMissedTap(Play p)
	{
		Assert.DoesNotContain(p.log, s => s.EndsWith(": nothing to tap") || s.Contains(": blocked by "));
	}

	[Fact]
	public void ClearSavesStage6AndClearButtonStartsStage7()
	{
		Play p = CrossVeranda();
		// One wall after the crossing, with its crack shown (no old wall left under it).
		Assert.Single(Engine.Objects, go => go.name == "Stg6VerandaBreak(Clone)");
		Assert.True(Play.Find("Stg6VerandaBreak(Clone)").transform.FindChild("Break").gameObject.activeSelf);
		Assert.Single(Engine.Objects, go => go.name == "Stg6VerandaMove(Clone)");

		p.Do(strArrToPassage).Do("tap KeyLock", "tap StairDoorLock", "tap StairDoorLock", "tap StairDoorLock");
		Assert.NotNull(Play.Find("Bg13(Clone)"));
		Assert.Equal("stage 6 talk 9", Play.Text("TalkSet"));
		p.Do("tap Tap", "tap Tap", "tap Tap", "tap Tap", "tap Tap", "tap Center",
			"tap R1V3Door", "tap R4V1Door", "tap R4V1InteriorMove", "tap Right", "tap R5V2Veranda", "tap Stg6VerandaBreak")
			.Do(strArrToPassage).Do("tap Right", "tap R3V1DustChuteBtn", "tap Door", "wait 1.1");
		Assert.NotNull(Play.Find("Stg6DeadCutIn1(Clone)"));
		p.Do("wait 1.1");
		Assert.NotNull(Play.Find("Stg6ZmDead1(Clone)"));
		Assert.Equal("stage 6 talk 14", Play.Text("TalkSet"));
		p.Do("tap Tap", "tap Tap", "tap Center", "tap Left", "tap R1V2Door", "tap R4V1Door", "tap R4V1InteriorMove",
			"tap Right", "tap R5V2Veranda", "tap Stg6VerandaBreak").Do(strArrToPassage).Do("tap StairDoorLock", "wait 2.6");
		Assert.NotNull(Play.Find("Stg6Dead2(Clone)"));
		Assert.Equal("stage 6 talk 16", Play.Text("TalkSet"));
		p.Do("tap Tap", "tap Tap", "tap Tap", "wait 1.2");
		Assert.Contains("ClearStgNum=6", p.Saved);
		Assert.Contains("Play clear", p.log);
		p.Do("tap GameClear", "wait 2", "wait 0.1");
		Assert.Equal("GameScene", Engine.strLoadedLevel);
		Assert.Contains("PlayingStgNum=7", p.Saved);
		Assert.NotNull(Play.Find("Title7(Clone)"));
		NoMissedTap(p);
	}

	[Fact]
	public void MemoryCard5FromPassageView3SavesGalleryState5()
	{
		Play p = CrossVeranda("NormalEnd=1").Do("tap Center", "tap R5V2CupboardDoor", "tap Stg6MemoryCard", "tap Tap");
		Assert.Contains("GalleryState=0,0,0,0,1,0,0", p.Saved);
		Assert.NotNull(Play.Find("MemoryGetText(Clone)"));
		Assert.Null(Play.Find("Stg6MemoryCard(Clone)"));
		NoMissedTap(p);
	}
}
