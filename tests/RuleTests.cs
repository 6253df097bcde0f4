// The rules, branches and error paths that the jobs rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Xunit;

public class RuleTests : Game
{
    /// <summary>
    /// Serializes any object with BinaryFormatter and returns it as Base64, the string form these
    /// tests store in PlayerPrefs and pass to the save-data loaders.
    /// </summary>
    static string Encode(object data)
    {
        var stream = new MemoryStream();
        new BinaryFormatter().Serialize(stream, data);
        return Convert.ToBase64String(stream.ToArray());
    }

    [Fact]
    public void SaveDataLoadersRefuseForeignTypesAndExtendShortLists()
    {
        Start();
        // A List<string> is not the type the user-base loader expects, so loading it must throw
        // SerializationException rather than accept the data.
        string foreign = Encode(new List<string> { "coins" });
        Assert.Throws<SerializationException>(() => GameManager.ShowLoadUserBaseData(foreign));

        // The foreign hair data makes the restart log a SerializationException to Phone.Errors,
        // which the test checks and then clears. The eyes data is a valid but short list of 18
        // entries, with only index 1 owned and in use.
        PlayerPrefs.SetString("userCharacterHairData", foreign);
        PlayerPrefs.SetString("userCharacterEyesData", Encode(Enumerable.Range(0, 18)
            .Select(i => new FaceShopDataManager.CharacterEyesData { haveCheck = i == 1, useCheck = i == 1 }).ToList()));
        PlayerPrefs.Save();
        Restart();
        Assert.Contains(Phone.Errors, error => error.StartsWith("System.Runtime.Serialization.SerializationException"));
        Phone.Errors.Clear();
        // The 18 saved entries are extended to 20. Saved entries keep their stored price, so index
        // 17 stays 0. Added entries are expected to cost 100 plus 20 per index, so index 19 costs
        // 100 + 380 = 480.
        Assert.Equal(20, FaceShopDataManager.userCharacterEyesData.Count);
        Assert.Equal(0, FaceShopDataManager.userCharacterEyesData[17].purchasePrice);
        Assert.Equal(100 + 20 * 19, FaceShopDataManager.userCharacterEyesData[19].purchasePrice);
        // The in-use flag on saved entry 1 carries through to the selected eyes value.
        Assert.Equal(1, VariableManager.eyesCharacterValue);
    }

    [Fact]
    public void TooFewCoinsOpenTheNotEnoughPopupAndOkTakesNothing()
    {
        Start();
        Tap("ShopButton");
        Tap("Item_ToyFigures");
        Assert.Equal(GameStringManager.staticNotEnoughCoinPopup, UIManager.staticPurchasePopupText.text);
        Tap("PurchaseOKButton");
        Assert.Equal("1000", Coins);
        // In both coin tests, the saved coin figure is seven times the displayed count: 1000 shown
        // here and 7000 saved.
        Assert.Equal(7000, SavedUser().userCoin);
        Assert.False(ShopDataManager.userShopCharacterData[9].haveCheck);
        Assert.False(UIManager.staticPurchasePopupCanvas.enabled);
    }

    [Fact]
    public void PurchaseOkActsOnlyOnTheFirstSetFlag()
    {
        Start();
        Tap("ShopButton");
        Tap("Item_Boxing");
        // Raising the review flag alongside the pending purchase checks that OK acts only on the
        // purchase. It charges 150 coins (1000 to 850), opens no URL and leaves the review flag
        // set.
        VariableManager.purchaseReviewPopupState = true;
        Tap("PurchaseOKButton");
        Assert.Equal("850", Coins);
        Assert.Empty(Phone.OpenedUrls);
        Assert.True(VariableManager.purchaseReviewPopupState);
    }

