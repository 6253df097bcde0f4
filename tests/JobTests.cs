// One test for each job (J1 to J22 of the design), driven as the host drives the game.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test inherits Game's setup: a fresh PlayerPrefs file, statics as new, English LANG, ads
/// that finish, unpaid billing and sign-in that succeeds. Shown and saved coin counts are asserted
/// a factor of seven apart (1000 shown, 7000 saved).
/// </summary>
public class JobTests : Game
{
    [Fact]
    public void J01_LogoShowsItsTextPlaysItsSoundOnceAndLoadsPlayScene()
    {
        // Overrides the English LANG set by Game's constructor before the scene starts, so the
        // logo text asserted next is the Korean one.
        Environment.SetEnvironmentVariable("LANG", "ko_KR.UTF-8");
        Start("LogoScene");
        Assert.Equal("예제 스튜디오", Find<Text>("LogoText").text);
        AudioSource sound = Find<AudioSource>("LogoSound");
        // Pins the sound between 0.9 and 1.1 s: silent at 0.9, played once by 1.1, and still once
        // at 2.1, by which time PlayScene's GameManager exists and the main canvas is up.
        Wait(0.9f);
        Assert.Equal(0, sound.playCount);
        Wait(0.2f);
        Assert.Equal(1, sound.playCount);
        Assert.Null(GameObject.Find("GameManager"));
        Wait(1f);
        Assert.Equal(1, sound.playCount);
        Assert.NotNull(GameObject.Find("GameManager"));
        Assert.True(UIManager.staticGameMainCanvas.enabled);
    }

    [Fact]
    public void J02_FirstStartSeedsCoinsAppliesSavedSettingsAndTalks()
    {
        // Prefs written before Start land in the fresh file Game chose, so the first read sees
        // them: sound off (0), SexOption 0 (the woman mark, as J09 also shows) and Korean.
        PlayerPrefs.SetInt("soundOption", 0);
        PlayerPrefs.SetInt("SexOption", 0);
        PlayerPrefs.SetString("systemLanguage", "Korean");
        PlayerPrefs.Save();
        Start();
        // The first start seeds 1000 shown coins, saved as 7000, and no best score.
        Assert.Equal("1000", Coins);
        Assert.Equal(7000, SavedUser().userCoin);
        Assert.Equal(0, SavedUser().bestScoreValue);
        Assert.True(SoundManager.efxStaticSource.mute && SoundManager.voiceStaticSource.mute && SoundManager.bgmStaticSource.mute);
        Assert.NotNull(GameObject.Find("SoundOffIcon"));
        Assert.True(UIManager.staticWomanCheckImag.GetComponent<Image>().enabled);
        Assert.Equal("KOR", Find<Text>("LanguageText").text);
        Assert.Contains("GameMainCanvas: [ShopButton]", Screen);

        // Nine idle seconds with no touch: the first character stays at the origin, the effect
        // source has played three times and the bubble holds one of the three Korean main-screen
        // lines.
        Wait(9f);
        Assert.Equal(Vector3.zero, GameManager.character1Trans.position);
        Assert.Equal(3, SoundManager.efxStaticSource.playCount);
        Assert.Contains(Find<TextMesh>("DialogueText").text, new[] { "나는 큐피드!", "나를 맞혀 봐!", "화면을 탭해서 쏘세요!" });
    }

