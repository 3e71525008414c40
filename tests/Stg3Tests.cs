/*
 * Plays stage 3 from the stage select. ToBody chains the route up to the bathroom where the body
 * lies. The tests then check the order of sounds, the cut-in timing, the clear and the next stage,
 * the happy end reached with TrueEnd saved, and memory card 2 behind a wall crack.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Stage 3 played through the host: the clear, the happy end and memory card 2.
public class Stg3Tests
{
	/// <summary>RoomKey, Hammer and Spanner, the stair lock opened, talk 5 upstairs, the scream and
	/// talk 11, then into the apartment 2 bathroom where the body lies (before its cut-in).</summary>
	static Play ToBody(string strSaved)
	{
		// The spanner is set with three taps one second apart, and the stair lock takes three taps
		// before talk 5 shows.
		Play p = Play.AtStage(3, strSaved).Do(
			"tap Right", "tap R2V2Door", "tap R4V1Meter", "tap Stg3ZmRoomKey", "tap Tap", "tap Center",
			"tap IIRoomKey", "tap R4V1Door", "tap R4V1InteriorMove", "tap Right",
			"tap R5V2Veranda", "tap Stg3Hammer", "tap Tap", "tap Center", "tap Left", "tap R5V1PassageMove",
			"tap Right", "tap Right", "tap R3V1FireHydrantBtn", "tap R3V1ZmFireHydrant/Door", "tap Stg3ZmSpanner", "tap Tap",
			"tap Center", "tap Left",
			"tap IISpanner", "tap KeyLock", "tap IIHammer",
			"tap Stg3SetSpanner", "wait 1", "tap Stg3SetSpanner", "wait 1", "tap Stg3SetSpanner", "tap Tap",
			"tap R2StairDoorLock", "tap R2StairDoorLock", "tap R2StairDoorLock");
		Assert.True(Play.Shown("stage 3 talk 5"));
		// Six rows of talk 5, Center and a 1.1 s wait bring on the scream and talk 11.
		p.Do("tap Tap", "tap Tap", "tap Tap", "tap Tap", "tap Tap", "tap Tap", "tap Center", "wait 1.1");
		Assert.True(Play.Shown("stage 3 talk 11"));
		return p.Do("tap Tap", "tap Left", "tap R2V2Door", "tap R4V1Door", "tap R4V1InteriorMove", "tap Left");
	}

	[Fact]
	public void ClearSavesStage3AndClearButtonStartsStage4()
	{
		Play p = ToBody("");
		// The four sounds must come in this order: spanner, stair unlock, scream, then the look at
		// the body.
		Assert.Equal(new[] { "Play SESpanner", "Play SESDUnlock1", "Play SEHimei", "Play SEDeadLook" },
			p.log.Where(s => s == "Play SESpanner" || s == "Play SESDUnlock1" || s == "Play SEHimei" || s == "Play SEDeadLook"));
		// The cut-in is up within 1 s of entering and gone 1.1 s later, when talk 12 starts.
		p.Do("wait 1");
		Assert.NotNull(Play.Find("Stg3DeadCutIn(Clone)"));
		p.Do("wait 1.1");
		Assert.Null(Play.Find("Stg3DeadCutIn(Clone)"));
		Assert.True(Play.Shown("stage 3 talk 12"));
		p.Do("tap Tap", "tap Tap", "tap Tap", "tap Tap", "tap Right", "tap R5V1PassageMove", "tap Right", "tap R2StairDoorLock");
		Assert.True(Play.Shown("stage 3 talk 16"));
		// The clear shows 1.2 s after the last row, plays the clear music and saves ClearStgNum=3.
		p.Do("tap Tap", "tap Tap", "tap Tap", "tap Tap", "tap Tap", "wait 1.2");
		Assert.NotNull(Play.Find("GameClear(Clone)"));
		Assert.Contains("Play clear", p.log);
		Assert.Contains("ClearStgNum=3", p.Saved);
		p.Do("tap GameClear", "wait 2");
		Assert.Equal("GameScene", Engine.strLoadedLevel);
		Assert.NotNull(Play.MainPanel<Stg4>());
		Assert.Contains("PlayingStgNum=4", p.Saved);
	}

	[Fact]
	public void TenTapsOnBodyWithTrueEndLeadToHappyEndingAndTop()
	{
		// wait 2.1 covers the cut-in, and four taps finish talk 12.
		Play p = ToBody("TrueEnd=1").Do("wait 2.1", "tap Tap", "tap Tap", "tap Tap", "tap Tap");
		// With TrueEnd saved, each body tap opens a one-row talk. The tenth tap starts talk 21
		// instead, and by talk 23 the body has been removed.
		for (int i = 0; i < 9; i++) p.Do("tap Stg3Dead", "tap Tap");
		p.Do("tap Stg3Dead");
		Assert.True(Play.Shown("stage 3 talk 21"));
		p.Do("tap Tap");
		Assert.True(Play.Shown("stage 3 talk 22"));
		p.Do("tap Tap");
		Assert.True(Play.Shown("stage 3 talk 23"));
		Assert.Null(Play.Find("Stg3Dead(Clone)"));
		// The 21.5 s wait lets the happy ending play through to HappyMessage.
		p.Do("tap Tap", "tap Tap", "tap Tap", "tap Tap", "tap Tap", "tap Tap", "tap Tap", "wait 21.5");
		Assert.Contains("Play happyend", p.log);
		Assert.NotNull(Play.Find("HappyMessage"));
		p.Do("tap Top", "wait 2");
		Assert.Equal("TopScene", Engine.strLoadedLevel);
	}

	[Fact]
	public void FiveTapsOnApartment3WallCrackRevealMemoryCard2()
	{
		// Four crack taps reveal nothing. The fifth plays the wall sound and shows the card.
		Play p = Play.AtStage(3, "NormalEnd=1").Do("tap Right", "tap Right", "tap R2V3Door", "tap R4V1Door", "tap R4V1InteriorMove", "tap Right",
			"tap Stg3WallCrack", "tap Stg3WallCrack", "tap Stg3WallCrack", "tap Stg3WallCrack");
		Assert.Null(Play.Find("MemoryCard"));
		p.Do("tap Stg3WallCrack");
		Assert.Contains("Play SEKabe", p.log);
		p.Do("tap MemoryCard");
		// Memory card 2 sets the second gallery entry.
		Assert.Contains("GalleryState=0,1,0,0,0,0,0", p.Saved);
		p.Do("tap Tap");
		Assert.NotNull(Play.Find("MemoryGetText(Clone)"));
		Assert.NotNull(Play.Find("MemoryCard(Clone)"));
	}
}