    [Fact]
    public void ClosingTheAdOfferEndsInGameOver()
    {
        Start();
        FirstHit();
        Miss();
        Tap("ContinueButton");
        Tap("PurchaseCloseButton");
        Assert.Equal(VariableManager.eGameState.gameOver, VariableManager.gameState);
        Assert.True(UIManager.staticGameOverCanvas.enabled);
        Assert.False(VariableManager.purchaseAdsState);

        // The retry's tap-to-shot pulse overlaps the coin counter's pulse; both end at full size.
        Tap("RetryButton");
        // Waiting one second lets both overlapping pulses finish, so each scale must be back at
        // exactly 1.
        Wait(1f);
        Assert.Equal(1f, Find<Transform>("CoinIcon").localScale.x);
        Assert.Equal(1f, Find<Transform>("TapToShotImage").localScale.x);
    }

    [Fact]
    public void SkippedAdsNeitherResumePlayNorPay()
    {
        // Every ad now reports Skipped. Neither the bonus-coin ad nor the continue ad may pay
        // coins or resume play, and the game stays in AdPopup.
        Advertisement.ResultForTests = ShowResult.Skipped;
        Start();
        PlayToGameOver();
        int coins = VariableManager.coinValue;
        Tap("BonusCoinButton");
        Wait(0.1f);
        Assert.Equal(coins, VariableManager.coinValue);
        Tap("RetryButton");
        FirstHit();
        Miss();
        Tap("ContinueButton");
        Tap("PurchaseOKButton");
        Wait(0.1f);
        Assert.Equal(VariableManager.eGameState.AdPopup, VariableManager.gameState);
        Assert.True(VariableManager.GameContinueState);
    }

    [Fact]
    public void EscapeClosesPopupsInOrderOncePerHalfSecond()
    {
        Start();
        Tap("ShopButton");
        Tap("FaceShopButton");
        Tap("CloudSaveButton");
        Tap("CloudOKButton");
        Tap("Item_ToyFigures");
        // The popups are listed in the order Escape must close them, from the one opened last to
        // the one opened first.
        Canvas[] order = { UIManager.staticPurchasePopupCanvas, UIManager.staticShopPopupCanvas, UIManager.staticFaceShopPopupCanvas,
            GooglePlayGamesManager.staticCloudConfirmPopupCanvas, GooglePlayGamesManager.staticCloudPopupCanvas };
        foreach (Canvas popup in order)
        {
            // Before each press, exactly the current popup and the ones after it in the list are
            // still open.
            Assert.True(order.All(c => c.enabled == (Array.IndexOf(order, c) >= Array.IndexOf(order, popup))));
            Phone.Key(KeyCode.Escape);
            // A second Escape within the half second must not close the next popup too. The next
            // loop pass confirms the next popup is still enabled.
            Phone.Key(KeyCode.Escape);
            Assert.False(popup.enabled);
            Wait(0.5f);
        }
        // Once all popups are closed, Escape reuses the purchase popup to ask about quitting.
        Phone.Key(KeyCode.Escape);
        Assert.Equal(GameStringManager.staticQuitPopup, UIManager.staticPurchasePopupText.text);
        Wait(0.5f);
        // After the half-second gap, Escape dismisses the quit prompt without setting the quit
        // flag.
        Phone.Key(KeyCode.Escape);
        Assert.False(UIManager.staticPurchasePopupCanvas.enabled);
        Assert.False(VariableManager.androidEscapeQuit);
    }

