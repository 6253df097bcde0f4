using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Button event handlers for the shop, face editor, popups, language, sound, sharing, cloud save
/// and ads; most state lives in static VariableManager flags that these handlers set and clear.
/// </summary>
public class ButtonManager : MonoBehaviour
{
    GeneralShare generalShare = new GeneralShare();

    float buttonScaleStartX;
    float buttonScaleStartY;

    // Use this for initialization
    void Start()
    {
        // The scale at start is kept so ButtonUpState can restore it exactly, since the press
        // animation shrinks the scale by repeated multiplication rather than to a fixed size.
        buttonScaleStartX = transform.localScale.x;
        buttonScaleStartY = transform.localScale.y;
    }

    //-------------------------------------------------------성별 선택 옵션 버튼-----------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------------------------------------------------------------

    public void CharacterSexManOption()
    {
        SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_itemSelect); //버튼 효과음

        //이전 선택된 성별과 다를경우에만 저장 및 버튼 UI 변경
        if (VariableManager.sexMan == false)
        {
            // Nothing below runs when the same gender is tapped again, so repeated taps only play
            // the sound and never reset the chosen face parts.
            VariableManager.sexMan = true;

            // SexOption is stored as 1 for man and 0 for woman.
            PlayerPrefs.SetInt("SexOption", 1);
            PlayerPrefs.Save();

            CharacterSexCheckFaceChange(); //얼굴 이미지 및 버튼 UI 변경

            // Eyes and hair are reset to index 0 here and to 10 and 7 for the woman, so each
            // gender starts on its own item in the shared face lists.
            VariableManager.eyesCharacterValue = 0;
            VariableManager.hairCharacterValue = 0;

            // Every use button is disabled before the enable calls, so the buttons always match
            // the newly set indices.
            FaceShopDataManager.UseEyesDisabled();
            FaceShopDataManager.UseHairDisabled();
            FaceShopDataManager.UseEyesEnable();
            FaceShopDataManager.UseHairEnable();
        }
    }

    public void CharacterSexWomanOption()
    {
        SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_itemSelect); //버튼 효과음

        //이전 선택된 성별과 다를경우에만 저장 및 버튼 UI 변경
        if (VariableManager.sexMan == true)
        {
            VariableManager.sexMan = false;

            PlayerPrefs.SetInt("SexOption", 0);
            PlayerPrefs.Save();

            CharacterSexCheckFaceChange(); //얼굴 이미지 및 버튼 UI 변경

            // These starting indices must stay within staticEyesCharacterList and
            // staticHairCharacterList, because the purchase code indexes those lists with them.
            VariableManager.eyesCharacterValue = 10;
            VariableManager.hairCharacterValue = 7;

            FaceShopDataManager.UseEyesDisabled();
            FaceShopDataManager.UseHairDisabled();
            FaceShopDataManager.UseEyesEnable();
            FaceShopDataManager.UseHairEnable();
        }
    }

    /// <summary>
    /// This is static so it can be called without a ButtonManager instance. It reads
    /// VariableManager.sexMan, so that flag has to be set before the call.
    /// </summary>
    public static void CharacterSexCheckFaceChange() //얼굴 이미지 및 버튼 UI 변경
    {
        if (VariableManager.sexMan)
        {
            UIManager.staticWomanCheckImag.GetComponent<Image>().enabled = false;
            UIManager.staticManCheckImag.GetComponent<Image>().enabled = true;

            // Sprite list entry 0 is used for the man and entry 1 for the woman. The eyes use
            // SpriteRenderer and the mouth and hair use UI Image, so the component types must stay
            // as written.
            FaceShopDataManager.staticFaceCharacterImage[0].GetComponent<SpriteRenderer>().sprite = FaceShopDataManager.staticFaceCharacterImageList[0]; //왼쪽 눈 이미지 변경
            FaceShopDataManager.staticFaceCharacterImage[1].GetComponent<SpriteRenderer>().sprite = FaceShopDataManager.staticFaceCharacterImageList[0]; //오른쪽 눈 이미지 변경
            FaceShopDataManager.staticFaceCharacterImage[2].GetComponent<Image>().sprite = FaceShopDataManager.staticFaceCharacterImageList[0]; //입 이미지 변경
            FaceShopDataManager.staticFaceCharacterImage[3].GetComponent<Image>().sprite = FaceShopDataManager.staticFaceCharacterImageList[0]; //머리 이미지 변경

            UIManager.staticEyesMan.SetActive(true); //꾸미기 UI에서 눈 아이템 리스트 최신화
            UIManager.staticHairMan.SetActive(true); //꾸미기 UI에서 헤어 아이템 리스트 최신화
            UIManager.staticEyesWoman.SetActive(false); //꾸미기 UI에서 눈 아이템 리스트 최신화
            UIManager.staticHairWoman.SetActive(false); //꾸미기 UI에서 헤어 아이템 리스트 최신화
        }
        else
        {
            UIManager.staticWomanCheckImag.GetComponent<Image>().enabled = true;
            UIManager.staticManCheckImag.GetComponent<Image>().enabled = false;

            FaceShopDataManager.staticFaceCharacterImage[0].GetComponent<SpriteRenderer>().sprite = FaceShopDataManager.staticFaceCharacterImageList[1]; //왼쪽 눈 이미지 변경
            FaceShopDataManager.staticFaceCharacterImage[1].GetComponent<SpriteRenderer>().sprite = FaceShopDataManager.staticFaceCharacterImageList[1]; //오른쪽 눈 이미지 변경
            FaceShopDataManager.staticFaceCharacterImage[2].GetComponent<Image>().sprite = FaceShopDataManager.staticFaceCharacterImageList[1]; //입 이미지 변경
            FaceShopDataManager.staticFaceCharacterImage[3].GetComponent<Image>().sprite = FaceShopDataManager.staticFaceCharacterImageList[1]; //머리 이미지 변경

            UIManager.staticEyesMan.SetActive(false); //꾸미기 UI에서 눈 아이템 리스트 최신화
            UIManager.staticHairMan.SetActive(false); //꾸미기 UI에서 헤어 아이템 리스트 최신화
            UIManager.staticEyesWoman.SetActive(true); //꾸미기 UI에서 눈 아이템 리스트 최신화
            UIManager.staticHairWoman.SetActive(true); //꾸미기 UI에서 헤어 아이템 리스트 최신화
        }
    }

    public void SoundOption() //캔버스 사운드 활성화 버튼 이벤트
    {
        SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_click); //버튼 효과음

        // A missing key reads as 0, so the first tap turns soundOption to 1.
        if (PlayerPrefs.GetInt("soundOption") == 1)
        {
            PlayerPrefs.SetInt("soundOption", 0);
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt("soundOption", 1);
            PlayerPrefs.Save();
        }

        // The stored value is read back and passed on after saving, so the mute state always
        // follows the preference.
        SoundManager.instance.SoundMuteOption(PlayerPrefs.GetInt("soundOption"));
    }


    //---------------------------------------------------코디네이션 팝업창 열기------------------------------------------------------------------

    public void ShotPopupOpen()
    {
        SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_click); //버튼 효과음

        UIManager.staticShopPopupCanvas.enabled = true; //선택 팝업창 활성화

        // The sound button is hidden while a popup is open and shown again when it closes.
        UIManager.staticSoundControlButton.SetActive(false);
    }

    public static void ShotPopupCloseStart() //코디네이션 팝업창 닫기 동작함수
    {
        SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_exit); //버튼 효과음

        UIManager.staticShopPopupCanvas.enabled = false; //선택 팝업창 비활성화

        UIManager.staticSoundControlButton.SetActive(true);
    }

    public void ShotPopupClose() //코디네이션 팝업창 닫기 버튼 이벤트
    {
        ShotPopupCloseStart(); //코디네이션 팝업창 닫기 함수 실행
    }




    //---------------------------------------------------꾸미기 팝업창 열기------------------------------------------------------------------

    public void FaceShotPopupOpen()
    {
        SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_click); //버튼 효과음

        UIManager.staticFaceShopPopupCanvas.enabled = true; //선택 팝업창 활성화

        UIManager.staticSoundControlButton.SetActive(false);
    }

    public static void FaceShotPopupCloseStart() //꾸미기 팝업창 닫기 동작함수
    {
        SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_exit); //버튼 효과음

        UIManager.staticFaceShopPopupCanvas.enabled = false; //선택 팝업창 비활성화

        UIManager.staticSoundControlButton.SetActive(true);
    }

    public void FaceShotPopupClose() //꾸미기 팝업창 닫기 버튼 이벤트
    {
        FaceShotPopupCloseStart(); //꾸미기 팝업창 닫기 함수 실행
    }



    //---------------------------------------------------구매 팝업창 닫기------------------------------------------------------------------

    public static void PurchasePopupCloseStart() //구매 팝업창 닫기 동작함수
    {
        SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_exit); //버튼 효과음

        // Closing clears every purchase-intent flag, so the next OK press cannot act on a request
        // from an earlier popup.
        UIManager.staticPurchasePopupCanvas.enabled = false; //선택 팝업창 비활성화
        VariableManager.purchasePopupBuyState = false;
        VariableManager.purchaseEyePopupBuyState = false;
        VariableManager.purchaseHairPopupBuyState = false;
        // Closing the ad offer without watching moves the game to gameOver, so declining continue
        // ends the run.
        if (VariableManager.purchaseAdsState == true)
        {
            VariableManager.purchaseAdsState = false;
            VariableManager.gameState = VariableManager.eGameState.gameOver;
            UIManager.UIChange();
        }
        VariableManager.purchaseReviewPopupState = false;
        VariableManager.androidEscapeQuit = false;
        VariableManager.PurchaseCoinState = false;
    }

    public void PurchasePopupClose() //구매 팝업창 닫기 버튼 이벤트
    {
        PurchasePopupCloseStart(); //구매 팝업창 닫기 함수 실행
    }

    public void PurchasePopupOK()
    {
        SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_click); //버튼 효과음

        // The branches are checked in a fixed order and only the first set flag is handled. Each
        // flag is cleared before its action, so a second OK press cannot run it twice.
        if (VariableManager.purchasePopupBuyState == true)
        {
            VariableManager.purchasePopupBuyState = false;

            //코디네이션 경우
            VariableManager.coinValue = VariableManager.coinValue - VariableManager.baseValue * ShopDataManager.staticShopCharacterList[VariableManager.shopCharacterValue].GetComponent<ShopCharacterButton>().purchasePrice; //해당 아이템 만큼의 코인 차감
            // Coins are stored in GameManager.userBaseData and saved right after the deduction, so
            // the stored balance always matches the balance on screen.
            GameManager.userBaseData[0].userCoin = VariableManager.coinValue;
            GameManager.SaveUserBaseData();
            UIManager.CoinTextChange();

            ShopDataManager.userShopCharacterData[VariableManager.shopCharacterValue].haveCheck = true; //코디네이션 구매 데이타 매니져
            ShopDataManager.SaveUserShopCharacterData(); //코디네이션 구매 데이터 저장

            //코디네이션 상점버튼 클래스(해당 번호 버튼)에 소유 상태로 설정
            ShopDataManager.staticShopCharacterList[VariableManager.shopCharacterValue].GetComponent<ShopCharacterButton>().haveCheck = true;

            // Use buttons stay disabled until PurchaseCharacterEnable runs after 0.7s, which gives
            // LockImageAni time to play. The eye and hair branches follow the same pattern.
            ShopDataManager.UseCharacterDisabled();
            ShopCharacterButton shopCharacterButton = ShopDataManager.staticShopCharacterList[VariableManager.shopCharacterValue].GetComponent<ShopCharacterButton>();
            shopCharacterButton.characterText.GetComponent<Text>().text = shopCharacterButton.characterName;
            shopCharacterButton.characterText.GetComponent<Text>().color = Color.black;
            ShopDataManager.staticShopCharacterList[VariableManager.shopCharacterValue].GetComponent<Animation>().Play("LockImageAni");

            // The coroutine is started by name, so renaming the method breaks it without a compile
            // error.
            StartCoroutine("PurchaseCharacterEnable");
        }
        else if (VariableManager.purchaseEyePopupBuyState == true)
        {
            VariableManager.purchaseEyePopupBuyState = false;

            //눈 꾸미기 경우
            VariableManager.coinValue = VariableManager.coinValue - VariableManager.baseValue * FaceShopDataManager.staticEyesCharacterList[VariableManager.eyesCharacterValue].GetComponent<ShopCharacterButton>().purchasePrice; //해당 아이템 만큼의 코인 차감
            GameManager.userBaseData[0].userCoin = VariableManager.coinValue;
            GameManager.SaveUserBaseData();
            UIManager.CoinTextChange();

            FaceShopDataManager.userCharacterEyesData[VariableManager.eyesCharacterValue].haveCheck = true; //꾸미기 구매 데이타 매니져
            FaceShopDataManager.SaveUserCharacterEyesData(); //꾸미기 구매 데이터 저장

            //꾸미기 상점버튼 클래스(해당 번호 버튼)에 소유 상태로 설정
            FaceShopDataManager.staticEyesCharacterList[VariableManager.eyesCharacterValue].GetComponent<ShopCharacterButton>().haveCheck = true;
            // The item name text is blanked after purchase, while the outfit branch shows the name
            // in black instead.
            FaceShopDataManager.staticEyesCharacterList[VariableManager.eyesCharacterValue].GetComponent<ShopCharacterButton>().characterText.GetComponent<Text>().text = ""; //꾸미기(눈) 이름 비활성화
            FaceShopDataManager.UseEyesDisabled(); //꾸미기 사용 버튼 전체 비활성화 상태 설정
            FaceShopDataManager.staticEyesCharacterList[VariableManager.eyesCharacterValue].GetComponent<Animation>().Play("LockImageAni");

            StartCoroutine("PurchaseEyesEnable");
        }
        else if (VariableManager.purchaseHairPopupBuyState == true)
        {
            VariableManager.purchaseHairPopupBuyState = false;

            //헤어 꾸미기 경우
            VariableManager.coinValue = VariableManager.coinValue - VariableManager.baseValue * FaceShopDataManager.staticHairCharacterList[VariableManager.hairCharacterValue].GetComponent<ShopCharacterButton>().purchasePrice; //해당 아이템 만큼의 코인 차감
            GameManager.userBaseData[0].userCoin = VariableManager.coinValue;
            GameManager.SaveUserBaseData();
            UIManager.CoinTextChange();

            FaceShopDataManager.userCharacterHairData[VariableManager.hairCharacterValue].haveCheck = true; //꾸미기 구매 데이타 매니져
            FaceShopDataManager.SaveUserCharacterHairData(); //꾸미기 구매 데이터 저장

            //꾸미기 상점버튼 클래스(해당 번호 버튼)에 소유 상태로 설정
            FaceShopDataManager.staticHairCharacterList[VariableManager.hairCharacterValue].GetComponent<ShopCharacterButton>().haveCheck = true;
            FaceShopDataManager.staticHairCharacterList[VariableManager.hairCharacterValue].GetComponent<ShopCharacterButton>().characterText.GetComponent<Text>().text = ""; //꾸미기(헤어) 이름 비활성화
            FaceShopDataManager.UseHairDisabled(); //꾸미기 사용 버튼 전체 비활성화 상태 설정
            FaceShopDataManager.staticHairCharacterList[VariableManager.hairCharacterValue].GetComponent<Animation>().Play("LockImageAni");

            StartCoroutine("PurchaseHairEnable");
        }

        else if (VariableManager.purchaseAdsState == true)
        {
            VariableManager.purchaseAdsState = false;

            GameContinue(); //광고 시작
        }
        else if (VariableManager.purchaseReviewPopupState == true)
        {
            VariableManager.purchaseReviewPopupState = false;

            Application.OpenURL("market://details?id=com.examplestudio.app"); //리뷰 페이지 열기
        }

        else if (VariableManager.androidEscapeQuit == true)
        {
            VariableManager.androidEscapeQuit = false;

            Application.Quit(); //종료
        }

        else if (VariableManager.PurchaseCoinState == true)
        {
            // This only sets CoinBuyStartState; the coin purchase itself is started elsewhere from
            // that flag.
            VariableManager.CoinBuyStartState = true;
            VariableManager.PurchaseCoinState = false;
        }

        // The popup is always hidden after OK, even when no flag was set.
        UIManager.staticPurchasePopupCanvas.enabled = false; //선택 팝업창 비활성화
    }

    IEnumerator PurchaseCharacterEnable()
    {
        // The cloud save runs only after the delay, once the local data has already been saved.
        yield return new WaitForSeconds(0.7f);
        //코디네이션 구매 버튼 활성화 변경
        ShopDataManager.UseCharacterEnable(); //코디네이션 사용 버튼 전체 활성화 상태 설정

        // 구글 플레이 클라우드 저장
        GooglePlayGamesManager.AutomaticUserDataCloudSave();
    }
    IEnumerator PurchaseEyesEnable()
    {
        yield return new WaitForSeconds(0.7f);
        FaceShopDataManager.UseEyesEnable(); //꾸미기 사용 버튼 전체 활성화 상태 설정

        // 구글 플레이 클라우드 저장
        GooglePlayGamesManager.AutomaticUserDataCloudSave();
    }
    IEnumerator PurchaseHairEnable()
    {
        yield return new WaitForSeconds(0.7f);
        FaceShopDataManager.UseHairEnable(); //꾸미기 사용 버튼 전체 활성화 상태 설정

        // 구글 플레이 클라우드 저장
        GooglePlayGamesManager.AutomaticUserDataCloudSave();
    }


    //-------------------------------------------------- 일반 버튼 터치 이벤트--------------------------------------------------------------------

    IEnumerator ButtonDownLoop()
    {
        // The loop runs four times, so the scale becomes 0.95^4 ≈ 0.815 of its value. Pressing
        // again before release shrinks it further, because the scale is multiplied from its
        // current value.
        for (int i = 0; i <= 3; i++)
        {
            transform.localScale = new Vector3(transform.localScale.x * 0.95f, transform.localScale.y * 0.95f, transform.localScale.z);
            yield return null;
        }
    }

    public void ButtonDownState() //버튼 클릭시 버튼 작아지게 하는 애니메이션
    {
        StartCoroutine("ButtonDownLoop");
    }

    public void ButtonUpState()//버튼 원복
    {
        // Only x and y are restored; z keeps its current value.
        transform.localScale = new Vector3(buttonScaleStartX, buttonScaleStartY, transform.localScale.z);
    }

    public void ContinueButton() //이어하기 이벤트
    {
        SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_click); //버튼 효과음

        // The state passes through inGame so UIChange builds the in-game UI, then is set to
        // AdPopup without a second UIChange.
        VariableManager.gameState = VariableManager.eGameState.inGame;
        UIManager.UIChange();
        VariableManager.gameState = VariableManager.eGameState.AdPopup;

        //영상 광고 보기
        VariableManager.purchaseAdsState = true;
        UIManager.PurchaseAdsConfirmPopup(UIManager.AdsStaticImage);
    }

    public void GameContinue()
    {
        SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_click); //버튼 효과음

        UnityAdsManager.GameContinueAdStart = true;
    }

    public void RetryButton() //다시 시작 이벤트
    {
        SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_click); //버튼 효과음

        EffectManager.whiteEffectStart = true;

        VariableManager.gameState = VariableManager.eGameState.gameMain;
        GameManager.ReStartPositionState(); //다시 시작 위치값
        UIManager.UIChange(); //UI 상태 변경
    }

    public void LanguageChangeButton() //다국어 전환 버튼
    {
        SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_click); //버튼 효과음

        //현재 상태가 한국어의 경우 영어버전으로 변경, 버튼 텍스트도 변경.
        if (VariableManager.languageString == "Korean")
        {
            gameObject.GetComponentInChildren<Text>().text = "ENG";
            VariableManager.languageString = "English";

            // LanguageSetting runs after languageString changes, so it picks up the new language
            // before the dialogue is shown again.
            GameStringManager.LanguageSetting();

            PlayerPrefs.SetString("systemLanguage", "English");
            PlayerPrefs.Save();

            DialogueManager.DialogueShow();
        }
        //현재 상태가 기타언어의 경우 한국어 버전으로 변경, 버튼 텍스트도 변경.
        else
        {
            gameObject.GetComponentInChildren<Text>().text = "KOR";
            VariableManager.languageString = "Korean";

            GameStringManager.LanguageSetting();

            PlayerPrefs.SetString("systemLanguage", "Korean");
            PlayerPrefs.Save();

            DialogueManager.DialogueShow();
        }
    }

    public void FaceBookOpen() //페이스북 열기
    {
        Application.OpenURL("https://m.facebook.com/example-page/");
    }


    public static void ButtonSetOpenCloseStart() //버튼 세트 열었다 닫기
    {
        // Closing plays the click sound and opening plays the exit sound.
        if (VariableManager.buttonSetOpen == true)
        {
            SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_click); //버튼 효과음

            VariableManager.buttonSetOpen = false;
            UIManager.staticButtonSetOBJ.GetComponent<Animation>().Play("ButtonCloseAni");
        }
        else if (VariableManager.buttonSetOpen == false)
        {
            SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_exit); //버튼 효과음

            VariableManager.buttonSetOpen = true;
            UIManager.staticButtonSetOBJ.GetComponent<Animation>().Play("ButtonOpenAni");
        }
    }

    public void ButtonSetOpenClose()
    {
        ButtonSetOpenCloseStart();
    }




    //-----------------------------------------------------공유하기 버튼------------------------------------------------------------------
    //-------------------------------------------------------------------------------------------------------------------------------------
    public void OnShareButton()
    {
        SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_click); //버튼 효과음
        SoundManager.instance.VoiceSoundPlay(SoundManager.eEffectSound.effect_camera); //카메라 보이스 사운드

        EffectManager.whiteEffectStart = true;

        RenderCamera.CaptureScreen(); //현재 화면 캡쳐 후 텍스쳐 생성
        StartCoroutine("OnShareStart"); //캡쳐한 이미지를 공유하기 코루틴
    }

    //-----------------------------------연결 서브창-----------------------------------

    IEnumerator OnShareStart() //캡쳐한 이미지를 공유하기 코루틴
    {
        // The wait lets the white flash and the capture finish first. The 0.35s mute before
        // opening the share sheet keeps the camera sound out of the capture.
        yield return new WaitForSeconds(0.5f); //0.5초 기다리기(화면 바뀌는것을 기다림)
        SoundManager.efxStaticSource.mute = true;
        SoundManager.voiceStaticSource.mute = true;
        SoundManager.bgmStaticSource.mute = true;
        yield return new WaitForSeconds(0.35f); //0.35초 기다리기
        // Unmuting runs right after shareImageWithText returns, not when the share sheet closes.
        generalShare.shareImageWithText("MyGameApp", GameStringManager.staticShareText, RenderCamera.screenShotTexture);
        //공유 문구와 이미지를 가지고 공유하기 창 열기

        SoundManager.efxStaticSource.mute = false;
        SoundManager.voiceStaticSource.mute = false;
        SoundManager.bgmStaticSource.mute = false;
    }


    //----------------------------- 구글 플레이 게임 서비스 연결 서브창 ---------------------------------

    public void ShowAchievementUI()
    {
        SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_click); //버튼 효과음

        //업적 UI 열기
        GooglePlayGamesManager.ShowAchievementUI();
    }

    public void ShowLeaderboardUI()
    {
        SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_click); //버튼 효과음

        //리더보드 UI 열기
        GooglePlayGamesManager.ShowLeaderboardUI();
    }

    public void CloudSave()
    {
        SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_click); //버튼 효과음

        //클라우드 저장
        GooglePlayGamesManager.SaveToCloud();
    }

    public void CloudPopupOKButton()
    {
        GooglePlayGamesManager.CloudPopupCanvasOKButton();
    }

    public void CloudPopupCanvasEXIT()
    {
        GooglePlayGamesManager.staticCloudPopupCanvas.enabled = false;
    }

    public void CloudConfirmPopupCanvasOKButton()
    {
        GooglePlayGamesManager.staticCloudPopupCanvas.enabled = false;
        GooglePlayGamesManager.staticCloudConfirmPopupCanvas.enabled = false;
    }

    public void CloudLoad()
    {
        SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_click); //버튼 효과음

        GooglePlayGamesManager.LoadFromCloudStart();
    }

    //무료로 코인 얻기 위한 보상형 광고 버튼(유니티보상형 광고 버튼)
    public void BonusCoinButton()
    {
        SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_click); //버튼 효과음

        // The ads manager reacts to this flag. The button hides itself so the reward cannot be
        // asked for twice.
        UnityAdsManager.BonusCoinButtonAdStart = true;

        gameObject.SetActive(false);
    }

    //코인 구매 버튼
    public void PurchaseCoinButton()
    {
        SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_click); //버튼 효과음

        VariableManager.PurchaseCoinState = true;

       UIManager.PurchaseCoinPopup(GameManager.staticCoinImageSprite);

    }

    public void test()
    {
    }
}
