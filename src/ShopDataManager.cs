/*
 * Keeps each shop character's owned and in-use flags in a static list, saved to PlayerPrefs as a
 * Base64 string of a BinaryFormatter-serialized list. On Awake it copies inspector references into
 * static fields, then loads the list or builds it. It pads the list with entries for buttons
 * beyond the saved count, then pushes the flags onto the ShopCharacterButton components and
 * applies the in-use character's sprites. List entries and shopCharacterList buttons are matched
 * by index. The static UseCharacterDisabled and UseCharacterEnable switch the in-use character and
 * save at once; they rely on the static references set in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopDataManager : MonoBehaviour {
    public enum eShopCharacter { CupidArrow, Boxing, FlySwatter, AdultFolder, IceCream, Lotto, PlayingTheField, Supervisor, TeamProject, ToyFigures };
    public Button[] shopCharacterList;
    public GameObject shot1OBJ;
    public GameObject shot2OBJ;
    public GameObject particle1OBJ;
    public GameObject particle2OBJ;
    public GameObject particle3OBJ;

    /// <summary>
    /// Static copies of the inspector fields, assigned in Awake, so the static methods can reach
    /// scene objects; they stay null until an instance has woken.
    /// </summary>
    static public Button[] staticShopCharacterList;
    static public GameObject staticShot1OBJ;
    static public GameObject staticShot2OBJ;
    static public GameObject staticParticle1OBJ;
    static public GameObject staticParticle2OBJ;
    static public GameObject staticParticle3OBJ;
    /// <summary>
    /// Static, so it outlives this component and is shared by every caller; entry i describes the
    /// button at shopCharacterList[i].
    /// </summary>
    public static List<ShopCharacterData> userShopCharacterData = new List<ShopCharacterData>();

    /// <summary>
    /// BinaryFormatter refuses types that are not marked serializable, so saving depends on this
    /// attribute.
    /// </summary>
    [System.Serializable]
    public class ShopCharacterData {
        public bool haveCheck;
        public bool useCheck;
        public string characterName;
        public int purchasePrice;
    }

    private void AddData(bool haveChecker, bool useChecker, string characterNaming, int purchasePriceValue) {
        userShopCharacterData.Add(new ShopCharacterData {
            haveCheck = haveChecker,
            useCheck = useChecker,
            characterName = characterNaming,
            purchasePrice = purchasePriceValue
        });
    }

    /// <summary>
    /// Serializes the whole list under one PlayerPrefs key. Base64 is needed because PlayerPrefs
    /// stores strings, not bytes, and PlayerPrefs.Save writes to disk now instead of waiting for
    /// the application to quit.
    /// </summary>
    public static void SaveUserShopCharacterData() {
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        bf.Serialize(ms, userShopCharacterData);
        PlayerPrefs.SetString("userShopCharacterData", System.Convert.ToBase64String(ms.GetBuffer()));
        PlayerPrefs.Save();
    }

    private void LoadUserShopCharacterData() {
        // On first run this seeds the list from the buttons' inspector values and saves, so the
        // key exists before it is read below.
        if(!PlayerPrefs.HasKey("userShopCharacterData")) {
            UserShopCharacterDataSetting();
        }

        string data = PlayerPrefs.GetString("userShopCharacterData");

        if (!string.IsNullOrEmpty(data)) {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream ms = new System.IO.MemoryStream(System.Convert.FromBase64String(data));

            // Replaces the static list wholesale with the saved one, discarding whatever it held
            // before.
            userShopCharacterData = (List<ShopCharacterData>)bf.Deserialize(ms);
        }
        
        // Buttons added after the data was saved have no entry yet; for example, 8 saved entries
        // and 10 buttons appends entries for buttons 8 and 9 and saves again.
        if(userShopCharacterData.Count < shopCharacterList.Length) {
            UserShopCharacterDataSetting();
        }

        LoadUserShopCharacterDataSetting();
    }        

    /// <summary>
    /// Branches on whether the key exists. Without it, every button is added from index 0; with it,
    /// only buttons from the current list length onward are appended, so existing entries keep
    /// their saved flags.
    /// </summary>
    private void UserShopCharacterDataSetting() {
        if(!PlayerPrefs.HasKey("userShopCharacterData")) {
            for (int i = 0; i < shopCharacterList.Length; i++) {
                ShopCharacterButton shopCharacterButton = shopCharacterList[i].GetComponent<ShopCharacterButton>();
                AddData(shopCharacterButton.haveCheck, shopCharacterButton.useCheck, shopCharacterButton.characterName, shopCharacterButton.purchasePrice);
            }
        } else {
            for (int i = userShopCharacterData.Count; i < shopCharacterList.Length; i++) {
                ShopCharacterButton shopCharacterButton = shopCharacterList[i].GetComponent<ShopCharacterButton>();
                AddData(shopCharacterButton.haveCheck, shopCharacterButton.useCheck, shopCharacterButton.characterName, shopCharacterButton.purchasePrice);
            }
        }

        SaveUserShopCharacterData();
    }

    /// <summary>
    /// Copies saved flags onto the buttons, entry i to button i. For an in-use entry it sets both
    /// selection indexes, calls SpriteSetting and DialogueStringSetting, and sets the sprites; if
    /// several entries are marked in use, each is applied in turn and the last one stays selected.
    /// </summary>
    private void LoadUserShopCharacterDataSetting() {
        for (int i = 0; i < userShopCharacterData.Count; i++) {
            ShopCharacterButton shopCharacterButton = shopCharacterList[i].GetComponent<ShopCharacterButton>();

            shopCharacterButton.haveCheck = userShopCharacterData[i].haveCheck;
            shopCharacterButton.useCheck = userShopCharacterData[i].useCheck;

            if(userShopCharacterData[i].useCheck) {
                VariableManager.shopCharacterValue = i;

                FaceExpressionControll.SpriteSetting();
                VariableManager.dialogueShopCharacterValue = i;
                DialogueManager.DialogueStringSetting();
                
                // Both shot objects get the character's face sprite and the three particle objects
                // its hair sprite, read from the button's Image components.
                staticShot1OBJ.GetComponent<SpriteRenderer>().sprite = staticShopCharacterList[i].GetComponent<ShopCharacterButton>().faceImage.GetComponent<Image>().sprite;
                staticShot2OBJ.GetComponent<SpriteRenderer>().sprite = staticShopCharacterList[i].GetComponent<ShopCharacterButton>().faceImage.GetComponent<Image>().sprite;

                staticParticle1OBJ.GetComponent<SpriteRenderer>().sprite = staticShopCharacterList[i].GetComponent<ShopCharacterButton>().hairImage.GetComponent<Image>().sprite;
                staticParticle2OBJ.GetComponent<SpriteRenderer>().sprite = staticShopCharacterList[i].GetComponent<ShopCharacterButton>().hairImage.GetComponent<Image>().sprite;
                staticParticle3OBJ.GetComponent<SpriteRenderer>().sprite = staticShopCharacterList[i].GetComponent<ShopCharacterButton>().hairImage.GetComponent<Image>().sprite;
            }
        }        
    }

    /// <summary>
    /// Clears only the first entry marked in use, saves, and resets that button by hiding its use
    /// mark and restoring a white tint. Does nothing when no entry is in use.
    /// </summary>
    public static void UseCharacterDisabled() {
        for(int i = 0; i < userShopCharacterData.Count; i++) {
            if (userShopCharacterData[i].useCheck) {
                userShopCharacterData[i].useCheck = false;
                SaveUserShopCharacterData();

                ShopCharacterButton shopCharacterButton = staticShopCharacterList[i].GetComponent<ShopCharacterButton>();

                shopCharacterButton.useCheck = false;
                shopCharacterButton.UseMark.GetComponent<Image>().enabled = false;
                staticShopCharacterList[i].GetComponent<Image>().color = new Color32(255, 255, 255, 255);

                break;
            }
        }
    }

    /// <summary>
    /// Marks the entry at VariableManager.shopCharacterValue in use without clearing any other, so
    /// calling UseCharacterDisabled first is what keeps a single entry in use. The index must
    /// already be set and lie within the list.
    /// </summary>
    public static void UseCharacterEnable() {
        userShopCharacterData[VariableManager.shopCharacterValue].useCheck = true;
        SaveUserShopCharacterData();

        // The dialogue index is set to the selection before SpriteSetting and
        // DialogueStringSetting are called.
        VariableManager.dialogueShopCharacterValue = VariableManager.shopCharacterValue;

        FaceExpressionControll.SpriteSetting();
        DialogueManager.DialogueStringSetting();

        ShopCharacterButton shopCharacterButton = staticShopCharacterList[VariableManager.shopCharacterValue].GetComponent<ShopCharacterButton>();

        shopCharacterButton.useCheck = true;
        shopCharacterButton.UseMark.GetComponent<Image>().enabled = true;

        // An orange tint marks the in-use button; UseCharacterDisabled sets it back to white.
        staticShopCharacterList[VariableManager.shopCharacterValue].GetComponent<Image>().color = new Color32(255, 160, 0, 255);                

        staticShot1OBJ.GetComponent<SpriteRenderer>().sprite = staticShopCharacterList[VariableManager.shopCharacterValue].GetComponent<ShopCharacterButton>().faceImage.GetComponent<Image>().sprite;
        staticShot2OBJ.GetComponent<SpriteRenderer>().sprite = staticShopCharacterList[VariableManager.shopCharacterValue].GetComponent<ShopCharacterButton>().faceImage.GetComponent<Image>().sprite;

        staticParticle1OBJ.GetComponent<SpriteRenderer>().sprite = staticShopCharacterList[VariableManager.shopCharacterValue].GetComponent<ShopCharacterButton>().hairImage.GetComponent<Image>().sprite;
        staticParticle2OBJ.GetComponent<SpriteRenderer>().sprite = staticShopCharacterList[VariableManager.shopCharacterValue].GetComponent<ShopCharacterButton>().hairImage.GetComponent<Image>().sprite;
        staticParticle3OBJ.GetComponent<SpriteRenderer>().sprite = staticShopCharacterList[VariableManager.shopCharacterValue].GetComponent<ShopCharacterButton>().hairImage.GetComponent<Image>().sprite;
    }

    /// <summary>
    /// Static references are filled before loading because LoadUserShopCharacterDataSetting reads
    /// them.
    /// </summary>
    void Awake() {
        staticShopCharacterList = shopCharacterList;
        staticShot1OBJ = shot1OBJ;
        staticShot2OBJ = shot2OBJ;
        staticParticle1OBJ = particle1OBJ;
        staticParticle2OBJ = particle2OBJ;
        staticParticle3OBJ = particle3OBJ;

        LoadUserShopCharacterData();
    }
}
