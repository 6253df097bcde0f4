/*
 * Drives one shop slot, which holds a character, an eyes item or a hair item depending on
 * eyesItemCheck and hairItemCheck. Start styles the slot from its owned, on-sale and in-use flags.
 * ClickButton plays a sound and, for slots on sale, does one of three things. It equips an owned
 * item through ShopDataManager or FaceShopDataManager, or opens a purchase confirm popup, or opens
 * a not-enough-coins popup. Before a popup opens, it stores the chosen index and a buy-state flag
 * in VariableManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopCharacterButton : MonoBehaviour {

    /// <summary>
    /// Only one of these three is used per click, picked by eyesItemCheck and hairItemCheck.
    /// </summary>
    public ShopDataManager.eShopCharacter eCharacter;
    public FaceShopDataManager.eEyesCharacter eEyes;
    public FaceShopDataManager.eHairCharacter eHair;

    public bool eyesItemCheck;
    public bool hairItemCheck;

    public bool haveCheck;
    public bool useCheck;
    public bool existenceCheck;

    public string characterName;
    public int purchasePrice;

    public GameObject characterText;
    public GameObject UseMark;
    public GameObject CoinImage;
    public GameObject lockImage;

    public GameObject faceImage;
    public GameObject hairImage;
    public GameObject eyesImage;

    public GameObject eyeGlasses;

    // Use this for initialization
    void Start () {

        // Owned slots show the name; unowned slots on sale show the price in red with coin and
        // lock icons; all others are only greyed out.
        if (haveCheck)
        {
            characterText.GetComponent<Text>().text = characterName;
        }
        //구매하지 않은, 상점에서 팔고있는 거만
        else if (existenceCheck)
        {
            characterText.GetComponent<Text>().text = purchasePrice.ToString();
            characterText.GetComponent<Text>().color = Color.red;
            CoinImage.GetComponent<Image>().enabled = true;
            lockImage.GetComponent<Image>().enabled = true;
            this.gameObject.GetComponent<Image>().color = new Color32(200, 200, 200, 255);
        }
        else
        {
            this.gameObject.GetComponent<Image>().color = new Color32(200, 200, 200, 255);
        }

        // Runs after the branch above, so the orange tint of an in-use slot overrides the grey
        // one.
        if (useCheck)
        {
            UseMark.GetComponent<Image>().enabled = true;
            this.gameObject.GetComponent<Image>().color = new Color32(255,160,000, 255);
        }
    }

    public void ClickButton()
    {
        // The sound plays on every click; beyond that, a slot with existenceCheck false does
        // nothing.
        SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_itemSelect);

        //상점에서 판매하고있는 캐릭터인 경우
        if (existenceCheck)
        {
            //구매된 캐릭터 선택
            if (haveCheck && (useCheck == false) && (eyesItemCheck == false) && (hairItemCheck == false)) 
            {
                // Owned and not in use: the index is stored first, then the matching disable and
                // enable calls run in that order. An owned slot already in use, or one with both
                // item flags set, matches no branch.
                VariableManager.shopCharacterValue = (int)eCharacter;
                ShopDataManager.UseCharacterDisabled();
                ShopDataManager.UseCharacterEnable();
            }
            else if(haveCheck && (useCheck == false) && (eyesItemCheck == true) && (hairItemCheck == false))
            {
                VariableManager.eyesCharacterValue = (int)eEyes;
                FaceShopDataManager.UseEyesDisabled();
                FaceShopDataManager.UseEyesEnable();
            }
            else if (haveCheck && (useCheck == false) && (eyesItemCheck == false) && (hairItemCheck == true))
            {
                VariableManager.hairCharacterValue = (int)eHair;
                FaceShopDataManager.UseHairDisabled();
                FaceShopDataManager.UseHairEnable();
            }

            //구매되지 않은 캐릭터 선택
            else if(haveCheck == false && (eyesItemCheck == false) && (hairItemCheck == false))
            {
                //구매되지 않은 캐릭터 && 동전이 부족한 경우
                if(purchasePrice > (VariableManager.coinValue / VariableManager.baseValue))
                {
                    // The price is compared against coinValue / baseValue: a price of 50 with
                    // coinValue / baseValue at 49 lands here, while at 50 it opens the purchase
                    // confirm popup.
                    VariableManager.purchasePopupBuyState = false;
                    UIManager.NotEnoughCoinPopup(CoinImage.GetComponent<Image>().sprite);
                }
                //캐릭터 구매성공
                else
                {
                    VariableManager.purchasePopupBuyState = true;
                    VariableManager.shopCharacterValue = (int)eCharacter;
                    UIManager.PurchaseConfirmPopup(faceImage.GetComponent<Image>().sprite);
                }
            }
            else if (haveCheck == false && (eyesItemCheck == true) && (hairItemCheck == false))
            {
                //구매되지 않은 캐릭터 && 동전이 부족한 경우
                if (purchasePrice > (VariableManager.coinValue / VariableManager.baseValue))
                {
                    // Same price check as for characters; on success the eyes confirm popup also
                    // receives the glasses object.
                    VariableManager.purchasePopupBuyState = false;
                    UIManager.NotEnoughCoinPopup(CoinImage.GetComponent<Image>().sprite);
                }
                //캐릭터 구매성공
                else
                {
                    VariableManager.purchaseEyePopupBuyState = true;
                    VariableManager.eyesCharacterValue = (int)eEyes;
                    UIManager.PurchaseEyesConfirmPopup(eyesImage.GetComponent<Image>().sprite, eyeGlasses);
                }
            }
            else if (haveCheck == false && (eyesItemCheck == false) && (hairItemCheck == true))
            {
                //구매되지 않은 캐릭터 && 동전이 부족한 경우
                if (purchasePrice > (VariableManager.coinValue / VariableManager.baseValue))
                {
                    // Same price check again, for hair items.
                    VariableManager.purchasePopupBuyState = false;
                    UIManager.NotEnoughCoinPopup(CoinImage.GetComponent<Image>().sprite);
                }
                //캐릭터 구매성공
                else
                {
                    VariableManager.purchaseHairPopupBuyState = true;
                    VariableManager.hairCharacterValue = (int)eHair;
                    UIManager.PurchaseHairConfirmPopup(hairImage.GetComponent<Image>().sprite);
                }
            }
        }
 
    }
}
