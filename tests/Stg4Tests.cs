using UnityEngine;
using Xunit;

// Stage 4 played from the stage select, as the player would.
public class Stg4Tests
{
	static readonly string[] Talk8 = Play.Taps("Tap", 8);
	// (1,1) groove key, then the room door opened with it from passage (1,2).
	static readonly string[] RoomKey = { "tap R1V1Groove", "tap ZmGrooveKey", "tap Tap", "tap Center", "tap Right", "tap R1V2Door", "tap IIRoomKey", "tap R4V1Door" };
	// Bathroom (5,3): drain the bath and take the stair key.
	static readonly string[] StairKey = { "tap R4V1InteriorMove", "tap Left", "tap Stg4BathWater", "wait 1.6", "tap Stg4BathKey", "tap Tap" };
	// Back to the corridor, the eye sent away, the pincers from the dust chute, the stair key broken in the lock.
	static readonly string[] KeyLock = { "tap Right", "tap R5V1PassageMove", "tap Right", "tap Right", "tap ElevatorEye", "tap Tap",
		"tap R3V1DustChuteBtn", "tap Door", "tap Stg4ZmPincers", "tap Tap", "tap Center", "tap Left", "tap IIStairKey", "tap KeyLock", "tap Tap" };

	static Play Start(string strSaved = "")
	{
		return Play.AtStage(4, strSaved).Do(Talk8);
	}

	static void ToGameOver(Play p)
	{
		p.Do("tap Left");
		Assert.NotNull(Play.Find("ElevatorEye(Clone)"));
		p.Do("tap Right", "wait 0.6", "tap Tap");
		Assert.NotNull(Play.Find("Stg4Assassin(Clone)"));
		p.Do("wait 1.1");
		Assert.NotNull(Play.Find("Blood(Clone)"));
		p.Do("wait 2.8");
		Assert.NotNull(Play.Find("GameOver(Clone)"));
		Assert.Contains("Play gameover", p.log);
	}

	[Fact]
	public void WalkthroughToTalk26ClearsAndStartsStage5()
	{
		Play p = Start().Do(RoomKey).Do(StairKey).Do(KeyLock)
			.Do("tap IIPincers", "tap Stg4KeyBreak", "tap Tap", "tap StairDoorLock", "tap StairDoorLock", "tap StairDoorLock")
			.Do(Play.Taps("Tap", 9)).Do("wait 1.1", "tap Tap", "tap Center", "tap Right");
		Assert.NotNull(Play.Find("Stg4ElevatorDoor(Clone)"));
		p.Do("wait 2.1");
		Assert.True(Play.Shown("stage 4 talk 22"));
		p.Do("tap Tap", "tap Tap", "tap Tap", "tap Tap", "tap Left", "tap StairDoorLock", "tap Tap", "tap Tap", "tap Tap", "tap Tap");
		Assert.True(Play.Shown("stage 4 talk 30"));
		p.Do("tap Tap", "wait 1.2");
		Assert.NotNull(Play.Find("GameClear(Clone)"));
		Assert.Contains("ClearStgNum=4", p.Saved);
		p.Do("tap GameClear", "wait 2");
		Assert.Equal("GameScene", Engine.strLoadedLevel);
		Assert.Equal(5, Play.Mng<AppMng>().iPPPlayingStgNum);
		Assert.NotNull(Play.Find("Title5(Clone)"));
	}

	[Fact]
	public void LeavingTheEyeKillsThenRetryOrTitle()
	{
		Play p = Start();
		ToGameOver(p);
		p.Do("tap Retry", "wait 2");
		Assert.Equal("GameScene", Engine.strLoadedLevel);
		Assert.NotNull(Play.Find("Title4(Clone)"));
		p.Do("wait 2.5").Do(Talk8);
		ToGameOver(p);
		p.Do("tap Title", "wait 2");
		Assert.Equal("TopScene", Engine.strLoadedLevel);
	}

	[Fact]
	public void MemoryCard3AfterNormalEnd()
	{
		Play p = Start("NormalEnd=1").Do("tap Left", "tap ElevatorEye", "tap Tap", "tap R3V1FireHydrantBtn", "tap Door", "tap Stg4ZmMemoryCard", "tap Tap");
		Assert.Contains("GalleryState=0,0,1,0,0,0,0", p.Saved);
		Assert.NotNull(Play.Find("MemoryGetText(Clone)"));
		Assert.NotNull(Play.Find("MemoryCard(Clone)"));
	}

	[Fact]
	public void CharacterRowAfterAHeroRowShowsTheName()
	{
		Play.AtStage(4);
		GameObject goCName = Play.Find("TalkSet(Clone)").transform.FindChild("Vibration").FindChild("CName").gameObject;
		Assert.False(goCName.activeSelf);
		// As a Next row's Tap goes on in the same talk, here to a character's row.
		GameObject.FindGameObjectWithTag("MainPanel").SendMessage("ctrlCharaTalkStart", new[] { "9" });
		Assert.True(goCName.activeSelf);
	}

	[Fact]
	public void UsedKeysAreNotPlacedAgain()
	{
		Play p = Start().Do(RoomKey).Do("tap Center", "tap Left", "tap R1V1Groove");
		Assert.NotNull(Play.Find("ZmGroove(Clone)"));
		Assert.Null(Play.Find("ZmGrooveKey(Clone)"));
		// The background the key's item view replaced is gone, not left under the new zoom.
		Assert.Single(Engine.Objects, go => go.name == "ZmBg(Clone)");
		p.Do("tap Center", "tap Right", "tap R1V2Door", "tap R4V1Door").Do(StairKey).Do(KeyLock)
			.Do("tap Left", "tap R1V2Door", "tap R4V1Door", "tap R4V1InteriorMove", "tap Left");
		Assert.NotNull(Play.Find("Stg4BathWater(Clone)"));
		Assert.Null(Play.Find("Stg4BathKey(Clone)"));
	}
}
