using UnityEngine;
using Xunit;

// Stage 2 played through the host from the stage select, as the player taps it.
public class Stg2Tests
{
	/// <summary>Stage select → stage 2, title fade, opening talk 1–8, Right to room 1 view 2 and talk 9–16.</summary>
	static Play AtPassage2(string strSaved = "")
	{
		return Play.AtStage(2, strSaved).Do(Play.Taps("Tap", 8)).Do("tap Right").Do(Play.Taps("Tap", 8));
	}

	/// <summary>From room 1 view 2: Right to view 3, the room door, the nameplate and the room key.</summary>
	static Play TakeRoomKey(Play p)
	{
		// The key pickup opens a hero talk, which callers close with MyTalkSet/Tap before going
		// on.
		return p.Do("tap Right", "tap R1V3Door", "tap Nameplate", "tap Stg2RoomKey");
	}

	[Fact]
	public void ClearThroughKeyStickAndStairDoorSavesAndStartsStage3()
	{
		Play p = TakeRoomKey(AtPassage2());
		// The key opens room 4, the bar in its interior becomes the stick, and the stick opens the
		// stair door with two taps, followed by 5 talk rows.
		p.Do("tap MyTalkSet/Tap", "tap IIRoomKey", "tap R4V1Door", "tap R4V1InteriorMove", "tap Stg2Bar", "tap MyTalkSet/Tap",
			"tap R5V1PassageMove", "tap IIStick", "tap Stg2StairDoor", "tap Stg2StairDoor").Do(Play.Taps("Tap", 5));
		Assert.NotNull(Play.Find("Bg13(Clone)"));
		Assert.Equal("stage 2 talk 32", Play.Text("TalkSet"));
		// The clear shows 1.2 s after the last row and saves ClearStgNum=2 straight away.
		p.Do("tap Tap", "wait 1.2");
		Assert.NotNull(Play.Find("GameClear(Clone)"));
		Assert.Contains("ClearStgNum=2", p.Saved);
		p.Do("wait 2", "tap TalkSet/Tap");
		// GameClear covers the talk, so a tap on it is logged as blocked.
		Assert.Contains("tap TalkSet/Tap: blocked by GameClear(Clone)", p.log);
		p.Do("tap GameClear", "wait 2");
		Assert.Equal("GameScene", Engine.strLoadedLevel);
		Assert.Equal(3, Play.Mng<AppMng>().iPPPlayingStgNum);
		Assert.NotNull(Play.Find("Title3(Clone)"));
	}

	[Fact]
	public void PickupsFillFirstFreeSlotSelectZoomAndLeaveWhenUsed()
	{
		Play p = TakeRoomKey(AtPassage2());
		// The first item slot sits at x = -246 and the second at -124, 122 apart; each pickup
		// takes the first free slot.
		Assert.Equal(-246, Play.Find("IIRoomKey(Clone)").transform.localPosition.x);
		Assert.NotNull(Play.Find("ZmItemRoomKey(Clone)"));
		Assert.Equal("hero line 3", Play.Text("MyTalkSet"));
		p.Do("tap MyTalkSet/Tap", "tap R4V1Meter", "tap Stg2ZmMterBall");
		Assert.Equal(-124, Play.Find("IIBall(Clone)").transform.localPosition.x);
		Assert.NotNull(Play.Find("ZmItemBall(Clone)"));
		Assert.Equal("hero line 9", Play.Text("MyTalkSet"));
		// One tap on an item icon moves the choice frame onto it without a zoom. A second tap
		// opens the item's zoom and its hero line.
		p.Do("tap MyTalkSet/Tap", "tap Center", "tap IIRoomKey");
		Assert.Equal(-246, Play.Find("IIChoiceBg(Clone)").transform.localPosition.x);
		Assert.Null(Play.Find("ZmItemRoomKey(Clone)"));
		p.Do("tap IIRoomKey");
		Assert.NotNull(Play.Find("ZmItemRoomKey(Clone)"));
		Assert.Equal("hero line 3", Play.Text("MyTalkSet"));
		p.Do("tap MyTalkSet/Tap");
		// Closing that talk also drops the selection frame and the zoom.
		Assert.Null(Play.Find("IIChoiceBg(Clone)"));
		Assert.Null(Play.Find("ZmItemRoomKey(Clone)"));
		p.Do("tap IIRoomKey", "tap R4V1Door");
		// Using the selected key on the door removes it from its slot. The stick then takes the
		// freed first slot at -246.
		Assert.Null(Play.Find("IIRoomKey(Clone)"));
		p.Do("tap R4V1InteriorMove", "tap Stg2Bar");
		Assert.Equal(-246, Play.Find("IIStick(Clone)").transform.localPosition.x);
		Assert.NotNull(Play.Find("ZmItemBar(Clone)"));
		Assert.Equal("hero line 7", Play.Text("MyTalkSet"));
	}