    [Fact]
    public void J03_KeyAFiresTheShotAndAHitScoresDropsTheCharacterAndPaysTwoCoins()
    {
        Start();
        Wait(0.5f);
        // Key A fires like a screen touch; the half second before and after lets the shot reach
        // the standing character.
        Phone.Key(KeyCode.A);
        Wait(0.5f);
        // The score text shows 1 while FirstHit and the saved best hold 7, the same factor of
        // seven as the coins.
        Assert.Equal("1", UIManager.staticScoreText.text);
        Assert.True(UIManager.staticInGameScoreCanvas.enabled);
        Assert.Same(GameManager.character1Trans, GameManager.shot1Trans.parent);
        Assert.Equal(1f, GameManager.character1Rig.gravityScale);
        Assert.True(ParticleManager.particleOBJRig_0.velocity.y > 0);

        // After 2.5 s more, the hit character has fallen past -5 units per second, 2 coins shown
        // (14 saved) are paid, and the second character is moving within x of ±3.
        Wait(2.5f);
        Assert.True(GameManager.character1Rig.velocity.y < -5f);
        Assert.Equal("1002", Coins);
        Assert.Equal(7014, SavedUser().userCoin);
        Assert.Equal(7, SavedUser().bestScoreValue);
        Assert.True(VariableManager.character2MoveState);
        Assert.InRange(GameManager.character2Trans.position.x, -3f, 3f);
    }

    [Fact]
    public void J04_AMissOpensTheContinueCountdownThenGameOver()
    {
        Start();
        FirstHit();
        // Miss returns once play has left inGame; the countdown canvas then gives way to game over
        // within 2.1 s.
        Miss();
        Assert.Equal(VariableManager.eGameState.continueState, VariableManager.gameState);
        Assert.True(UIManager.staticContinueCanvas.enabled);
        Wait(2.1f);
        Assert.False(UIManager.staticContinueCanvas.enabled);
        Assert.True(UIManager.staticGameOverCanvas.enabled);
    }

    [Fact]
    public void J05_ContinueWithTheAdResumesPlayWithTheShotBack()
    {
        Start();
        FirstHit();
        Miss();
        // Game's setup makes the ad finish, so after OK play resumes within 0.1 s, with the second
        // shot back at its start position and the continue flag cleared.
        Tap("ContinueButton");
        Assert.Equal(GameStringManager.staticPurchaseAdsConfirmPopup, UIManager.staticPurchasePopupText.text);
        Tap("PurchaseOKButton");
        Wait(0.1f);
        Assert.Equal(VariableManager.eGameState.inGame, VariableManager.gameState);
        Assert.False(UIManager.staticContinueCanvas.enabled);
        Assert.Equal(VariableManager.shotPosition, GameManager.shot2Trans.position);
        Assert.False(VariableManager.GameContinueState);
    }

    [Fact]
    public void J06_RetryReturnsToTheMainCanvasWithScoreZeroAndAWhiteFlash()
    {
        Start();
        PlayToGameOver();
        Tap("RetryButton");
        // 0.1 s after Retry the flash alpha is between 0.3 and 0.5; 1.3 s later it is under 0.01.
        Wait(0.1f);
        Assert.True(UIManager.staticGameMainCanvas.enabled);
        Assert.False(UIManager.staticGameOverCanvas.enabled);
        Assert.Equal(0, VariableManager.scoreValue);
        Assert.InRange(Find<Image>("WhiteEffectImage").color.a, 0.3f, 0.5f);
        Wait(1.3f);
        Assert.True(Find<Image>("WhiteEffectImage").color.a < 0.01f);
    }

    [Fact]
    public void J07_OutfitShopBuysChoosesAndRefuses()
    {
        Start();
        Tap("ShopButton");
        Assert.True(UIManager.staticShopPopupCanvas.enabled);
        // The Boxing outfit costs 150 shown (1000 to 850, 7000 to 5950 saved). It is owned at once
        // but worn only after 0.8 s.
        Tap("Item_Boxing");
        Assert.Equal(GameStringManager.staticPurchaseConfirmPopup, UIManager.staticPurchasePopupText.text);
        Tap("PurchaseOKButton");
        Assert.Equal("850", Coins);
        Assert.Equal(5950, SavedUser().userCoin);
        Assert.True(ShopDataManager.userShopCharacterData[1].haveCheck);
        Assert.False(Find<ShopCharacterButton>("Item_Boxing").useCheck);
        Wait(0.8f);
        Assert.True(Find<ShopCharacterButton>("Item_Boxing").useCheck);
        Assert.Equal(1, VariableManager.dialogueShopCharacterValue);

        // Choosing an owned outfit needs no popup and moves the use mark at once. ToyFigures costs
        // more than the 850 left, so the not-enough-coins text shows instead.
        Tap("Item_CupidArrow");
        Assert.True(Find<ShopCharacterButton>("Item_CupidArrow").useCheck);
        Assert.False(Find<ShopCharacterButton>("Item_Boxing").useCheck);
        Tap("Item_ToyFigures");
        Assert.Equal(GameStringManager.staticNotEnoughCoinPopup, UIManager.staticPurchasePopupText.text);
        Tap("PurchaseCloseButton");
        // The sound control button is active again once the shop closes.
        Tap("ShopCloseButton");
        Assert.False(UIManager.staticShopPopupCanvas.enabled);
        Assert.True(UIManager.staticSoundControlButton.activeSelf);
    }

