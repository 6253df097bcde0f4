// The start: builds the PlayScene objects that the Unity scene held.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using VoxelBusters.NativePlugins;

/// <summary>
/// Builds every object of the play scene in code when Build runs, the builder that the host
/// registers for "PlayScene", and wires each manager's fields to the UI, world and sound objects it
/// makes. Build first creates the managers, one GameObject each, then fills their fields section by
/// section: sound, texts, dialogue, canvases and popups, the shops, the two characters with their
/// shots, particles, the dialogue bubble and the share stage. The small Make helpers below do the
/// creating, and each returns the piece that Build stores in a field. Array order matters
/// throughout: outfits, eyes, hair and sounds are indexed by their enum values, and the index-based
/// arrays handed to the managers must keep the order set here.
/// </summary>
public static class PlayScene
{
    /// <summary>
    /// Korean outfit names, indexed in parallel with OutfitEn; the loops take their count from
    /// OutfitEn, so this array needs at least as many entries.
    /// </summary>
    static readonly string[] OutfitKo = { "큐피드", "권투", "파리채", "비밀 폴더", "아이스크림", "로또", "어장 관리", "감독관", "조별 과제", "피규어" };
    /// <summary>
    /// English outfit names; index i is treated as the eShopCharacter value i in the shop, dialogue
    /// and face-expression loops below.
    /// </summary>
    static readonly string[] OutfitEn = { "Cupid", "Boxing", "Fly Swatter", "Secret Folder", "Ice Cream", "Lotto", "Playing the Field", "Supervisor", "Team Project", "Toy Figures" };

