/*
 * Holds one language's popup, ad-request, share, purchase and cloud-save strings, set in the Unity
 * inspector; GameStringManager reads one instance per language.
 */
using UnityEngine;

public class GameString : MonoBehaviour
{
    public string NotEnoughCoinPopup;
    public string PurchaseConfirmPopup;
    [TextArea]
    public string PurchaseAdsConfirmPopup;
    [TextArea]
    public string ReviewPopup;
    [TextArea]
    public string QuitPopup;
    /// <summary>
    /// GameStringManager reads entries 0 to 5, so this needs at least six.
    /// </summary>
    [TextArea]
    public string[] CloudDataStringSet;
    [TextArea]
    public string BonusCoinPopup;
    [TextArea]
    public string PurchaseCoinPopup;
    [TextArea]
    public string PurchaseCoinFinishPopup;
    [TextArea]
    public string PleaseAdsTalkText;
    public string PleaseAdsText;
    [TextArea]
    public string ShareText;
    [TextArea]
    public string InAppPurchaserBaseText;
    public string InAppPurchaserCancelText;
    [TextArea]
    public string InAppPurchaserLoadFailText;
}
