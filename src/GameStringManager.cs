/*
 * Chooses the Korean or English string set and copies its texts into static fields that other
 * scripts read. Start keeps the two GameString holders in statics and stores the device language
 * in PlayerPrefs on the first run, reusing that saved value afterwards. It then labels the
 * language text KOR or ENG and calls LanguageSetting. LanguageSetting fills every popup string,
 * writes the six cloud-save labels, and then refreshes the dialogue strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStringManager : MonoBehaviour
{
    public GameObject gameStringKorea;
    public GameObject gameStringEnglish;
    public static GameObject staticGameStringKorea;
    public static GameObject staticGameStringEnglish;

    public GameObject languageText;

    // 팝업/스트링 각 텍스트 스트링
    public static string staticNotEnoughCoinPopup;
    public static string staticPurchaseConfirmPopup;
    public static string staticPurchaseAdsConfirmPopup;
    public static string staticReviewPopup;
    public static string staticQuitPopup;
    public static string staticBonusCoinPopup;
    public static string staticPurchaseCoinPopup;
    public static string staticPurchaseCoinFinishPopup;
    public static string staticPleaseAdsTalkText;
    public static string staticPleaseAdsText;
    public static string staticShareText;
    public static string staticInAppPurchaserBaseText;
    public static string staticInAppPurchaserCancelText;
    public static string staticInAppPurchaserLoadFailText;

    // Use this for initialization
    void Start()
    {
        staticGameStringKorea = gameStringKorea;
        staticGameStringEnglish = gameStringEnglish;

        // 최초 언어값 셋팅
        if (PlayerPrefs.HasKey("systemLanguage") == false)
        {
            // Application.systemLanguage.ToString() yields the enum name, such as Korean, which is
            // the only value compared below. The choice is saved once, so a later change of device
            // language has no effect here.
            PlayerPrefs.SetString("systemLanguage", Application.systemLanguage.ToString());
            PlayerPrefs.Save();
        }

        VariableManager.languageString = PlayerPrefs.GetString("systemLanguage");

        // Any language other than Korean gets the English label and strings.
        if (VariableManager.languageString == "Korean")
        {
            languageText.GetComponent<Text>().text = "KOR";
        }
        else
        {
            languageText.GetComponent<Text>().text = "ENG";
        }

        LanguageSetting();
    }

    // 언어체크 후 설정
    // 데이터 스트링 초기화 시점에 따라. 대화 텍스트의 스트링 변수가 초기화 안될때문에 대화 텍스트 스트링 전용 함수 만들어서 값 전달
    public static void LanguageSetting()
    {
        // 한국어일 때
        if (VariableManager.languageString == "Korean")
        {
            // 팝업 텍스트 스태틱 변수 세팅
            staticNotEnoughCoinPopup = staticGameStringKorea.GetComponent<GameString>().NotEnoughCoinPopup;
            // LanguageSetting is static and can be called from anywhere, but it reads the holders
            // Start stores, so it works only after Start. Calling it again after
            // VariableManager.languageString changes swaps every string.
            staticPurchaseConfirmPopup = staticGameStringKorea.GetComponent<GameString>().PurchaseConfirmPopup;
            staticPurchaseAdsConfirmPopup = staticGameStringKorea.GetComponent<GameString>().PurchaseAdsConfirmPopup;
            staticReviewPopup = staticGameStringKorea.GetComponent<GameString>().ReviewPopup;
            staticQuitPopup = staticGameStringKorea.GetComponent<GameString>().QuitPopup;
            staticBonusCoinPopup = staticGameStringKorea.GetComponent<GameString>().BonusCoinPopup;
            staticPurchaseCoinPopup = staticGameStringKorea.GetComponent<GameString>().PurchaseCoinPopup;
            staticPurchaseCoinFinishPopup = staticGameStringKorea.GetComponent<GameString>().PurchaseCoinFinishPopup;
            staticPleaseAdsTalkText = staticGameStringKorea.GetComponent<GameString>().PleaseAdsTalkText;
            staticPleaseAdsText = staticGameStringKorea.GetComponent<GameString>().PleaseAdsText;
            staticShareText = staticGameStringKorea.GetComponent<GameString>().ShareText;
            staticInAppPurchaserBaseText = staticGameStringKorea.GetComponent<GameString>().InAppPurchaserBaseText;
            staticInAppPurchaserCancelText = staticGameStringKorea.GetComponent<GameString>().InAppPurchaserCancelText;
            staticInAppPurchaserLoadFailText = staticGameStringKorea.GetComponent<GameString>().InAppPurchaserLoadFailText;
            // 스크립트 영역에서 표출되는 유아이는 초기화
            GooglePlayGamesManager.staticSaveBaseText.GetComponent<Text>().text = staticGameStringKorea.GetComponent<GameString>().CloudDataStringSet[0];
            GooglePlayGamesManager.staticLoadBaseText.GetComponent<Text>().text = staticGameStringKorea.GetComponent<GameString>().CloudDataStringSet[1];
            GooglePlayGamesManager.staticBaseText.GetComponent<Text>().text = staticGameStringKorea.GetComponent<GameString>().CloudDataStringSet[2];
            GooglePlayGamesManager.staticBadText.GetComponent<Text>().text = staticGameStringKorea.GetComponent<GameString>().CloudDataStringSet[3];
            GooglePlayGamesManager.staticLoadFailText.GetComponent<Text>().text = staticGameStringKorea.GetComponent<GameString>().CloudDataStringSet[4];
            GooglePlayGamesManager.staticLoadingText.GetComponent<Text>().text = staticGameStringKorea.GetComponent<GameString>().CloudDataStringSet[5];
         }
        // 영어일 때
        else
        {
            // 팝업 텍스트 스태틱 변수 세팅
            staticNotEnoughCoinPopup = staticGameStringEnglish.GetComponent<GameString>().NotEnoughCoinPopup;
            staticPurchaseConfirmPopup = staticGameStringEnglish.GetComponent<GameString>().PurchaseConfirmPopup;
            staticPurchaseAdsConfirmPopup = staticGameStringEnglish.GetComponent<GameString>().PurchaseAdsConfirmPopup;
            staticReviewPopup = staticGameStringEnglish.GetComponent<GameString>().ReviewPopup;
            staticQuitPopup = staticGameStringEnglish.GetComponent<GameString>().QuitPopup;
            staticBonusCoinPopup = staticGameStringEnglish.GetComponent<GameString>().BonusCoinPopup;
            staticPurchaseCoinPopup = staticGameStringEnglish.GetComponent<GameString>().PurchaseCoinPopup;
            staticPurchaseCoinFinishPopup = staticGameStringEnglish.GetComponent<GameString>().PurchaseCoinFinishPopup;
            staticPleaseAdsTalkText = staticGameStringEnglish.GetComponent<GameString>().PleaseAdsTalkText;
            staticPleaseAdsText = staticGameStringEnglish.GetComponent<GameString>().PleaseAdsText;
            staticShareText = staticGameStringEnglish.GetComponent<GameString>().ShareText;
            staticInAppPurchaserBaseText = staticGameStringEnglish.GetComponent<GameString>().InAppPurchaserBaseText;
            staticInAppPurchaserCancelText = staticGameStringEnglish.GetComponent<GameString>().InAppPurchaserCancelText;
            staticInAppPurchaserLoadFailText = staticGameStringEnglish.GetComponent<GameString>().InAppPurchaserLoadFailText;
            // 스크립트 영역에서 표출되는 유아이는 초기화
            GooglePlayGamesManager.staticSaveBaseText.GetComponent<Text>().text = staticGameStringEnglish.GetComponent<GameString>().CloudDataStringSet[0];
            GooglePlayGamesManager.staticLoadBaseText.GetComponent<Text>().text = staticGameStringEnglish.GetComponent<GameString>().CloudDataStringSet[1];
            GooglePlayGamesManager.staticBaseText.GetComponent<Text>().text = staticGameStringEnglish.GetComponent<GameString>().CloudDataStringSet[2];
            GooglePlayGamesManager.staticBadText.GetComponent<Text>().text = staticGameStringEnglish.GetComponent<GameString>().CloudDataStringSet[3];
            GooglePlayGamesManager.staticLoadFailText.GetComponent<Text>().text = staticGameStringEnglish.GetComponent<GameString>().CloudDataStringSet[4];
            GooglePlayGamesManager.staticLoadingText.GetComponent<Text>().text = staticGameStringEnglish.GetComponent<GameString>().CloudDataStringSet[5];
        }

        // 대화 문자열 초기화
        DialogueManager.DialogueStringSetting();
    }
}