    /// <summary>
    /// Runs once each time the scene is built; every object, sprite and clip is created fresh on
    /// each run.
    /// </summary>
    public static void Build()
    {
        // The billing setting: one coin product.
        NPSettings.Billing.Products = new BillingProduct[] { new BillingProduct { ProductIdentifier = "coin_1000" } };

        // Button clicks and the EventTrigger press and release entries made by MakeButton are
        // dispatched through an EventSystem in the scene.
        new GameObject("EventSystem").AddComponent<EventSystem>();

        // Managers first, in the order their Awake must run. GameManager and UnityAdsManager are
        // made last: GameManager's Start runs after the others, and its FixedUpdate checks the
        // shot before an ad's result puts the shot back.
        UIManager ui = Manager<UIManager>();
        // Manager<T> adds the component to its own new GameObject named after the type, for
        // example "SoundManager", so each manager object stays at the scene root.
        SoundManager sound = Manager<SoundManager>();
        FaceExpressionControll faces = Manager<FaceExpressionControll>();
        DialogueManager dialogue = Manager<DialogueManager>();
        ShopDataManager shop = Manager<ShopDataManager>();
        FaceShopDataManager faceShop = Manager<FaceShopDataManager>();
        GooglePlayGamesManager gpg = Manager<GooglePlayGamesManager>();
        GameStringManager strings = Manager<GameStringManager>();
        EffectManager effect = Manager<EffectManager>();
        ParticleManager particles = Manager<ParticleManager>();
        PleaseAdsPopupManager pleaseAds = Manager<PleaseAdsPopupManager>();
        RenderCamera render = Manager<RenderCamera>();
        InAppPurchaser inApp = Manager<InAppPurchaser>();

        // One coin sprite is shared by the counter icon, every shop slot's price mark, the
        // purchase popup and both coin particles.
        Sprite coin = MakeSprite("Coin");
        // MakeSprite only names a 1x1 sprite, so this field holds an object called "AdsIcon"
        // rather than loaded art.
        ui.AdsImage = MakeSprite("AdsIcon");

        // Sound: 9 effect clips in eEffectSound order and three sources.
        string[] clipNames = Enum.GetNames(typeof(SoundManager.eEffectSound));
        // Enum.GetNames returns the names in the enum's value order, so effectSound[i] is the clip
        // named after the effect whose value is i.
        sound.effectSound = new AudioClip[clipNames.Length];
        for (int i = 0; i < clipNames.Length; i++) sound.effectSound[i] = MakeClip(clipNames[i]);
        // The three AudioSources are children of the SoundManager object at its origin, so they
        // move with it.
        sound.efxSource = MakeObject("EfxSource", sound.transform, Vector3.zero).AddComponent<AudioSource>();
        sound.voiceSource = MakeObject("VoiceSource", sound.transform, Vector3.zero).AddComponent<AudioSource>();
        sound.bgmSource = MakeObject("BgmSource", sound.transform, Vector3.zero).AddComponent<AudioSource>();
        // Only the music source gets a clip here; the effect clips are kept in the array for the
        // sound manager to play.
        sound.bgmSource.clip = MakeClip("bgm_main");

        // Texts in Korean and English.
        strings.gameStringKorea = MakeGameString("GameStringKorean", strings.transform,
            "코인이 부족해요.", "구매할까요?", "광고를 보고 이어서 할까요?", "게임이 마음에 드셨나요? 리뷰를 남겨 주세요!",
            "게임을 종료할까요?", "보너스 코인 50개를 받았어요!", "코인 1000개를 구매할까요?", "코인 1000개를 구매했어요!",
            "광고 하나만 봐 주세요!", "광고 보고 코인 50개 받기", "내 점수를 확인해 봐! #MyGameApp",
            "결제 중이에요...", "결제가 취소되었어요.", "상품 정보를 불러오지 못했어요.",
            "클라우드에 저장할까요?", "클라우드에서 불러올까요?", "완료했어요.", "로그인되어 있지 않아요.", "불러오기에 실패했어요.", "불러오는 중...");
        // Same 20 slots in the same order as the Korean list, so a language switch maps each text
        // one to one.
        strings.gameStringEnglish = MakeGameString("GameStringEnglish", strings.transform,
            "Not enough coins.", "Buy this item?", "Watch an ad to continue?", "Do you like the game? Please leave a review!",
            "Quit the game?", "You got 50 bonus coins!", "Buy 1000 coins?", "You bought 1000 coins!",
            "Please watch just one ad!", "Watch an ad for 50 coins", "Check out my score! #MyGameApp",
            "Purchasing...", "The purchase was cancelled.", "Could not load the products.",
            "Save to the cloud?", "Load from the cloud?", "Done.", "You are not signed in.", "Loading failed.", "Loading...");

        // Dialogue lines for each outfit in each language.
        int outfitCount = OutfitEn.Length;
        // One dialogue object per outfit and language; index i here must line up with the outfit
        // index used by the shop.
        dialogue.dialogueKoreaSet = new GameObject[outfitCount];
        dialogue.dialogueEnglishSet = new GameObject[outfitCount];
        for (int i = 0; i < outfitCount; i++)
        {
            // Both names are read at the same index, so the Korean and English lines for an outfit
            // always describe the same outfit.
            string ko = OutfitKo[i], en = OutfitEn[i];
            // Each set has three main lines, two in-game lines, two game-over lines and one share
            // line, all built from the outfit name.
            dialogue.dialogueKoreaSet[i] = MakeDialogue("DialogueKorean_" + i, dialogue.transform,
                new[] { "나는 " + ko + "!", "나를 맞혀 봐!", "화면을 탭해서 쏘세요!" }, new[] { "아야!", "또 맞았어!" },
                new[] { "다시 해 볼까?", "아깝다!" }, ko + " 점수 자랑! #MyGameApp");
            dialogue.dialogueEnglishSet[i] = MakeDialogue("DialogueEnglish_" + i, dialogue.transform,
                new[] { "I am " + en + "!", "Try to hit me!", "Tap to shoot!" }, new[] { "Ouch!", "Hit again!" },
                new[] { "One more time?", "So close!" }, en + " high score! #MyGameApp");
        }
        // Index 0 is the bubble sprite used when the bubble is made further down; index 1 is the
        // second bubble style.
        dialogue.dialogueSpriteSet = new[] { MakeSprite("Dialogue_Main"), MakeSprite("Dialogue_Play") };

        // Top canvas: the coin counter and the sound button stay on screen.
        Transform top = MakeCanvas("TopCanvas", true);
        // The counter starts at "0"; the shown code puts no coin value into it.
        ui.coinText = MakeText("CoinText", top, "0");
        // The icon is kept so that it can become the last entry of the coin particle array further
        // down, where flying coins head.
        Image coinIcon = MakeImage("CoinIcon", top, coin);
        // b => b.SoundOption picks the handler from this button's own ButtonManager, so the click
        // calls that instance's method.
        ButtonManager soundButton = MakeButton("SoundButton", top, b => b.SoundOption);
        ui.SoundControlButton = soundButton.gameObject;
        // Both sound icons are children of the button, so they move and scale with it.
        sound.soundTrue = MakeImage("SoundOnIcon", soundButton.transform, MakeSprite("SoundOn")).gameObject;
        sound.soundFalse = MakeImage("SoundOffIcon", soundButton.transform, MakeSprite("SoundOff")).gameObject;
        // Only the off icon is hidden, so the button first shows the sound-on state.
        sound.soundFalse.SetActive(false);

        // Main canvas with the button set.
        Transform main = MakeCanvas("GameMainCanvas", true);
        // The canvas component, not its transform, is stored, so the managers switch the menu with
        // Canvas.enabled.
        ui.gameMainCanvas = main.GetComponent<Canvas>();
        // Only the GameObject is stored, which lets the effect manager show or hide the tap prompt
        // with SetActive.
        effect.tapToShotImage = MakeImage("TapToShotImage", main, MakeSprite("TapToShot")).gameObject;
        MakeButton("ShopButton", main, b => b.ShotPopupOpen);
        MakeButton("FaceShopButton", main, b => b.FaceShotPopupOpen);
        MakeButton("ButtonSetButton", main, b => b.ButtonSetOpenClose);
        // The button set is a plain RectTransform holder; the buttons below are its children, so
        // hiding or moving it takes all of them along.
        GameObject buttonSet = MakeUI("ButtonSet", main);
        buttonSet.AddComponent<Animation>();
        ui.buttonSetOBJ = buttonSet;
        ButtonManager language = MakeButton("LanguageButton", buttonSet.transform, b => b.LanguageChangeButton);
        // The language label starts as "KOR" and lives inside the language button.
        strings.languageText = MakeText("LanguageText", language.transform, "KOR").gameObject;
        MakeButton("AchievementButton", buttonSet.transform, b => b.ShowAchievementUI);
        MakeButton("CloudSaveButton", buttonSet.transform, b => b.CloudSave);
        MakeButton("CloudLoadButton", buttonSet.transform, b => b.CloudLoad);
        MakeButton("FacebookButton", buttonSet.transform, b => b.FaceBookOpen);
        MakeButton("BuyCoinButton", buttonSet.transform, b => b.PurchaseCoinButton);

        // In-game score canvas.
        Transform score = MakeCanvas("InGameScoreCanvas", false);
        // This canvas and the others made with false start hidden, so only the top, main and white
        // canvases draw at start.
        ui.inGameScoreCanvas = score.GetComponent<Canvas>();
        ui.scoreText = MakeText("ScoreText", score, "0");
        ui.bestText = MakeText("NewBestText", score, "NEW BEST!");
        ui.bestScoreText = MakeText("BestLabelText", score, "BEST");
        ui.bestScoreValue = MakeText("BestScoreValueText", score, "0");
        // The chained assignment hides all three best-score labels together, leaving only the live
        // score shown.
        ui.bestText.enabled = ui.bestScoreText.enabled = ui.bestScoreValue.enabled = false;

        // Continue canvas.
        Transform cont = MakeCanvas("ContinueCanvas", false);
        ui.continueCanvas = cont.GetComponent<Canvas>();
        // Only the Button component is stored, the form the effect manager's field takes.
        effect.continueCanvasButton = MakeButton("ContinueButton", cont, b => b.ContinueButton).GetComponent<Button>();
        ui.countDownImage = MakeImage("CountDownImage", cont, MakeSprite("CountDown")).gameObject;

        // Game over canvas: the four buttons that slide in.
        Transform over = MakeCanvas("GameOverCanvas", false);
        ui.gameOverCanvas = over.GetComponent<Canvas>();
        ButtonManager bonus = MakeButton("BonusCoinButton", over, b => b.BonusCoinButton);
        // The bonus button is stored twice: as a GameObject for UIManager and, below, as the
        // fourth entry of the game-over button array.
        ui.BonusCoinButton = bonus.gameObject;
        // The order Retry, Share, Leaderboard, Bonus fixes each button's index in
        // gameOverCanvasButton.
        effect.gameOverCanvasButton = new[] {
            MakeButton("RetryButton", over, b => b.RetryButton).GetComponent<Button>(),
            MakeButton("ShareButton", over, b => b.OnShareButton).GetComponent<Button>(),
            MakeButton("LeaderboardButton", over, b => b.ShowLeaderboardUI).GetComponent<Button>(),
            bonus.GetComponent<Button>() };

        // Outfit shop popup: a scrollbar and 10 outfits in eShopCharacter order.
        Transform shopCanvas = MakeCanvas("ShopPopupCanvas", false);
        ui.shopPopupCanvas = shopCanvas.GetComponent<Canvas>();
        // The scrollbar is a sibling of the item list, not its parent.
        MakeUI("ShopScrollbar", shopCanvas).AddComponent<Scrollbar>();
        Transform shopList = MakeUI("ShopItemList", shopCanvas).transform;
        // shopCharacterList[i] and outfits[i] both follow eShopCharacter order, so a slot's index
        // is its outfit's enum value.
        shop.shopCharacterList = new Button[outfitCount];
        ShopCharacterButton[] outfits = new ShopCharacterButton[outfitCount];
        for (int i = 0; i < outfitCount; i++)
        {
            // Casting i assumes the enum's values run 0, 1, 2 and on in the same order as
            // OutfitEn.
            ShopDataManager.eShopCharacter kind = (ShopDataManager.eShopCharacter)i;
            // Price is i * 150, so slot 0 costs 0 and slot 3 costs 450; only slot 0 starts owned
            // and in use, and outfit slots never show glasses.
            outfits[i] = MakeItem("Item_" + kind, shopList, kind.ToString(), i * 150, i == 0, i == 0, coin, false);
            // The slot learns its own outfit, which ties a click back to the enum value.
            outfits[i].eCharacter = kind;
            shop.shopCharacterList[i] = outfits[i].GetComponent<Button>();
        }
        MakeButton("ShopCloseButton", shopCanvas, b => b.ShotPopupClose);

        // Face shop popup: gender buttons, preview, four item lists.
        Transform fc = MakeCanvas("FaceShopPopupCanvas", false);
        ui.faceShopPopupCanvas = fc.GetComponent<Canvas>();
        Sprite check = MakeSprite("CheckMark");
        // MakeButton's returned ButtonManager gives the transform the check image is placed under,
        // so each check mark sits inside its gender button.
        ui.manCheckImag = MakeImage("ManCheckImage", MakeButton("ManButton", fc, b => b.CharacterSexManOption).transform, check).gameObject;
        // The woman's check image starts disabled, so the man option shows as chosen first.
        ui.womanCheckImag = MakeImage("WomanCheckImage", MakeButton("WomanButton", fc, b => b.CharacterSexWomanOption).transform, check, false).gameObject;
        // Index 0 is the man's face and index 1 the woman's; the previews and both characters
        // start with index 0.
        faceShop.faceCharacterImageList = new[] { MakeSprite("Face_Man"), MakeSprite("Face_Woman") };
        Transform preview = MakeUI("FacePreview", fc).transform;
        // The large and small preview faces are separate images that are both set to the man's
        // face.
        Image previewFace = MakeImage("PreviewFace", preview, faceShop.faceCharacterImageList[0]);
        Image previewFaceSmall = MakeImage("PreviewFaceSmall", preview, faceShop.faceCharacterImageList[0]);
        Image previewEyes = MakeImage("PreviewEyes", preview, null);
        // The glasses preview starts disabled; the eyes, glasses and hair previews start with no
        // sprite.
        Image previewGlasses = MakeImage("PreviewGlasses", preview, null, false);
        Image previewHair = MakeImage("PreviewHair", preview, null);
        Image previewHairSmall = MakeImage("PreviewHairSmall", preview, null);

        // The four scrollbars come back through out parameters and go to GameManager at the end of
        // Build.
        GameObject manEyesScroll, womanEyesScroll, manHairScroll, womanHairScroll;
        ui.eyesMan = MakeList("EyesManList", fc, out manEyesScroll);
        ui.eyesWoman = MakeList("EyesWomanList", fc, out womanEyesScroll);
        ui.hairMan = MakeList("HairManList", fc, out manHairScroll);
        ui.hairWoman = MakeList("HairWomanList", fc, out womanHairScroll);

        string[] eyesNames = Enum.GetNames(typeof(FaceShopDataManager.eEyesCharacter));
        faceShop.eyesCharacterList = new Button[eyesNames.Length];
        for (int i = 0; i < eyesNames.Length; i++)
        {
            // Man's items are the first 10, the woman's the rest; glasses on a few only.
            Transform list = i < 10 ? ui.eyesMan.transform : ui.eyesWoman.transform;
            // Price is 100 + 20 * i, so i = 3 costs 160 and shows glasses, and i = 10 costs 300
            // and starts owned; only i = 0 starts in use.
            ShopCharacterButton item = MakeItem("Item_" + eyesNames[i], list, eyesNames[i], 100 + 20 * i, i == 0 || i == 10, i == 0, coin, i % 5 == 3);
            // The flag marks the slot as an eyes item, and eEyes below stores which one.
            item.eyesItemCheck = true;
            item.eEyes = (FaceShopDataManager.eEyesCharacter)i;
            // faceShop.eyesCharacterList keeps one order for both genders, so index i is
            // eEyesCharacter value i whichever list holds the button.
            faceShop.eyesCharacterList[i] = item.GetComponent<Button>();
        }
        string[] hairNames = Enum.GetNames(typeof(FaceShopDataManager.eHairCharacter));
        faceShop.hairCharacterList = new Button[hairNames.Length];
        for (int i = 0; i < hairNames.Length; i++)
        {
            // Hair splits at 7: man's styles take indices 0 to 6, the woman's start at 7.
            Transform list = i < 7 ? ui.hairMan.transform : ui.hairWoman.transform;
            // Owned at i = 0 and i = 7, the first style of each gender, which costs 240 for i = 7;
            // only i = 0 starts in use and hair never shows glasses.
            ShopCharacterButton item = MakeItem("Item_" + hairNames[i], list, hairNames[i], 100 + 20 * i, i == 0 || i == 7, i == 0, coin, false);
            item.hairItemCheck = true;
            item.eHair = (FaceShopDataManager.eHairCharacter)i;
            // hairCharacterList[0] is read back below to give both characters and the previews
            // their starting hair.
            faceShop.hairCharacterList[i] = item.GetComponent<Button>();
        }
        MakeButton("FaceShopCloseButton", fc, b => b.FaceShotPopupClose);

        // Purchase popup (also the not-enough-coins, bonus, review and quit popup).
        Transform pc = MakeCanvas("PurchasePopupCanvas", false);
        ui.purchasePopupCanvas = pc.GetComponent<Canvas>();
        // The item image starts with the coin sprite and the glasses image starts disabled.
        ui.purchasePopupItemImage = MakeImage("PurchaseItemImage", pc, coin);
        ui.purchasePopupEyeGlassesImage = MakeImage("PurchaseGlassesImage", pc, null, false);
        // The popup text starts empty, so whatever opens this shared popup must supply its
        // message.
        ui.purchasePopupText = MakeText("PurchaseText", pc, "");
        MakeButton("PurchaseOKButton", pc, b => b.PurchasePopupOK);
        MakeButton("PurchaseCloseButton", pc, b => b.PurchasePopupClose);

        // Please-ads popup.
        Transform pa = MakeCanvas("PleaseAdsPopupCanvas", false);
        ui.pleaseAdsPopupCanvas = pa.GetComponent<Canvas>();
        pleaseAds.talk = MakeText("PleaseAdsTalkText", pa, "").gameObject;
        pleaseAds.please = MakeText("PleaseAdsText", pa, "").gameObject;
        // MakePlainButton binds the please-ads manager's own methods directly, with no
        // ButtonManager and so no press and release scaling.
        MakePlainButton("PleaseAdsOKButton", pa, pleaseAds.PleaseAdsPopupOK);
        MakePlainButton("PleaseAdsCloseButton", pa, pleaseAds.PleaseAdsPopupClose);

        // Cloud popups.
        Transform cloud = MakeCanvas("CloudPopupCanvas", false);
        // The two text objects on this canvas and the four on the confirm canvas are the six that
        // GooglePlayGamesManager toggles so that one shows at a time.
        gpg.cloudPopupCanvas = cloud.GetComponent<Canvas>();
        gpg.saveBaseText = MakeText("CloudSaveText", cloud, "").gameObject;
        gpg.loadBaseText = MakeText("CloudLoadText", cloud, "").gameObject;
        // Both buttons go through ButtonManager handlers rather than the cloud manager's static
        // methods.
        MakeButton("CloudOKButton", cloud, b => b.CloudPopupOKButton);
        MakeButton("CloudExitButton", cloud, b => b.CloudPopupCanvasEXIT);
        Transform confirm = MakeCanvas("CloudConfirmPopupCanvas", false);
        gpg.cloudConfirmPopupCanvas = confirm.GetComponent<Canvas>();
        gpg.baseText = MakeText("CloudDoneText", confirm, "").gameObject;
        gpg.badText = MakeText("CloudBadText", confirm, "").gameObject;
        gpg.loadFailText = MakeText("CloudLoadFailText", confirm, "").gameObject;
        gpg.loadingText = MakeText("CloudLoadingText", confirm, "").gameObject;
        // The coin and best-score value texts sit on the confirm canvas next to the outcome texts.
        gpg.coinValue = MakeText("CloudCoinValueText", confirm, "").gameObject;
        gpg.bestScoreValue = MakeText("CloudBestValueText", confirm, "").gameObject;
        MakeButton("CloudConfirmOKButton", confirm, b => b.CloudConfirmPopupCanvasOKButton);

        // In-app purchase state popup.
        Transform ia = MakeCanvas("InAppStatePopupCanvas", false);
        inApp.InAppStatePopupCanvas = ia.GetComponent<Canvas>();
        inApp.BaseText = MakeText("InAppBaseText", ia, "").gameObject;
        inApp.CancelText = MakeText("InAppCancelText", ia, "").gameObject;
        inApp.LoadFailText = MakeText("InAppLoadFailText", ia, "").gameObject;
        // The OK button is stored as a GameObject, so the purchaser can show or hide it with
        // SetActive.
        inApp.OKButton = MakePlainButton("InAppOKButton", ia, inApp.InAppStatePopupOKButton).gameObject;

        // White flash over everything.
        Transform white = MakeCanvas("WhiteEffectCanvas", true);
        effect.WhiteEffectImage = MakeImage("WhiteEffectImage", white, MakeSprite("White"));
        // Alpha 0 keeps the flash invisible although its canvas is enabled; it shows only once
        // something raises the alpha.
        effect.WhiteEffectImage.color = new Color(1f, 1f, 1f, 0f);

        // World: cameras.
        MakeObject("Main Camera", null, new Vector3(0, 0, -10)).AddComponent<Camera>();
        // x = 30 puts this camera in front of the share stage built further down at the same x.
        render.screenCaptureCamera = MakeObject("ScreenCaptureCamera", null, new Vector3(30, 0, -10)).AddComponent<Camera>();
        // A depth of -2 makes it render before cameras with a higher depth value.
        render.screenCaptureCamera.depth = -2f;

        // Two characters with their shots; character 2 waits outside the play area.
        Sprite outfitFace = outfits[0].faceImage.GetComponent<Image>().sprite;
        Sprite outfitHair = outfits[0].hairImage.GetComponent<Image>().sprite;
        // The starting hair is the sprite of hair slot 0, the man's first style, which starts
        // owned and in use.
        Sprite manHair = faceShop.hairCharacterList[0].GetComponent<ShopCharacterButton>().hairImage.GetComponent<Image>().sprite;
        Sprite[] blink = { MakeSprite("Blink_Man_1"), MakeSprite("Blink_Man_2"), MakeSprite("Blink_Woman_1"), MakeSprite("Blink_Woman_2") };
        faces.baseMouseSpirte = MakeSprite("Mouth_Base");
        GameObject[] characters = new GameObject[2], shots = new GameObject[2];
        GameObject[] face = new GameObject[2], eyes = new GameObject[2], eyesEffect = new GameObject[2], mouth = new GameObject[2], glasses = new GameObject[2], hair = new GameObject[2];
        for (int n = 0; n < 2; n++)
        {
            // Character 1 sits at the origin and character 2 at x = 10.
            float x = n == 0 ? 0f : 10f;
            GameObject ch = MakeObject("Character" + (n + 1), null, new Vector3(x, 0, 0));
            // Each character is put on layer 8.
            ch.layer = 8;
            ch.AddComponent<BoxCollider2D>().size = new Vector2(1f, 1f);
            // Gravity scale 0 keeps the body from falling, so it moves only by velocity or
            // position set from code.
            ch.AddComponent<Rigidbody2D>().gravityScale = 0f;
            // charNum is 1-based: 1 for the first character and 2 for the second.
            ch.AddComponent<CharacterMovement>().charNum = n + 1;
            face[n] = MakeSprite2D("Face", ch.transform, faceShop.faceCharacterImageList[0]);
            eyes[n] = MakeSprite2D("EyesBase", ch.transform, null);
            // All four blink sprites, man's then woman's, go to each character's EyesBlink.
            eyes[n].AddComponent<EyesBlink>().eyesBlickSprite = blink;
            eyesEffect[n] = MakeSprite2D("EyesEffect", ch.transform, null);
            // The eyes-effect renderer is off at start, so only the base eyes draw.
            eyesEffect[n].GetComponent<SpriteRenderer>().enabled = false;
            mouth[n] = MakeSprite2D("Mouth", ch.transform, faces.baseMouseSpirte);
            glasses[n] = MakeSprite2D("Glasses", ch.transform, null);
            hair[n] = MakeSprite2D("Hair", ch.transform, manHair);
            characters[n] = ch;

            // Shots are not parented to their character, so they move on their own, starting 3.2
            // units below it.
            GameObject shot = MakeSprite2D("Shot" + (n + 1), null, outfitFace);
            shot.transform.position = new Vector3(x, -3.2f, 0);
            BoxCollider2D box = shot.AddComponent<BoxCollider2D>();
            // A 0.3 by 1 trigger box reports overlaps without pushing the character's 1 by 1 box.
            box.size = new Vector2(0.3f, 1f);
            box.isTrigger = true;
            // shotNum uses the same 1-based numbering as charNum.
            shot.AddComponent<ShotMovement>().shotNum = n + 1;
            shots[n] = shot;
        }
        shop.shot1OBJ = shots[0];
        shop.shot2OBJ = shots[1];
        // Indices 0 and 1 are the two characters, 2 and 3 the previews, so one face choice can be
        // applied to all four images.
        faceShop.faceCharacterImage = new[] { face[0], face[1], previewFace.gameObject, previewFaceSmall.gameObject };
        // Eyes and glasses have three entries, the third being the single preview image.
        faceShop.eyesCharacterImage = new[] { eyes[0], eyes[1], previewEyes.gameObject };
        faceShop.glassesCharacterImage = new[] { glasses[0], glasses[1], previewGlasses.gameObject };
        faceShop.hairCharacterImage = new[] { hair[0], hair[1], previewHair.gameObject, previewHairSmall.gameObject };
        // The hair previews were made with no sprite; this gives both the starting man's hair.
        previewHair.sprite = previewHairSmall.sprite = manHair;
        faces.character1EyesBase = eyes[0];
        faces.character2EyesBase = eyes[1];
        faces.character1EyesEffect = eyesEffect[0];
        faces.character2EyesEffect = eyesEffect[1];
        faces.character1Mouse = mouth[0];
        faces.character2Mouse = mouth[1];

        // Hit and game-over faces: 4 sprites for each outfit.
        Sprite[][] expr = new Sprite[outfitCount][];
        for (int i = 0; i < outfitCount; i++)
        {
            string k = ((ShopDataManager.eShopCharacter)i).ToString();
            expr[i] = new[] { MakeSprite(k + "_HitEyes"), MakeSprite(k + "_HitMouth"), MakeSprite(k + "_OverEyes"), MakeSprite(k + "_OverMouth") };
        }
        // Each itemN pair joins an enum value with expr[N-1]; it lines up only if CupidArrow is
        // value 0, Boxing value 1 and on in this order.
        faces.item1Image = ShopDataManager.eShopCharacter.CupidArrow; faces.item1FaceExpressImage = expr[0];
        faces.item2Image = ShopDataManager.eShopCharacter.Boxing; faces.item2FaceExpressImage = expr[1];
        faces.item3Image = ShopDataManager.eShopCharacter.FlySwatter; faces.item3FaceExpressImage = expr[2];
        faces.item4Image = ShopDataManager.eShopCharacter.AdultFolder; faces.item4FaceExpressImage = expr[3];
        faces.item5Image = ShopDataManager.eShopCharacter.IceCream; faces.item5FaceExpressImage = expr[4];
        faces.item6Image = ShopDataManager.eShopCharacter.Lotto; faces.item6FaceExpressImage = expr[5];
        faces.item7Image = ShopDataManager.eShopCharacter.PlayingTheField; faces.item7FaceExpressImage = expr[6];
        faces.item8Image = ShopDataManager.eShopCharacter.Supervisor; faces.item8FaceExpressImage = expr[7];
        faces.item9Image = ShopDataManager.eShopCharacter.TeamProject; faces.item9FaceExpressImage = expr[8];
        faces.item10Image = ShopDataManager.eShopCharacter.ToyFigures; faces.item10FaceExpressImage = expr[9];

        // Hit particles (also the shop's particle objects) and the coins that fly to the counter.
        particles.particleOBJ = new GameObject[3];
        // Three particles, named from 1, start at y = -20, below the view.
        for (int i = 0; i < 3; i++)
        {
            GameObject p = MakeSprite2D("HitParticle" + (i + 1), null, outfitHair);
            p.transform.position = new Vector3(0, -20, 0);
            // A gravity scale of 0.3 makes the particles fall slower than bodies at the default
            // scale.
            p.AddComponent<Rigidbody2D>().gravityScale = 0.3f;
            particles.particleOBJ[i] = p;
        }
        // The shop reuses the same three particle objects instead of its own.
        shop.particle1OBJ = particles.particleOBJ[0];
        shop.particle2OBJ = particles.particleOBJ[1];
        shop.particle3OBJ = particles.particleOBJ[2];
        GameObject coin1 = MakeSprite2D("CoinParticle1", null, coin);
        // The coin particles keep the default gravity scale of 1.
        coin1.AddComponent<Rigidbody2D>();
        GameObject coin2 = MakeSprite2D("CoinParticle2", null, coin);
        coin2.AddComponent<Rigidbody2D>();
        GameObject coinTarget = MakeObject("CoinTarget", null, new Vector3(-2f, 4.5f, 0));
        // The order is coin 1, coin 2, the world target at (-2, 4.5) and the on-screen coin icon;
        // the particle manager reads these by index.
        particles.coinParticleOBJ = new[] { coin1, coin2, coinTarget, coinIcon.gameObject };

        // The dialogue bubble.
        GameObject root = MakeObject("DialogueRoot", null, new Vector3(0, 1.5f, 0));
        root.AddComponent<Animation>();
        dialogue.dialogueRoot = root;
        // The bubble starts with the first of the two dialogue sprites.
        dialogue.dialogueImage = MakeSprite2D("DialogueImage", root.transform, dialogue.dialogueSpriteSet[0]);
        dialogue.dialogueText = MakeObject("DialogueText", root.transform, Vector3.zero);
        // The text is a TextMesh in the world, with a MeshRenderer added here as well.
        dialogue.dialogueText.AddComponent<MeshRenderer>();
        dialogue.dialogueText.AddComponent<TextMesh>();

        // The share stage, away from the play area and without a canvas.
        Transform stage = MakeObject("ShareStage", null, new Vector3(30, 0, 0)).transform;
        render.ScreenShotCharacterPos = MakeObject("ScreenShotCharacterPos", stage, new Vector3(0, 1.2f, 0));
        render.ScreenShotShotOBJPos = MakeObject("ScreenShotShotOBJPos", stage, new Vector3(0, -0.6f, 0));
        render.ScreenShotParticle1OBJPos = MakeObject("ScreenShotParticle1OBJPos", stage, new Vector3(-1.5f, 2f, 0));
        render.ScreenShotParticle2OBJPos = MakeObject("ScreenShotParticle2OBJPos", stage, new Vector3(1.5f, 2.5f, 0));
        render.ScreenShotParticle3OBJPos = MakeObject("ScreenShotParticle3OBJPos", stage, new Vector3(1f, -1.5f, 0));
        // The share image starts with no sprite.
        render.spriteRendererTestObj = MakeImage("ShareImage", stage, null).gameObject;
        // The share card's text is another TextMesh, 3 units above the stage.
        render.dialogueText = MakeObject("ShareCardText", stage, new Vector3(0, 3f, 0));
        render.dialogueText.AddComponent<MeshRenderer>();
        render.dialogueText.AddComponent<TextMesh>();
        render.scoreText = MakeText("ShareScoreText", stage, "0").gameObject;
        render.bestScoreText = MakeText("ShareBestScoreText", stage, "0").gameObject;

        // GameManager last: its Start reads what the other Awakes and Starts set up.
        GameManager game = Manager<GameManager>();
        game.character1OBJ = characters[0];
        game.shot1OBJ = shots[0];
        game.character2OBJ = characters[1];
        game.shot2OBJ = shots[1];
        game.manEyesScollbar = manEyesScroll;
        game.womanEyesScollbar = womanEyesScroll;
        game.manHairScollbar = manHairScroll;
        game.womanHairScollbar = womanHairScroll;
        game.coinImageSprite = MakeSprite("CoinPack");
        // The ads manager is not kept; the only field set on it is its bonus coin image.
        Manager<UnityAdsManager>().CoinImage = MakeSprite("BonusCoin");
    }