    [Fact]
    public void J08_FaceShopBuysAndChoosesEyesAndHair()
    {
        Start();
        Tap("FaceShopButton");
        // Eyes 2 and hair 3 cost 260 shown together (1000 to 740). Each needs its own OK and 0.8 s
        // before it is worn.
        Tap("Item_ManEyes_2");
        Tap("PurchaseOKButton");
        Wait(0.8f);
        Tap("Item_ManHair_3");
        Tap("PurchaseOKButton");
        Wait(0.8f);
        Assert.Equal("740", Coins);
        Assert.Equal("ManEyes_2_Eyes", VariableManager.eyesBaseSprite.name);
        Assert.Equal("ManHair_3_Hair", Find<SpriteRenderer>("Hair").sprite.name);
        // Data indexes are zero-based: hair 3 is index 2 and eyes 1 is value 0.
        Assert.True(FaceShopDataManager.userCharacterHairData[2].useCheck);

        // An owned item changes the chosen eyes and the preview at once, with no purchase popup.
        Tap("Item_ManEyes_1");
        Assert.Equal(0, VariableManager.eyesCharacterValue);
        Assert.Equal("ManEyes_1_Eyes", Find<Image>("PreviewEyes").sprite.name);
        Tap("FaceShopCloseButton");
        Assert.False(UIManager.staticFaceShopPopupCanvas.enabled);
    }

    [Fact]
    public void J09_GenderSwitchChangesMarksFacesListsAndResetsEyesAndHair()
    {
        Start();
        Tap("FaceShopButton");
        // SexOption is saved as 0 for woman and 1 for man. Switching swaps the face, eyes and hair
        // objects, puts item 1 of the new gender's eyes and hair in use and clears the old first
        // eyes entry.
        Tap("WomanButton");
        Assert.Equal(0, Saved("SexOption").GetInt32());
        Assert.True(UIManager.staticWomanCheckImag.GetComponent<Image>().enabled);
        Assert.False(UIManager.staticManCheckImag.GetComponent<Image>().enabled);
        Assert.Equal("Face_Woman", Find<SpriteRenderer>("Face").sprite.name);
        Assert.False(UIManager.staticEyesMan.activeSelf);
        Assert.True(UIManager.staticHairWoman.activeSelf);
        Assert.True(Find<ShopCharacterButton>("Item_WomanEyes_1").useCheck);
        Assert.True(Find<ShopCharacterButton>("Item_WomanHair_1").useCheck);
        Assert.False(FaceShopDataManager.userCharacterEyesData[0].useCheck);

        Tap("ManButton");
        Assert.Equal(1, Saved("SexOption").GetInt32());
        Assert.Equal("Face_Man", Find<SpriteRenderer>("Face").sprite.name);
        Assert.True(Find<ShopCharacterButton>("Item_ManEyes_1").useCheck);
    }

