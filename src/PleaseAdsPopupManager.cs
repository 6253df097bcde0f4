/*
 * Shows a popup asking the player to watch an ad when the play count equals a randomly chosen
 * number and the ad check passes; OK sets a flag on the ad manager, and Close only hides the
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PleaseAdsPopupManager : MonoBehaviour {

    public GameObject talk;
    public GameObject please;

    public static GameObject staticTalk;
    public static GameObject staticPlease;

    public static int PleaseAdsShowCount = 10;
    public static int PlayCountCheck;

    private void Start()
    {
        // Int overload, so the count is 3 to 6 and the initial 10 is replaced at startup.
        PleaseAdsShowCount = Random.Range(3, 7);

        staticTalk = talk;
        staticPlease = please;
    }

    public static void PleaseAdsShowCheck()
    {
        // Needs an exact match between the two counts.
        if (PleaseAdsShowCount == PlayCountCheck)
        {
            //발매 후
            if (UnityAdsManager.ShowMainAdsPleaseAdCheck())
            {
                UIManager.staticPleaseAdsPopupCanvas.enabled = true;
                staticTalk.GetComponent<Text>().text = GameStringManager.staticPleaseAdsTalkText;
                staticPlease.GetComponent<Text>().text = GameStringManager.staticPleaseAdsText;
            }
        }
    }

    public void PleaseAdsPopupClose()
    {
        UIManager.staticPleaseAdsPopupCanvas.enabled = false;
    }
    public void PleaseAdsPopupOK()
    {
        UnityAdsManager.MainAdsPleaseStart = true;
        UIManager.staticPleaseAdsPopupCanvas.enabled = false;
    }
}
