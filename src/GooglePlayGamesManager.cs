using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;

/// <summary>
/// Google Play Games: sign-in, cloud save and load of the user data, achievement and leaderboard.
/// Awake copies the Inspector references into statics, as UIManager does.
/// </summary>
public class GooglePlayGamesManager : MonoBehaviour
{
    // Settings: Play Console ids (placeholders) and the saved-game name.
    const string AchievementId = "achievement_placeholder";
    const string LeaderboardId = "leaderboard_placeholder";
    const string SavedGameName = "userBaseData";

    public Canvas cloudPopupCanvas;
    public Canvas cloudConfirmPopupCanvas;
    public GameObject coinValue;
    public GameObject bestScoreValue;
    public GameObject saveBaseText;
    public GameObject loadBaseText;
    public GameObject baseText;
    public GameObject badText;
    public GameObject loadFailText;
    public GameObject loadingText;

    public static Canvas staticCloudPopupCanvas;
    public static Canvas staticCloudConfirmPopupCanvas;
    public static GameObject staticCoinValue;
    public static GameObject staticBestScoreValue;
    public static GameObject staticSaveBaseText;
    public static GameObject staticLoadBaseText;
    public static GameObject staticBaseText;
    public static GameObject staticBadText;
    public static GameObject staticLoadFailText;
    public static GameObject staticLoadingText;

    // What the cloud popup's OK does: save (true) or load (false).
    static bool saveAsked;

    void Awake()
    {
        staticCloudPopupCanvas = cloudPopupCanvas;
        staticCloudConfirmPopupCanvas = cloudConfirmPopupCanvas;
        staticCoinValue = coinValue;
        staticBestScoreValue = bestScoreValue;
        staticSaveBaseText = saveBaseText;
        staticLoadBaseText = loadBaseText;
        staticBaseText = baseText;
        staticBadText = badText;
        staticLoadFailText = loadFailText;
        staticLoadingText = loadingText;
    }

    void Start()
    {
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(success => Debug.Log("Google Play Games sign-in: " + success));
    }

    // Shows only the given text of the two popups.
    static void ShowText(GameObject text)
    {
        staticSaveBaseText.SetActive(text == staticSaveBaseText);
        staticLoadBaseText.SetActive(text == staticLoadBaseText);
        staticBaseText.SetActive(text == staticBaseText);
        staticBadText.SetActive(text == staticBadText);
        staticLoadFailText.SetActive(text == staticLoadFailText);
        staticLoadingText.SetActive(text == staticLoadingText);
    }

    public static void SaveToCloud()
    {
        saveAsked = true;
        staticCloudPopupCanvas.enabled = true;
        ShowText(staticSaveBaseText);
    }

    public static void LoadFromCloudStart()
    {
        saveAsked = false;
        staticCloudPopupCanvas.enabled = true;
        ShowText(staticLoadBaseText);
    }

    // OK on the cloud popup: do what was asked, then the confirm popup shows the outcome.
    public static void CloudPopupCanvasOKButton()
    {
        staticCloudConfirmPopupCanvas.enabled = true;

        if (!Social.localUser.authenticated)
        {
            ShowText(staticBadText);
            return;
        }

        ShowText(staticLoadingText);

        if (saveAsked)
        {
            WriteToCloud(ok =>
            {
                if (ok) GameManager.ShowLoadUserBaseData(string.Empty);
                ShowText(ok ? staticBaseText : staticLoadFailText);
            });
        }
        else
        {
            ReadFromCloud(ok => ShowText(ok ? staticBaseText : staticLoadFailText));
        }
    }

    // The same save without popups, after purchases.
    public static void AutomaticUserDataCloudSave()
    {
        if (Social.localUser.authenticated)
        {
            WriteToCloud(ok => Debug.Log("Automatic cloud save: " + ok));
        }
    }

    // Opens the saved game; done(false) if it cannot be opened.
    static void Open(System.Action<SavedGameMetadata> opened, System.Action<bool> done)
    {
        PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(SavedGameName,
            DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, (status, meta) =>
        {
            if (status == SavedGameRequestStatus.Success) opened(meta);
            else done(false);
        });
    }

    // Writes the stored userBaseData string to the saved game.
    static void WriteToCloud(System.Action<bool> done)
    {
        byte[] data = System.Text.Encoding.UTF8.GetBytes(PlayerPrefs.GetString("userBaseData"));

        Open(meta => PlayGamesPlatform.Instance.SavedGame.CommitUpdate(meta, new SavedGameMetadataUpdate(), data,
            (status, written) => done(status == SavedGameRequestStatus.Success)), done);
    }

    // Reads the saved game back, shows it, applies it and saves it locally.
    static void ReadFromCloud(System.Action<bool> done)
    {
        Open(meta => PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(meta, (status, data) =>
        {
            if (status == SavedGameRequestStatus.Success)
            {
                // An empty cloud keeps and shows the current data.
                GameManager.ShowLoadUserBaseData(System.Text.Encoding.UTF8.GetString(data));
                VariableManager.coinValue = GameManager.userBaseData[0].userCoin;
                VariableManager.bestScoreValue = GameManager.userBaseData[0].bestScoreValue;
                GameManager.SaveUserBaseData();
                UIManager.CoinTextChange();
            }
            done(status == SavedGameRequestStatus.Success);
        }), done);
    }

    public static void UnlockAchievement()
    {
        Social.ReportProgress(AchievementId, 100.0, success => Debug.Log("Achievement unlocked: " + success));
    }

    public static void ReportScore()
    {
        Social.ReportScore(VariableManager.bestScoreValue / VariableManager.baseValue, LeaderboardId,
            success => Debug.Log("Score reported: " + success));
    }

    public static void ShowAchievementUI()
    {
        Social.ShowAchievementsUI();
    }

    public static void ShowLeaderboardUI()
    {
        Social.ShowLeaderboardUI();
    }
}