    [Fact]
    public void J10_SoundButtonTogglesSavesMutesAndSwapsIcons()
    {
        Start();
        // soundOption 0 is off and 1 is on. GameObject.Find sees only active objects, so the Find
        // checks show which icon is active.
        Tap("SoundButton");
        Assert.Equal(0, Saved("soundOption").GetInt32());
        Assert.True(SoundManager.efxStaticSource.mute && SoundManager.voiceStaticSource.mute && SoundManager.bgmStaticSource.mute);
        Assert.NotNull(GameObject.Find("SoundOffIcon"));
        Assert.Null(GameObject.Find("SoundOnIcon"));
        Tap("SoundButton");
        Assert.Equal(1, Saved("soundOption").GetInt32());
        Assert.False(SoundManager.efxStaticSource.mute || SoundManager.voiceStaticSource.mute || SoundManager.bgmStaticSource.mute);
        Assert.NotNull(GameObject.Find("SoundOnIcon"));
    }

    [Fact]
    public void J11_LanguageButtonSwitchesPopupCloudAndDialogueTexts()
    {
        Start();
        Assert.Equal("ENG", Find<Text>("LanguageText").text);
        // Each tap toggles between English and Korean, saved as the language name, and re-texts
        // the quit popup, the cloud text and the main-screen dialogue lines.
        Tap("LanguageButton");
        Assert.Equal("KOR", Find<Text>("LanguageText").text);
        Assert.Equal("Korean", Saved("systemLanguage").GetString());
        Assert.Equal("게임을 종료할까요?", GameStringManager.staticQuitPopup);
        Assert.Equal("클라우드에 저장할까요?", Find<Text>("CloudSaveText").text);
        Assert.Contains(Find<TextMesh>("DialogueText").text, DialogueManager.mainStateTextStatic);
        Assert.Contains("나를 맞혀 봐!", DialogueManager.mainStateTextStatic);
        Tap("LanguageButton");
        Assert.Equal("English", Saved("systemLanguage").GetString());
        Assert.Equal("Save to the cloud?", Find<Text>("CloudSaveText").text);
    }

    [Fact]
    public void J12_ShareFlashesCapturesAndOpensTheShareSheetWhileMuted()
    {
        Start();
        PlayToGameOver();
        // Share plays the camera clip on the voice source and flashes white on the next frame. It
        // mutes all three sources by 0.58 s, then by 0.88 s hands a 1920×1080 capture and the
        // share text to GeneralShare.
        Tap("ShareButton");
        Assert.Equal("effect_camera", SoundManager.voiceStaticSource.clip.name);
        Phone.RunFrame();
        Assert.True(Find<Image>("WhiteEffectImage").color.a > 0.3f);
        Wait(0.58f);
        Assert.True(SoundManager.efxStaticSource.mute && SoundManager.voiceStaticSource.mute && SoundManager.bgmStaticSource.mute);
        Wait(0.3f);
        Assert.Equal(GameStringManager.staticShareText, GeneralShare.LastText);
        Assert.Equal((1920, 1080), (GeneralShare.LastImage.width, GeneralShare.LastImage.height));
        // The stub's ReadPixels logs an error on reads past the render texture, so an empty error
        // list shows the capture stayed within it.
        Assert.Empty(Phone.Errors);
        Assert.Contains("Check out my score! #MyGameApp | 1920 x 1080", output.ToString());
        // Only the effect and music sources are checked as unmuted again.
        Assert.False(SoundManager.efxStaticSource.mute || SoundManager.bgmStaticSource.mute);
    }

