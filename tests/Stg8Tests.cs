/*
 * Plays stage 8 from the stage select with seven stages cleared. ToChoice runs the shared route to
 * the culprit choice. The tests then branch into the normal end, the true end and game over, and
 * also cover the photo items and the last memory card. Endings are checked through the music log,
 * the saved prefs and the final return to TopScene.
 */
using UnityEngine;
using Xunit;

// Stage 8 played through the host from the stage select, with 7 stages cleared.
public class Stg8Tests
{
	// The Pin from the groove zoom, 4274 on the stair lock, the door opened and passed into room 6,
	// then room 7 and its talk up to the culprit choice.
	static Play ToChoice(string strSaved = "")
	{
		Play p = Play.AtStage(8, strSaved).Do("tap R1V1Groove", "tap Stg8ZmPin", "tap Tap", "tap Center", "tap Right", "tap Right", "tap KeyLock");
		// Each dial steps by one and wraps mod 10. From 0, four Ups give 4, two give 2, three
		// Downs give 7 and four Ups give 4, making 4274.
		p.Do(Play.Taps("Up1", 4)).Do(Play.Taps("Up2", 2)).Do(Play.Taps("Down3", 3)).Do(Play.Taps("Up4", 4));
		p.Do("tap Stg8StairDoorLock", "tap Stg8StairDoorLock", "tap Stg8StairDoorLock", "tap Tap", "wait 2", "tap Tap");
		Assert.NotNull(Play.Find("Decision(Clone)"));
		return p;
	}

	[Fact]
	public void NormalEndWithPinAndCulprit3SavesNormalEndAndTopReturnsToTitle()
	{
		// Culprit 3 with the pin leads to the normal-end talk when Shadow is tapped in time.
		Play p = ToChoice().Do("tap IIPin", "tap Choice3", "tap Decision", "tap Shadow", "wait 4");
		Assert.Contains("Play kaiwabgm1", p.log);
		p.Do(Play.Taps("Tap", 33)).Do("wait 7.1", "wait 17.9");
		Assert.Contains("Play normalend", p.log);
		// NormalEnd is saved only after NormalMessage is tapped, not when the ending music starts.
		Assert.DoesNotContain("NormalEnd=1", p.Saved);
		p.Do("tap NormalMessage", "wait 1.2");
		Assert.Contains("NormalEnd=1", p.Saved);
		p.Do("tap Top", "wait 2");
		Assert.Equal("TopScene", Engine.strLoadedLevel);
	}

	[Fact]
	public void TrueEndWithCulprits3And9SavesTrueEndAndTopReturnsToTitle()
	{
		// Choosing 9 and then 3, with NormalEnd already saved, takes the true-end path and its
		// kaiwabgm2 music.
		Play p = ToChoice("NormalEnd=1").Do("tap IIPin", "tap Choice9", "tap Choice3", "tap Decision", "tap Shadow", "wait 4");
		p.Do(Play.Taps("Tap", 33)).Do("wait 9.5");
		Assert.Contains("Play kaiwabgm2", p.log);
		p.Do("tap Tap", "wait 1.1", "tap Tap", "wait 1.1").Do(Play.Taps("Tap", 8)).Do("wait 35.2");
		Assert.Contains("Play trueend", p.log);
		Assert.NotNull(Play.Find("TrueEnding(Clone)"));
		p.Do("tap TrueMessage", "wait 1.1");
		Assert.Contains("TrueEnd=1", p.Saved);
		p.Do("tap Top", "wait 2");
		Assert.Equal("TopScene", Engine.strLoadedLevel);
	}

	[Fact]
	public void WrongCulpritOrNoPinInTimeEndsInGameOver()
	{
		// A wrong culprit ends in game over within 2.9 s. So does tapping Shadow only after 4.1 s,
		// and in that case kaiwabgm1 never plays.
		Play p = ToChoice().Do("tap IIPin", "tap Choice5", "tap Decision", "wait 2.9");
		Assert.NotNull(Play.Find("GameOver(Clone)"));
		Assert.Contains("Play gameover", p.log);
		p = ToChoice().Do("tap IIPin", "tap Choice3", "tap Decision", "wait 4.1", "tap Shadow", "wait 2.8");
		Assert.NotNull(Play.Find("GameOver(Clone)"));
		Assert.DoesNotContain("Play kaiwabgm1", p.log);
	}

	[Fact]
	public void EachPhotoIsTakenAndItsBackShownFromItsIcon()
	{
		Play p = Play.AtStage(8).Do("tap R1V1Door", "tap R4V1Door", "tap R4V1InteriorMove", "tap Left", "tap Stg8Photo3", "tap Tap",
			"tap Right", "tap R5V1PassageMove", "tap Right", "tap R1V2Door", "tap R4V1Door", "tap R4V1InteriorMove",
			"tap Stg8Photo4", "tap Tap", "tap R5V1PassageMove", "tap Right", "tap R1V3Door", "tap R4V1Door",
			"tap R4V1InteriorMove", "tap Right", "tap Stg8Photo2", "tap Tap", "tap Left", "tap R5V1PassageMove",
			"tap Right", "tap R3V1DustChuteBtn", "tap Door", "tap Stg8ZmPhoto1", "tap Tap", "tap Center");
		for (int i = 1; i <= 4; i++)
		{
			// Two icon taps select the photo and then zoom it. Tapping the zoom flips it to its
			// back sprite, stg07_item_photoN_2, and the talk tap closes it.
			p.Do("tap IIPhoto" + i, "tap IIPhoto" + i, "tap ZmItemPhoto" + i);
			Assert.Equal("stg07_item_photo" + i + "_2", Play.Find("ZmItemPhoto" + i + "(Clone)").GetComponent<UISprite>().spriteName);
			p.Do("tap Tap");
			Assert.Null(Play.Find("ZmItemPhoto" + i + "(Clone)"));
		}
	}

	[Fact]
	public void NameplateInPassageView3GivesMemoryCard7AndGalleryBonus()
	{
		// Saved keys are joined with semicolons. With six entries set, memory card 7 fills the
		// last one and unlocks gallery icon 8.
		Play p = Play.AtStage(8, "NormalEnd=1;GalleryState=1,1,1,1,1,1,0").Do("tap Right", "tap Right", "tap R1V3Door", "tap Nameplate", "tap Stg8MemoryCard");
		Assert.Contains("GalleryState=1,1,1,1,1,1,1", p.Saved);
		p.Do("tap Tap");
		Assert.NotNull(Play.Find("MemoryGetText(Clone)"));
		p.Do("tap Title", "wait 2", "tap Gallery", "wait 2");
		Assert.NotNull(Play.Find("GalleryIcon8(Clone)"));
	}
}
