/*
 * Wraps the Unity Ads placements the game uses. Static checks report whether a placement is ready,
 * and instance methods show it with a callback that applies the result. Static code asks for an ad
 * by setting one of the three Start flags, which FixedUpdate turns into a Show call on this
 * component and then clears. A finished rewarded ad adds 50 displayed coins and saves them; a
 * finished continue ad puts the game back in play.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour {

    /// <summary>
    /// Sprite shown in the bonus coin popup after a finished rewarded ad.
    /// </summary>
    public Sprite CoinImage;

    public static bool GameContinueAdStart = false;
    public static bool BonusCoinButtonAdStart = false;
    public static bool MainAdsPleaseStart = false;


    //AdCheck
    public static bool ShowBonusCoinButtonAdCheck()
    {
        if (Advertisement.IsReady("rewardedVideo"))
            return true;
        else
            return false;
    }

    public static bool ShowGameContinueButtonAdCheck()
    {
        if (Advertisement.IsReady("gameContinueButton"))
            return true;
        else
            return false;
    }

    public static bool ShowMainAdsPleaseAdCheck()
    {
        if (Advertisement.IsReady("mainAdsPleasePopup"))
            return true;
        else
            return false;
    }


    //AdStart
    public void ShowBonusCoinButtonAd()
    {
        

        // If the placement is not ready the request is dropped and not retried, because
        // FixedUpdate clears the flag either way.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = BonusCoinButtonHandleShowResult };

            Advertisement.Show("rewardedVideo", options);
        }
    }

    public void ShowGameContinueButtonAd()
    {


        if (Advertisement.IsReady("gameContinueButton"))
        {
            var options = new ShowOptions { resultCallback = GameContinueButtonHandleShowResult };

            Advertisement.Show("gameContinueButton", options);
        }
    }

    public void ShowMainAdsPleaseAd()
    {
        if (Advertisement.IsReady("mainAdsPleasePopup"))
        {
            // This placement shares the bonus coin callback, so finishing it grants the same coin
            // reward.
            var options = new ShowOptions { resultCallback = BonusCoinButtonHandleShowResult };

            Advertisement.Show("mainAdsPleasePopup", options);
        }
    }




    //ResultCallback
    void BonusCoinButtonHandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                //add Coin
                VariableManager.coinValue += VariableManager.baseValue * 50;
                GameManager.userBaseData[0].userCoin = VariableManager.coinValue;
                GameManager.SaveUserBaseData();
                UIManager.CoinTextChange();
                VariableManager.purchasePopupBuyState = false;
                UIManager.BonusCoinPopup(CoinImage);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    void GameContinueButtonHandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                // Returning to inGame also makes the continue countdown coroutine stop before it
                // can set game over.
                VariableManager.gameState = VariableManager.eGameState.inGame;

                // Only the first shot that is moving and above y 7 is respawned, and its
                // character's base expression is restored.
                if (VariableManager.shot1MoveState && GameManager.shot1Trans.position.y > 7.0f)
                {
                    VariableManager.shot1Respawn = true;
                    FaceExpressionControll.CharacterBaseExpression(1);
                }
                else if (VariableManager.shot2MoveState && GameManager.shot2Trans.position.y > 7.0f)
                {
                    VariableManager.shot2Respawn = true;
                    FaceExpressionControll.CharacterBaseExpression(2);
                }

                VariableManager.GameContinueState = false;
                break;
            // Skipped or failed ads are only logged; no reward is given and no state changes here.
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    void FixedUpdate()
    {

        if (GameContinueAdStart)
        {
            ShowGameContinueButtonAd();
            GameContinueAdStart = false;
        }



        if (BonusCoinButtonAdStart)
        {
            ShowBonusCoinButtonAd();
            BonusCoinButtonAdStart = false;
        }

        if (MainAdsPleaseStart)
        {
            ShowMainAdsPleaseAd();
            MainAdsPleaseStart = false;
        }
    }

}