    [Fact]
    public void J13_CloudSaveThenLoadOnAFreshStartBringsTheCoinsBack()
    {
        Start();
        Tap("ShopButton");
        Tap("Item_Boxing");
        Tap("PurchaseOKButton");
        Tap("ShopCloseButton");
        // The save happens at 850 coins, after the Boxing purchase, and the confirm popup shows
        // the base text and that coin value.
        Tap("CloudSaveButton");
        Assert.Contains("CloudPopupCanvas: Save to the cloud? | [CloudOKButton]", Screen);
        Tap("CloudOKButton");
        Assert.True(GooglePlayGamesManager.staticBaseText.activeSelf);
        Assert.Equal("850", Find<Text>("CloudCoinValueText").text);
        Tap("CloudConfirmOKButton");
        Assert.False(GooglePlayGamesManager.staticCloudPopupCanvas.enabled || GooglePlayGamesManager.staticCloudConfirmPopupCanvas.enabled);

        // A fresh restart deletes the PlayerPrefs file and resets statics, so the seeded 1000
        // shows until the cloud load brings back 850 shown and 5950 saved.
        Restart(fresh: true);
        Assert.Equal("1000", Coins);
        Tap("CloudLoadButton");
        Tap("CloudOKButton");
        Assert.True(GooglePlayGamesManager.staticBaseText.activeSelf);
        Assert.Equal("850", Coins);
        Assert.Equal("850", Find<Text>("CloudCoinValueText").text);
        Assert.Equal(5950, SavedUser().userCoin);
    }

    [Fact]
    public void J14_AchievementAndLeaderboardButtonsShowAndGameOverReports()
    {
        Start();
        Tap("AchievementButton");
        Assert.Contains("achievements shown", output.ToString());
        PlayToGameOver();
        // Game over reports the shown score 1 and an achievement at 100 percent. The lists fill
        // only while signed in, and sign-in succeeds under Game's setup.
        Assert.Contains(Social.ReportedScores, report => report.score == 1);
        Assert.Contains(Social.ReportedAchievements, report => report.progress == 100.0);
        Tap("LeaderboardButton");
        Assert.Contains("leaderboard shown", output.ToString());
    }

    [Fact]
    public void J15_BonusButtonPlaysAnAdAddsFiftyCoinsAndHidesItself()
    {
        Start();
        PlayToGameOver();
        // The bonus button is checked one second after game over. Its finished ad adds 350 saved
        // (50 shown), sets the bonus text and hides the button.
        Wait(1f);
        int coins = VariableManager.coinValue;
        Assert.True(UIManager.staticBonusCoinButton.activeSelf);
        Tap("BonusCoinButton");
        Wait(0.1f);
        Assert.Equal(coins + 350, SavedUser().userCoin);
        Assert.Equal(((coins + 350) / 7).ToString(), Coins);
        Assert.Equal(GameStringManager.staticBonusCoinPopup, UIManager.staticPurchasePopupText.text);
        Assert.False(UIManager.staticBonusCoinButton.activeSelf);
    }

    [Fact]
    public void J16_PleaseAdsPopupAsksOnTheChosenReturnAndPaysFifty()
    {
        Start();
        // Each of the PleaseAdsShowCount rounds ends with game over and Retry. The popup stays
        // closed until after the last one, and its OK adds 350 to the stored coin value.
        for (int round = 1; round <= PleaseAdsPopupManager.PleaseAdsShowCount; round++)
        {
            Assert.False(UIManager.staticPleaseAdsPopupCanvas.enabled);
            PlayToGameOver();
            Tap("RetryButton");
        }
        Assert.True(UIManager.staticPleaseAdsPopupCanvas.enabled);
        Assert.Equal(GameStringManager.staticPleaseAdsText, Find<Text>("PleaseAdsText").text);
        int coins = VariableManager.coinValue;
        Tap("PleaseAdsOKButton");
        Wait(0.1f);
        Assert.False(UIManager.staticPleaseAdsPopupCanvas.enabled);
        Assert.Equal(coins + 350, VariableManager.coinValue);
    }