    [Fact]
    public void PaidPurchaseGrantsAThousandCoinsAndAFailedProductListShowsLoadFail()
    {
        // Billing reports the coin purchase as paid, granting 1000 coins: 2000 shown and 14000
        // saved.
        Billing.AnswerPaidForTests = true;
        Start();
        Tap("BuyCoinButton");
        Tap("PurchaseOKButton");
        Wait(0.1f);
        Assert.Equal("2000", Coins);
        Assert.Equal(14000, SavedUser().userCoin);
        Assert.Equal(GameStringManager.staticPurchaseCoinFinishPopup, UIManager.staticPurchasePopupText.text);

        // The scene is rebuilt with an empty product list, so the next purchase attempt must show
        // the load-fail text and leave coins at 2000.
        Phone.RegisterScene("PlayScene", () =>
        {
            PlayScene.Build();
            NPSettings.Billing.Products = new BillingProduct[0];
        });
        Restart();
        Wait(0.1f);
        Tap("BuyCoinButton");
        Tap("PurchaseOKButton");
        Wait(0.1f);
        Assert.Equal(GameStringManager.staticInAppPurchaserLoadFailText, Find<Text>("InAppLoadFailText").text);
        Assert.NotNull(GameObject.Find("InAppOKButton"));
        Assert.Equal("2000", Coins);
    }

    [Fact]
    public void CloudShowsBadTextWithoutSignInKeepsDataOnAnEmptyCloudAndLoadFailOnAReadError()
    {
        Social.SignInFailsForTests = true;
        Start();
        Tap("CloudLoadButton");
        Tap("CloudOKButton");
        Assert.True(GooglePlayGamesManager.staticBadText.activeSelf);
        Assert.False(GooglePlayGamesManager.staticBaseText.activeSelf);
        Tap("CloudConfirmOKButton");

        // With sign-in working and nothing saved in the cloud, loading shows the base text and
        // both coin values stay at 1000.
        Social.SignInFailsForTests = false;
        Restart();
        Tap("CloudLoadButton");
        Tap("CloudOKButton");
        Assert.True(GooglePlayGamesManager.staticBaseText.activeSelf);
        Assert.Equal("1000", Find<Text>("CloudCoinValueText").text);
        Assert.Equal("1000", Coins);
        Tap("CloudConfirmOKButton");

        // A directory placed where the cloud save file would be makes the read fail, which must
        // show the load-fail text instead of the base text.
        Directory.CreateDirectory(Path.Combine(folder, "CloudSave_userBaseData.bin"));
        Tap("CloudLoadButton");
        Tap("CloudOKButton");
        Assert.True(GooglePlayGamesManager.staticLoadFailText.activeSelf);
        Assert.False(GooglePlayGamesManager.staticBaseText.activeSelf);
    }

    [Fact]
    public void LanguageFollowsTheSystemOnTheFirstStartOnly()
    {
        Environment.SetEnvironmentVariable("LANG", "ko_KR.UTF-8");
        Start();
        Assert.Equal("KOR", Find<Text>("LanguageText").text);
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        // On the second start the stored language wins over the changed LANG, so the text and the
        // quit prompt remain Korean.
        Restart();
        Assert.Equal("KOR", Find<Text>("LanguageText").text);
        Assert.Equal("게임을 종료할까요?", GameStringManager.staticQuitPopup);
    }

    [Fact]
    public void PleaseAdsPopupAsksOnlyOnTheExactCountAndCloseHidesIt()
    {
        Start();
        // The play count is set one short of the threshold, so the game over should reach the
        // exact count.
        PleaseAdsPopupManager.PlayCountCheck = PleaseAdsPopupManager.PleaseAdsShowCount - 1;
        PlayToGameOver();
        // Bumping the count past the exact value means Retry must not show the popup.
        PleaseAdsPopupManager.PlayCountCheck++;
        Tap("RetryButton");
        Assert.False(UIManager.staticPleaseAdsPopupCanvas.enabled);
        PleaseAdsPopupManager.PlayCountCheck = PleaseAdsPopupManager.PleaseAdsShowCount - 1;
        PlayToGameOver();
        Tap("RetryButton");
        Assert.True(UIManager.staticPleaseAdsPopupCanvas.enabled);
        int coins = VariableManager.coinValue;
        Tap("PleaseAdsCloseButton");
        Assert.False(UIManager.staticPleaseAdsPopupCanvas.enabled);
        // Closing the popup takes no coins.
        Assert.Equal(coins, VariableManager.coinValue);
    }
}
