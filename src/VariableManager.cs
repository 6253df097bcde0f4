/*
 * Holds the game's shared state as static fields that the managers read and write: the current
 * screen state, character and shot flags, score and coin counters, shop choices and popup flags.
 */
using UnityEngine;

public static class VariableManager {

    //move position Character to Shot
    public static Vector3 character1MovePosition;
    public static Vector3 character2MovePosition;

    //Game State
    public enum eGameState
    {
        gameMain,
        inGame,
        continueState,
        gameOver,
        AdPopup,
    }
    
    public static bool character1DieState = false;
    public static bool character2DieState = false;

    public static bool character1MoveState = true;
    public static bool character2MoveState = false;

    public static float character1Speed = 0;
    public static float character2Speed = 0;

    public static bool character1Respawn = true;
    public static bool character2Respawn = false;

    public static bool shot1MoveState = false;
    public static bool shot2MoveState = false;

    public static bool shot1Respawn = false;
    public static bool shot2Respawn = false;

    public static Vector3 startPositionVector3 = new Vector3(0.0f, 0.0f, 0.0f);

    /// <summary>
    /// Vector3 is a struct, so this holds a copy of startPositionVector3's value at class
    /// initialization.
    /// </summary>
    public static Vector3 startPosition = startPositionVector3;
    public static Vector3 shotPosition = new Vector3(0.0f, -3.2f, 0.0f);

    /// <summary>
    /// Display divides score, best score and coins by this with integer division, and the ad coin
    /// reward adds 50 times it.
    /// </summary>
    public static int baseValue = 7;

    public static int scoreValue = 0;
    
    public static int bestScoreValue = 0;

    public static int coinValue;

    public static bool purchasePopupBuyState = false;
    public static bool purchaseEyePopupBuyState = false;
    public static bool purchaseHairPopupBuyState = false;
    public static bool purchaseAdsState = false;
    public static bool purchaseReviewPopupState = false;

    public static int shopCharacterValue = 0;

    public static bool sexMan = true;

    public static Sprite eyesBaseSprite;

    public static int eyesCharacterValue = 0;
    public static int hairCharacterValue = 0;

    public static string languageString;

    public static int dialoguePositionCharacter = 0;

    public static int dialogueShopCharacterValue = 0;

    /// <summary>
    /// It has no initializer, so it starts as gameMain, the enum's first value.
    /// </summary>
    public static eGameState gameState;

    public static bool buttonSetOpen = false;

    public static bool androidEscapeQuit = false;

    /// <summary>
    /// Set to true on each game over and to false after a finished continue ad.
    /// </summary>
    public static bool GameContinueState = true;

    public static bool PurchaseCoinState = false;

    public static bool CoinBuyStartState = false;

    /// <summary>
    /// Starts at 0. UIManager saves it under the PlayerPrefs key reviewTimingCount and stops
    /// raising it at 5.
    /// </summary>
    public static int reviewTimingCount;

}