    [Fact]
    public void J17_BuyingCoinsEndsUnpaidWithTheCancelText()
    {
        Start();
        Tap("BuyCoinButton");
        Assert.Equal(GameStringManager.staticPurchaseCoinPopup, UIManager.staticPurchasePopupText.text);
        // Billing answers unpaid by default and only on a later frame. One frame after OK the
        // state popup shows its base text with no OK button; 0.1 s later the cancel text and OK
        // button replace it, with coins still 1000.
        Tap("PurchaseOKButton");
        Phone.RunFrame();
        Assert.True(Find<InAppPurchaser>("InAppPurchaser").InAppStatePopupCanvas.enabled);
        Assert.NotNull(GameObject.Find("InAppBaseText"));
        Assert.Null(GameObject.Find("InAppOKButton"));
        Wait(0.1f);
        Assert.Equal(GameStringManager.staticInAppPurchaserCancelText, Find<Text>("InAppCancelText").text);
        Assert.Null(GameObject.Find("InAppBaseText"));
        Assert.Equal("1000", Coins);
        Tap("InAppOKButton");
        Assert.False(Find<InAppPurchaser>("InAppPurchaser").InAppStatePopupCanvas.enabled);
    }

    [Fact]
    public void J18_ThirdCountedGameOverWithANewBestAsksForAReview()
    {
        // A seeded count of 2 becomes 3 at this first game over, whose score is also a new best,
        // so the review popup opens and its OK opens the store URL.
        PlayerPrefs.SetInt("reviewTimingCount", 2);
        PlayerPrefs.Save();
        Start();
        PlayToGameOver();
        Assert.Equal(3, Saved("reviewTimingCount").GetInt32());
        Assert.True(UIManager.staticPurchasePopupCanvas.enabled);
        Assert.Equal(GameStringManager.staticReviewPopup, UIManager.staticPurchasePopupText.text);
        Tap("PurchaseOKButton");
        Assert.Equal(new[] { "market://details?id=com.examplestudio.app" }, Phone.OpenedUrls);
    }

    [Fact]
    public void J19_EscapeClosesThePopupThenAsksToQuit()
    {
        Start();
        Tap("ShopButton");
        // The first Escape closes the open shop. After 0.6 s a second Escape, with no popup open,
        // puts up the quit question, and OK sets QuitRequested.
        Phone.Key(KeyCode.Escape);
        Assert.False(UIManager.staticShopPopupCanvas.enabled);
        Wait(0.6f);
        Phone.Key(KeyCode.Escape);
        Assert.Equal(GameStringManager.staticQuitPopup, UIManager.staticPurchasePopupText.text);
        Tap("PurchaseOKButton");
        Assert.True(Phone.QuitRequested);
    }

    [Fact]
    public void J20_ButtonsShrinkWhilePressedAndTheButtonSetClosesOnAScreenChange()
    {
        Start();
        GameObject shop = GameObject.Find("ShopButton");
        EventTrigger trigger = shop.GetComponent<EventTrigger>();
        // The pointer events are fired straight into the trigger's entries. Held for 0.1 s, the
        // scale is 0.95 to the fourth power (about 0.8145, to four places); pointer-up puts it
        // back to 1 at once.
        trigger.triggers.First(e => e.eventID == EventTriggerType.PointerDown).callback.Invoke(new BaseEventData(EventSystem.current));
        Wait(0.1f);
        Assert.Equal(Math.Pow(0.95, 4), shop.transform.localScale.x, 4);
        trigger.triggers.First(e => e.eventID == EventTriggerType.PointerUp).callback.Invoke(new BaseEventData(EventSystem.current));
        Assert.Equal(1f, shop.transform.localScale.x);

        Tap("FacebookButton");
        Assert.Equal(new[] { "https://m.facebook.com/example-page/" }, Phone.OpenedUrls);
        Animation buttonSet = Find<Animation>("ButtonSet");
        // Taps alternate the open and close clips, and the third leaves the set open. The first
        // hit then closes it with the close clip.
        Tap("ButtonSetButton");
        Assert.Equal("ButtonOpenAni", buttonSet.lastPlayedClip);
        Tap("ButtonSetButton");
        Assert.Equal("ButtonCloseAni", buttonSet.lastPlayedClip);
        Tap("ButtonSetButton");
        Assert.True(VariableManager.buttonSetOpen);
        FirstHit();
        Assert.False(VariableManager.buttonSetOpen);
        Assert.Equal("ButtonCloseAni", buttonSet.lastPlayedClip);
    }