    // Blank named art and sound.
    internal static Sprite MakeSprite(string name)
    {
        // A new 1x1 texture with the full rect, centre pivot and 100 pixels per unit gives a
        // sprite 0.01 units wide, so these sprites barely show.
        Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 100f);
        // Each call makes a new sprite, so two calls with the same name give separate objects that
        // share only the name.
        sprite.name = name;
        return sprite;
    }

    /// <summary>
    /// 44100 samples, one channel at 44100 Hz make a one-second mono clip; false means it is not
    /// streamed.
    /// </summary>
    internal static AudioClip MakeClip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

    /// <summary>
    /// The Component constraint is what AddComponent&lt;T&gt; requires.
    /// </summary>
    static T Manager<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();

    /// <summary>
    /// Gives a new object an optional parent and a position relative to it.
    /// </summary>
    static GameObject MakeObject(string name, Transform parent, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        // Passing false to SetParent keeps local values, so localPosition below is relative to the
        // parent; with no parent it is the world position.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>
    /// Combines MakeObject at the parent's origin with a SpriteRenderer, which accepts a null
    /// sprite and then draws nothing.
    /// </summary>
    static GameObject MakeSprite2D(string name, Transform parent, Sprite sprite)
    {
        GameObject go = MakeObject(name, parent, Vector3.zero);
        go.AddComponent<SpriteRenderer>().sprite = sprite;
        return go;
    }

    static GameObject MakeUI(string name, Transform parent)
    {
        // Creating the object with a RectTransform from the start lets UI components use it as a
        // layout rect.
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// Canvases always go at the scene root; enabled only switches drawing, so the object and its
    /// children stay active either way.
    /// </summary>
    static Transform MakeCanvas(string name, bool enabled)
    {
        GameObject go = MakeUI(name, null);
        go.AddComponent<Canvas>().enabled = enabled;
        return go.transform;
    }

    /// <summary>
    /// Makes a UI Text child holding the given string and returns the Text component, not its
    /// object.
    /// </summary>
    static Text MakeText(string name, Transform parent, string text)
    {
        Text t = MakeUI(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// enabled defaults to true; callers pass false for marks and images that must stay hidden
    /// until needed.
    /// </summary>
    static Image MakeImage(string name, Transform parent, Sprite sprite, bool enabled = true)
    {
        Image image = MakeUI(name, parent).AddComponent<Image>();
        image.sprite = sprite;
        image.enabled = enabled;
        return image;
    }

    /// <summary>
    /// The button's look is a sprite named after the button itself, and the listener is the
    /// delegate passed in, bound to its target.
    /// </summary>
    static Button MakePlainButton(string name, Transform parent, UnityAction onClick)
    {
        Button button = MakeImage(name, parent, MakeSprite(name)).gameObject.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    // A button with its own ButtonManager: click runs the chosen handler, press and release scale it.
    static ButtonManager MakeButton(string name, Transform parent, Func<ButtonManager, UnityAction> handler)
    {
        Button button = MakeImage(name, parent, MakeSprite(name)).gameObject.AddComponent<Button>();
        ButtonManager manager = button.gameObject.AddComponent<ButtonManager>();
        button.onClick.AddListener(handler(manager));
        EventTrigger trigger = button.gameObject.AddComponent<EventTrigger>();
        EventTrigger.Entry down = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
        // The press and release entries call the same manager instance that the click uses.
        down.callback.AddListener((BaseEventData data) => manager.ButtonDownState());
        EventTrigger.Entry up = new EventTrigger.Entry { eventID = EventTriggerType.PointerUp };
        up.callback.AddListener((BaseEventData data) => manager.ButtonUpState());
        trigger.triggers.Add(down);
        trigger.triggers.Add(up);
        return manager;
    }

    /// <summary>
    /// The scrollbar is made inside the list and named after it, for example
    /// "EyesManListScrollbar".
    /// </summary>
    static GameObject MakeList(string name, Transform parent, out GameObject scrollbar)
    {
        GameObject list = MakeUI(name, parent);
        scrollbar = MakeUI(name + "Scrollbar", list.transform);
        scrollbar.AddComponent<Scrollbar>();
        return list;
    }

    // One shop slot (outfit, eyes or hair) with its marks and part images.
    static ShopCharacterButton MakeItem(string name, Transform parent, string itemName, int price, bool have, bool use, Sprite coin, bool glasses)
    {
        GameObject go = MakeImage(name, parent, MakeSprite("ItemBack")).gameObject;
        Button button = go.AddComponent<Button>();
        go.AddComponent<Animation>();
        ShopCharacterButton item = go.AddComponent<ShopCharacterButton>();
        button.onClick.AddListener(item.ClickButton);
        item.characterName = itemName;
        item.purchasePrice = price;
        item.haveCheck = have;
        item.useCheck = use;
        // Every slot made here is marked as existing.
        item.existenceCheck = true;
        item.characterText = MakeText("ItemText", go.transform, "").gameObject;
        // The use, coin and lock marks all start hidden.
        item.UseMark = MakeImage("UseMark", go.transform, MakeSprite("UseMark"), false).gameObject;
        item.CoinImage = MakeImage("CoinImage", go.transform, coin, false).gameObject;
        item.lockImage = MakeImage("LockImage", go.transform, MakeSprite("Lock"), false).gameObject;
        // Part sprites are named after the item, for example "Boxing_Face"; the glasses image is
        // shown only when glasses is true.
        item.faceImage = MakeImage("FaceImage", go.transform, MakeSprite(itemName + "_Face")).gameObject;
        item.hairImage = MakeImage("HairImage", go.transform, MakeSprite(itemName + "_Hair")).gameObject;
        item.eyesImage = MakeImage("EyesImage", go.transform, MakeSprite(itemName + "_Eyes")).gameObject;
        item.eyeGlasses = MakeImage("EyeGlasses", go.transform, MakeSprite(itemName + "_Glasses"), glasses).gameObject;
        return item;
    }

    // s: NotEnoughCoin, PurchaseConfirm, PurchaseAdsConfirm, Review, Quit, BonusCoin, PurchaseCoin,
    // PurchaseCoinFinish, PleaseAdsTalk, PleaseAds, Share, InAppBase, InAppCancel, InAppLoadFail,
    // then the 6 cloud texts (save, load, done, bad, load failed, loading).
    static GameObject MakeGameString(string name, Transform parent, params string[] s)
    {
        GameString g = MakeObject(name, parent, Vector3.zero).AddComponent<GameString>();
        g.NotEnoughCoinPopup = s[0];
        g.PurchaseConfirmPopup = s[1];
        g.PurchaseAdsConfirmPopup = s[2];
        g.ReviewPopup = s[3];
        g.QuitPopup = s[4];
        g.BonusCoinPopup = s[5];
        g.PurchaseCoinPopup = s[6];
        g.PurchaseCoinFinishPopup = s[7];
        g.PleaseAdsTalkText = s[8];
        g.PleaseAdsText = s[9];
        g.ShareText = s[10];
        g.InAppPurchaserBaseText = s[11];
        g.InAppPurchaserCancelText = s[12];
        g.InAppPurchaserLoadFailText = s[13];
        // The six cloud texts go into one array in the order save, load, done, not signed in, load
        // failed, loading.
        g.CloudDataStringSet = new[] { s[14], s[15], s[16], s[17], s[18], s[19] };
        return g.gameObject;
    }

    /// <summary>
    /// Stores the three line sets and the share line on a new DialogueString under the given
    /// parent.
    /// </summary>
    static GameObject MakeDialogue(string name, Transform parent, string[] main, string[] inGame, string[] gameOver, string share)
    {
        DialogueString d = MakeObject(name, parent, Vector3.zero).AddComponent<DialogueString>();
        // The arrays are stored by reference, so each object keeps the arrays built at its call
        // site.
        d.mainStateTextSet = main;
        d.inGameStateTextSet = inGame;
        d.gameOverStateTextSet = gameOver;
        d.shareText = share;
        return d.gameObject;
    }
}