	[Fact]
	public void CupboardShakesThenShowsCatFromPassage2AndOpensClosesFromPassage3()
	{
		// The first cupboard tap only plays the chest sound and leaves the door sprite shut. After
		// 0.5 s a second tap opens it and shows the cat.
		Play p = AtPassage2().Do("tap R1V2Door", "tap R4V1Door", "tap R4V1InteriorMove", "tap Right", "tap R5V2CupboardDoor");
		Assert.Contains("Play SEChestClose", p.log);
		Assert.NotEqual("stg00_bg7_door2", Play.Find("R5V2CupboardDoor(Clone)").GetComponent<UISprite>().spriteName);
		Assert.Null(Play.Find("Stg2Cat(Clone)"));
		p.Do("wait 0.5", "tap R5V2CupboardDoor");
		Assert.Equal("stg00_bg7_door2", Play.Find("R5V2CupboardDoor(Clone)").GetComponent<UISprite>().spriteName);
		Assert.NotNull(Play.Find("Stg2Cat(Clone)"));
		// After the room key route the cupboard opens without the cat, and a further tap shuts it
		// again.
		TakeRoomKey(p.Do("tap Left", "tap R5V1PassageMove")).Do("tap MyTalkSet/Tap", "tap IIRoomKey", "tap R4V1Door",
			"tap R4V1InteriorMove", "tap Right", "tap R5V2CupboardDoor");
		Assert.Equal("stg00_bg7_door2", Play.Find("R5V2CupboardDoor(Clone)").GetComponent<UISprite>().spriteName);
		Assert.Null(Play.Find("Stg2Cat(Clone)"));
		p.Do("tap R5V2CupboardDoor");
		Assert.Equal("stg00_bg7_door1", Play.Find("R5V2CupboardDoor(Clone)").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void AyanaStandAfterTalk17StartsTalk21Once()
	{
		// Reading the 4 stair door rows and going Left brings out StandChara4. Tapping it starts
		// talk 21 within 0.7 s, and once that is read it does not come back.
		Play p = AtPassage2().Do("tap Right", "tap Stg2StairDoor").Do(Play.Taps("Tap", 4)).Do("tap Left");
		Assert.NotNull(Play.Find("StandChara4(Clone)"));
		p.Do("tap StandChara4", "wait 0.7");
		Assert.Null(Play.Find("StandChara4(Clone)"));
		Assert.Equal("stage 2 talk 21", Play.Text("TalkSet"));
		p.Do(Play.Taps("Tap", 6)).Do("tap Right", "tap Left");
		Assert.Null(Play.Find("StandChara4(Clone)"));
		Assert.Null(Play.Find("TalkSet(Clone)"));
	}

	[Fact]
	public void MemoryCard1InGrooveAfterNormalEndSavesGalleryAndIconReopensIt()
	{
		// With NormalEnd saved, the groove holds memory card 1, and taking it saves gallery entry
		// 1 at once.
		Play p = AtPassage2("NormalEnd=1").Do("tap R1V2Groove", "tap Stg2MemoryCard");
		Assert.Contains("GalleryState=1,0,0,0,0,0,0", p.Saved);
		Assert.NotNull(Play.Find("ZmItemMemoryCard(Clone)"));
		p.Do("tap MyTalkSet/Tap");
		Assert.Equal("memory get", Play.Find("MemoryGetText(Clone)").GetComponent<UILabel>().text);
		Assert.Null(Play.Find("ZmItemMemoryCard(Clone)"));
		// The MemoryCard icon reopens the zoom together with hero row 5.
		p.Do("tap MemoryCard");
		Assert.NotNull(Play.Find("ZmItemMemoryCard(Clone)"));
		Assert.Equal("hero line 5", Play.Text("MyTalkSet"));
	}
}