    [Fact]
    public void J21_FacesFollowTheChosenOutfitAndTheEyesBlink()
    {
        Start();
        SpriteRenderer eyes = FaceExpressionControll.staticCharacter1EyesBase.GetComponent<SpriteRenderer>();
        // The blink runs Blink_Man_1 at start, Blink_Man_2 by 0.06 s and the open eyes by 0.2 s.
        Assert.Equal("Blink_Man_1", eyes.sprite.name);
        Wait(0.06f);
        Assert.Equal("Blink_Man_2", eyes.sprite.name);
        Wait(0.14f);
        Assert.Equal("ManEyes_1_Eyes", eyes.sprite.name);

        Tap("ShopButton");
        Tap("Item_Boxing");
        Tap("PurchaseOKButton");
        Wait(0.8f);
        Tap("ShopCloseButton");
        // With Boxing worn, a hit hides the first character's base eyes and shows Boxing hit eyes
        // and mouth. The miss gives the second character the Boxing game-over faces, and after
        // Retry its base eyes, hidden effect and base mouth are back.
        FirstHit();
        Assert.False(eyes.enabled);
        Assert.Equal("Boxing_HitEyes", FaceExpressionControll.staticCharacter1EyesEffect.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Boxing_HitMouth", FaceExpressionControll.staticCharacter1Mouse.GetComponent<SpriteRenderer>().sprite.name);
        Miss();
        Assert.Equal("Boxing_OverEyes", FaceExpressionControll.staticCharacter2EyesEffect.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Boxing_OverMouth", FaceExpressionControll.staticCharacter2Mouse.GetComponent<SpriteRenderer>().sprite.name);
        Wait(2.1f);
        Tap("RetryButton");
        Assert.True(FaceExpressionControll.staticCharacter2EyesBase.GetComponent<SpriteRenderer>().enabled);
        Assert.False(FaceExpressionControll.staticCharacter2EyesEffect.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal("Mouth_Base", FaceExpressionControll.staticCharacter2Mouse.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void J22_CoinsBestScoreItemsAndSettingsSurviveARestart()
    {
        Start();
        Tap("ShopButton");
        Tap("Item_Boxing");
        Tap("PurchaseOKButton");
        Wait(0.8f);
        Tap("ShopCloseButton");
        Tap("FaceShopButton");
        Tap("WomanButton");
        Tap("Item_WomanEyes_2");
        Tap("PurchaseOKButton");
        Wait(0.8f);
        Tap("Item_WomanHair_3");
        Tap("PurchaseOKButton");
        Wait(0.8f);
        Tap("FaceShopCloseButton");
        Tap("SoundButton");
        Tap("LanguageButton");
        FirstHit();
        Wait(2.5f);
        // Taking 150 for Boxing (J07) and 2 for the hit (J03), the woman eyes 2 and hair 3 account
        // for 600 of the drop from 1000 to 252.
        Assert.Equal("252", Coins);

        // Restart copies the PlayerPrefs file and resets statics, so what follows comes back from
        // saved data: coins, best 7, the worn outfit, the woman gender with her eyes and hair,
        // sound off and Korean.
        Restart();
        Assert.Equal("252", Coins);
        Assert.Equal(7, VariableManager.bestScoreValue);
        Assert.True(Find<ShopCharacterButton>("Item_Boxing").useCheck);
        Assert.Equal(1, VariableManager.shopCharacterValue);
        Assert.False(VariableManager.sexMan);
        Assert.Equal("WomanEyes_2_Eyes", VariableManager.eyesBaseSprite.name);
        Assert.Equal("WomanHair_3_Hair", Find<SpriteRenderer>("Hair").sprite.name);
        Assert.True(SoundManager.efxStaticSource.mute);
        Assert.Equal("KOR", Find<Text>("LanguageText").text);
    }
}
