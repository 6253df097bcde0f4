/*
 * Drives the game's screens from the shared game state. Awake copies the scene references set in
 * the Inspector into static fields, so static methods elsewhere can switch canvases, fill text and
 * open popups without holding an instance. UIChange reads VariableManager.gameState and turns each
 * canvas on or off to match it, while ScoreTextChange and CoinTextChange refresh the counters.
 * Static code cannot start coroutines, so it raises continueCountDownState or
 * tapToShotImageScalingstate, and FixedUpdate on this instance starts the matching coroutine.
 * Awake must run before any static member here is used, because the static fields start as null.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {  

    public Canvas gameMainCanvas;
    public Canvas inGameScoreCanvas;
    public Canvas continueCanvas;
    public Canvas gameOverCanvas;
    public Canvas shopPopupCanvas;
    public Canvas purchasePopupCanvas;
    public Canvas faceShopPopupCanvas;
    public Canvas pleaseAdsPopupCanvas;

    public GameObject eyesMan;
    public GameObject hairMan;
    public GameObject eyesWoman;
    public GameObject hairWoman;
    public GameObject manCheckImag;
    public GameObject womanCheckImag;

    public Text scoreText;
    public Text bestText;
    public Text coinText;

    public Text bestScoreText;
    public Text bestScoreValue;

    /// <summary>
    /// Bar whose x scale shrinks during the continue countdown; its starting width is put back when
    /// the countdown ends or is cancelled.
    /// </summary>
    public GameObject countDownImage;
    
    
    //StaticVariable
    public static Canvas staticGameMainCanvas = null;
    public static Canvas staticInGameScoreCanvas = null;
    public static Canvas staticContinueCanvas = null;
    public static Canvas staticGameOverCanvas = null;    
    public static Canvas staticShopPopupCanvas = null;
    public static Canvas staticPurchasePopupCanvas = null;
    public static Canvas staticFaceShopPopupCanvas = null;
    public static Canvas staticPleaseAdsPopupCanvas = null;


    public static GameObject staticEyesMan = null;
    public static GameObject staticHairMan = null;
    public static GameObject staticEyesWoman = null;
    public static GameObject staticHairWoman = null;
    public static GameObject staticManCheckImag = null;
    public static GameObject staticWomanCheckImag = null;

    public static Text staticScoreText = null;
    public static Text staticBestText = null;
    public static Text staticCoinText = null;

    public static Text staticBestScoreText;
    public static Text staticBestScoreValue;

    /// <summary>
    /// Width captured when a countdown starts. It is the base for each step's decrement and the
    /// value restored at the end.
    /// </summary>
    private float startScaleX;

    private float scalingFrame = 50f;
    /// <summary>
    /// Set by ContinueCountDown and cleared by FixedUpdate as soon as the coroutine starts, so each
    /// request starts one countdown rather than one per physics step.
    /// </summary>
    public static bool continueCountDownState;
    private float ContinueCountDownTime = 1.5f;

    /// <summary>
    /// Set by UIChange on entering the main screen and consumed by FixedUpdate only while the state
    /// is still gameMain.
    /// </summary>
    public static bool tapToShotImageScalingstate;

    //Purchase Value
    public Image purchasePopupItemImage;
    public Image purchasePopupEyeGlassesImage;
    public Text purchasePopupText;
    public static Image staticPurchasePopupItemImage;
    public static Image staticPurchasePopupEyeGlassesImage;
    public static Text staticPurchasePopupText;

    public GameObject SoundControlButton;
    public static GameObject staticSoundControlButton;
    public Sprite AdsImage;
    public static Sprite AdsStaticImage;

    public GameObject buttonSetOBJ;
    public static GameObject staticButtonSetOBJ;



    //BonusCoinButton
    public GameObject BonusCoinButton;
    public static GameObject staticBonusCoinButton;

    /// <summary>
    /// Copies every Inspector reference into its static twin; if more than one UIManager wakes, the
    /// last one's references win.
    /// </summary>
    void Awake()
    {
        staticScoreText = scoreText;
        staticBestText = bestText;
        staticCoinText = coinText;
        staticGameMainCanvas = gameMainCanvas;
        staticInGameScoreCanvas = inGameScoreCanvas;
        staticContinueCanvas = continueCanvas;
        staticGameOverCanvas = gameOverCanvas;
        staticBestScoreText = bestScoreText;
        staticBestScoreValue = bestScoreValue;
        staticShopPopupCanvas = shopPopupCanvas;
        staticPleaseAdsPopupCanvas = pleaseAdsPopupCanvas;
        staticPurchasePopupCanvas = purchasePopupCanvas;
        staticPurchasePopupItemImage = purchasePopupItemImage;
        staticPurchasePopupText = purchasePopupText;
        staticSoundControlButton = SoundControlButton;
        staticFaceShopPopupCanvas = faceShopPopupCanvas;

        staticEyesMan = eyesMan;
        staticHairMan = hairMan;
        staticEyesWoman = eyesWoman;
        staticHairWoman = hairWoman;
        staticManCheckImag = manCheckImag;
        staticWomanCheckImag = womanCheckImag;

        AdsStaticImage = AdsImage;

        staticButtonSetOBJ = buttonSetOBJ;

        staticBonusCoinButton = BonusCoinButton;

        staticPurchasePopupEyeGlassesImage = purchasePopupEyeGlassesImage;
    }

    /// <summary>
    /// Each physics step keeps the best score level with the current score and saves it as soon as
    /// it is beaten, then turns pending flags into coroutines on this instance.
    /// </summary>
    void FixedUpdate()
    {

        if (VariableManager.bestScoreValue < VariableManager.scoreValue)
        {
            VariableManager.bestScoreValue = VariableManager.scoreValue;
            // Writes the new best into the first user record and saves it. This repeats on every
            // step where the score rises past the stored best again.
            GameManager.userBaseData[0].bestScoreValue = VariableManager.bestScoreValue;
            GameManager.SaveUserBaseData();
        }

        if (continueCountDownState)
        {
            StartCoroutine("ContinueCountImageScaling");
            continueCountDownState = false;
        }

        // If the state has already left gameMain, the flag stays set and the loop starts on the
        // next return to the main screen.
        if (tapToShotImageScalingstate && VariableManager.gameState == VariableManager.eGameState.gameMain)
        {
            StartCoroutine("TapToShotImageScalingStart"); 
            tapToShotImageScalingstate = false;
            
        }
    }


    //Not Enough Coin Popup
    public static void NotEnoughCoinPopup(Sprite itemImage)
    {
        // Every popup method below reuses the one purchase popup: it sets the item image's size
        // for its kind of item, its sprite and the message. All of them except the eyes popup hide
        // the glasses overlay, so an overlay left by an earlier eyes popup does not show.
        staticPurchasePopupEyeGlassesImage.GetComponent<Image>().enabled = false;
        staticPurchasePopupCanvas.enabled = true;
        staticPurchasePopupItemImage.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);

        staticPurchasePopupItemImage.GetComponent<Image>().sprite = itemImage;
        staticPurchasePopupText.text = GameStringManager.staticNotEnoughCoinPopup;

    }

    //Bonus Coin Popup
    public static void BonusCoinPopup(Sprite itemImage)
    {
        staticPurchasePopupEyeGlassesImage.GetComponent<Image>().enabled = false;
        staticPurchasePopupCanvas.enabled = true;
        staticPurchasePopupItemImage.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);

        staticPurchasePopupItemImage.GetComponent<Image>().sprite = itemImage;
        staticPurchasePopupText.text = GameStringManager.staticBonusCoinPopup;
    }

    //Coin Buy ComfirmPopup
    public static void PurchaseConfirmPopup(Sprite itemImage)
    {   
        staticPurchasePopupEyeGlassesImage.GetComponent<Image>().enabled = false;
        staticPurchasePopupCanvas.enabled = true;
        staticPurchasePopupItemImage.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 100);

        staticPurchasePopupItemImage.GetComponent<Image>().sprite = itemImage;
        staticPurchasePopupText.text = GameStringManager.staticPurchaseConfirmPopup;
    }

    //Eyes Buy ConfirmPopup
    public static void PurchaseEyesConfirmPopup(Sprite itemImage, GameObject glassesImage)
    {
        // The only popup that does not force the overlay off: it copies both the enabled state and
        // the sprite of the passed object, so items without glasses leave it hidden.
        staticPurchasePopupCanvas.enabled = true;
        staticPurchasePopupItemImage.GetComponent<RectTransform>().sizeDelta = new Vector2(113, 55);

        staticPurchasePopupItemImage.GetComponent<Image>().sprite = itemImage;
        staticPurchasePopupEyeGlassesImage.GetComponent<Image>().enabled = glassesImage.GetComponent<Image>().enabled;
        staticPurchasePopupEyeGlassesImage.GetComponent<Image>().sprite = glassesImage.GetComponent<Image>().sprite;
        staticPurchasePopupText.text = GameStringManager.staticPurchaseConfirmPopup;
    }

    //Hair Buy ConfirmPopup
    public static void PurchaseHairConfirmPopup(Sprite itemImage)
    {
        staticPurchasePopupEyeGlassesImage.GetComponent<Image>().enabled = false;
        staticPurchasePopupCanvas.enabled = true;
        staticPurchasePopupItemImage.GetComponent<RectTransform>().sizeDelta = new Vector2(170, 186);

        staticPurchasePopupItemImage.GetComponent<Image>().sprite = itemImage;
        staticPurchasePopupText.text = GameStringManager.staticPurchaseConfirmPopup;
    }


    //Purchase Ads Popup
    public static void PurchaseAdsConfirmPopup(Sprite itemImage)
    {
        staticPurchasePopupEyeGlassesImage.GetComponent<Image>().enabled = false;
        staticPurchasePopupCanvas.enabled = true;
        staticPurchasePopupItemImage.GetComponent<RectTransform>().sizeDelta = new Vector2(124, 112);

        staticPurchasePopupItemImage.GetComponent<Image>().sprite = itemImage;
        staticPurchasePopupText.text = GameStringManager.staticPurchaseAdsConfirmPopup;
    }

    //Review Popup
    public static void ReviewPopup()
    {
        staticPurchasePopupEyeGlassesImage.GetComponent<Image>().enabled = false;
        staticPurchasePopupCanvas.enabled = true;
        staticPurchasePopupItemImage.GetComponent<RectTransform>().sizeDelta = new Vector2(162, 105);

        // Takes the first sprite of DialogueManager's static set, so that set must be filled
        // before this is called.
        staticPurchasePopupItemImage.GetComponent<Image>().sprite = DialogueManager.dialogueStaticSpriteSet[0];
        staticPurchasePopupText.text = GameStringManager.staticReviewPopup;
    }

    //PurchasePopup
    public static void PurchaseCoinPopup(Sprite itemImage)
    {
        staticPurchasePopupEyeGlassesImage.GetComponent<Image>().enabled = false;
        staticPurchasePopupCanvas.enabled = true;
        staticPurchasePopupItemImage.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);

        staticPurchasePopupItemImage.GetComponent<Image>().sprite = itemImage;
        staticPurchasePopupText.text = GameStringManager.staticPurchaseCoinPopup;
    }

    //PurchaseFinishPopup
    public static void PurchaseCoinFinishPopup(Sprite itemImage)
    {
        staticPurchasePopupEyeGlassesImage.GetComponent<Image>().enabled = false;
        staticPurchasePopupCanvas.enabled = true;
        staticPurchasePopupItemImage.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);

        staticPurchasePopupItemImage.GetComponent<Image>().sprite = itemImage;
        staticPurchasePopupText.text = GameStringManager.staticPurchaseCoinFinishPopup;
    }

    //UI Enabled Func
    public static void UIChange()
    {
        //if ButtonSetOpenState => Close It
        if (VariableManager.buttonSetOpen)
        {
            // Closing the button set first means any screen change leaves it folded.
            ButtonManager.ButtonSetOpenCloseStart();
        }
       
        // The state checks below are separate ifs on one value, so at most one state's setup runs;
        // AdPopup matches none. The else parts turn off the main, continue and game-over canvases
        // in every other state. The in-game score canvas is switched off only in the gameMain
        // branch, so it stays visible through continue and game over.
        if (VariableManager.gameState == VariableManager.eGameState.gameMain)
        {
            staticGameMainCanvas.enabled = true;
            tapToShotImageScalingstate = true;

            staticInGameScoreCanvas.enabled = false;
            // Hides the new-best label left over from the previous run.
            staticBestText.enabled = false;
            PleaseAdsPopupManager.PleaseAdsShowCheck();

            if (staticBestScoreValue.enabled)
            {
                staticBestScoreValue.enabled = false;
                staticBestScoreText.enabled = false;
            }
        }

        else
            staticGameMainCanvas.enabled = false;

        if (VariableManager.gameState == VariableManager.eGameState.inGame)
        {
            staticInGameScoreCanvas.enabled = true;
            
            if (staticBestScoreValue.enabled)
            {
                staticBestScoreValue.enabled = false;
                staticBestScoreText.enabled = false;
            }
        }

        if (VariableManager.gameState == VariableManager.eGameState.continueState)
        {
            staticContinueCanvas.enabled = true;

            // Only raises the flag; the countdown itself starts on the next physics step.
            UIManager.ContinueCountDown();
            
            EffectManager.continueMoveEffect = true;
            
            // staticBestText is on only after this run beat the old best. When it is off, the
            // stored best is shown instead, e.g. a stored best of 70 shows 10.
            if(!staticBestText.enabled)
            {
                staticBestScoreValue.text = (VariableManager.bestScoreValue / VariableManager.baseValue).ToString();

                staticBestScoreValue.enabled = true;
                staticBestScoreText.enabled = true;
            }

        }

        else
        {
            staticContinueCanvas.enabled = false;
        }

        if (VariableManager.gameState == VariableManager.eGameState.gameOver)
        {
            GooglePlayGamesManager.UnlockAchievement();
            GooglePlayGamesManager.ReportScore();

            // Counts finished runs for the ads popup check made on the main screen.
            PleaseAdsPopupManager.PlayCountCheck++;

            //Game Over After Ads Popup
            VariableManager.GameContinueState = true;

            staticGameOverCanvas.enabled = true;
            EffectManager.gameOverButtonMoveEffect = true;

            if (!staticBestText.enabled)
            {
                staticBestScoreValue.text = (VariableManager.bestScoreValue / VariableManager.baseValue).ToString();

                staticBestScoreValue.enabled = true;
                staticBestScoreText.enabled = true;
            }

            else if(staticBestText.enabled && VariableManager.reviewTimingCount < 5)
            {
                // Reached only on a game over that set a new best, and only while the count is
                // below 5. The count is saved at once. When it reaches exactly 3 the review popup
                // opens, so it appears on the third such game over.
                VariableManager.reviewTimingCount++;
                PlayerPrefs.SetInt("reviewTimingCount", VariableManager.reviewTimingCount);
                PlayerPrefs.Save();
                    
                
                if(VariableManager.reviewTimingCount == 3)
                {
                    VariableManager.purchaseReviewPopupState = true;
                    ReviewPopup();
                }
                


                
            }
             
            //BonusCoinButtonAd
            if (UnityAdsManager.ShowBonusCoinButtonAdCheck())
            {
                // The bonus coin button is shown only when the rewarded video placement reports
                // ready at this moment.
                staticBonusCoinButton.SetActive(true);
            }
            else
            {
                staticBonusCoinButton.SetActive(false);
            }
        }

        else
        {
            staticGameOverCanvas.enabled = false;
        }
    }
    /// <summary>
    /// Shows the score divided by baseValue with integer division, e.g. a stored 23 shows 3. The
    /// new-best label turns on only if this runs before FixedUpdate copies the score into the best;
    /// after that the two are equal and the check fails.
    /// </summary>
    public static void ScoreTextChange()
    {
        staticScoreText.text = (VariableManager.scoreValue / VariableManager.baseValue).ToString();
        
        if (VariableManager.bestScoreValue < VariableManager.scoreValue)
        {            
            staticBestText.enabled = true;   
        }
        
        
    }

    /// <summary>
    /// Same scaling as the score: a stored coinValue of 350 shows 50.
    /// </summary>
    public static void CoinTextChange()
    {
        staticCoinText.text = (VariableManager.coinValue/VariableManager.baseValue).ToString();
    }

    public static void ContinueCountDown ()
    {
        continueCountDownState = true;
    }

    /// <summary>
    /// Shrinks countDownImage to nothing over about 1.5 seconds. If the state moves to inGame or
    /// AdPopup during the countdown, as a continue does, the coroutine restores the width and stops
    /// without a game over. Otherwise it sets gameOver and refreshes the screens.
    /// </summary>
    IEnumerator ContinueCountImageScaling()
    {
        startScaleX = countDownImage.transform.localScale.x;
        
        // i runs from 0 to 49, giving 50 waits of 0.03 s (1.5 s). Each step removes one fiftieth
        // of the starting width, so the bar ends empty.
        for(int i = 0; i < scalingFrame; ++i)
        {
            if (VariableManager.gameState == VariableManager.eGameState.inGame || VariableManager.gameState == VariableManager.eGameState.AdPopup)
            {
                countDownImage.transform.localScale = new Vector3(startScaleX, countDownImage.transform.localScale.y, countDownImage.transform.localScale.z);
                yield break;
            }

            yield return new WaitForSeconds(ContinueCountDownTime/scalingFrame);
            countDownImage.transform.localScale = new Vector3(countDownImage.transform.localScale.x - startScaleX / scalingFrame, countDownImage.transform.localScale.y, countDownImage.transform.localScale.z);
        }

        // The same check after the last step keeps a continue made during the final wait from
        // being turned into a game over.
        if (VariableManager.gameState != VariableManager.eGameState.inGame && VariableManager.gameState != VariableManager.eGameState.AdPopup)
        {
           
                VariableManager.gameState = VariableManager.eGameState.gameOver;
                UIChange();
           

        }
        // Waits one frame before restoring the width, so the bar is full again for the next
        // countdown.
        yield return null;
        countDownImage.transform.localScale = new Vector3(startScaleX, countDownImage.transform.localScale.y, countDownImage.transform.localScale.z);
        
    }

    /// <summary>
    /// Plays the tap-to-shot scale effect, then repeats every 2 seconds by starting itself again,
    /// until the state is no longer gameMain.
    /// </summary>
    IEnumerator TapToShotImageScalingStart()
    {
        EffectManager.TapToShotImageScaleEffect();

        yield return new WaitForSeconds(2);

        if (VariableManager.gameState != VariableManager.eGameState.gameMain)
        {
            yield break;
        }

        StartCoroutine("TapToShotImageScalingStart");
    }

}
