/*
 * Keeps the player's owned and equipped eye and hair items for the face shop, stored as Base64
 * text of BinaryFormatter data in PlayerPrefs. Awake copies inspector arrays into static fields,
 * then loads eyes and hair. Each load seeds the list from the shop buttons' ShopCharacterButton
 * values on first run, appends entries for newer buttons, and copies saved flags back onto the
 * buttons and the equipped sprite onto the character. The static Use methods switch the equipped
 * item by index, save at once, and refresh the button and the character, relying on Awake having
 * run first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.Advertisements;

public class FaceShopDataManager : MonoBehaviour {

    /// <summary>
    /// Ten ManEyes values followed by ten WomanEyes values, so their underlying ints run 0 to 19 in
    /// that order.
    /// </summary>
    public enum eEyesCharacter {
        ManEyes_1,
        ManEyes_2,
        ManEyes_3,
        ManEyes_4,
        ManEyes_5,
        ManEyes_6,
        ManEyes_7,
        ManEyes_8,
        ManEyes_9,
        ManEyes_10,
        WomanEyes_1,
        WomanEyes_2,
        WomanEyes_3,
        WomanEyes_4,
        WomanEyes_5,
        WomanEyes_6,
        WomanEyes_7,
        WomanEyes_8,
        WomanEyes_9,
        WomanEyes_10,
    }

    /// <summary>
    /// Seven ManHair values then seven WomanHair values, so their underlying ints run 0 to 13.
    /// </summary>
    public enum eHairCharacter {
        ManHair_1,
        ManHair_2,
        ManHair_3,
        ManHair_4,
        ManHair_5,
        ManHair_6,
        ManHair_7,
        WomanHair_1,
        WomanHair_2,
        WomanHair_3,
        WomanHair_4,
        WomanHair_5,
        WomanHair_6,
        WomanHair_7,
    }

    /// <summary>
    /// Entry i holds the state for button i of the matching button array, so order must match.
    /// These lists are static, so the data is shared with the static Use methods, and each load
    /// replaces the list object outright.
    /// </summary>
    static public List<CharacterEyesData> userCharacterEyesData = new List<CharacterEyesData>();
    static public List<CharacterHairData> userCharacterHairData = new List<CharacterHairData>();

    /// <summary>
    /// Inspector-assigned scene references; Awake copies each one into its static twin below.
    /// </summary>
    public Sprite[] faceCharacterImageList;
    public Button[] eyesCharacterList;
    public Button[] hairCharacterList;

    /// <summary>
    /// Character renderers. Eye and glasses arrays need at least three elements: 0 and 1 with a
    /// SpriteRenderer, and 2 with a UI Image. Hair needs at least four: 0 and 1 with a
    /// SpriteRenderer, and 2 and 3 with a UI Image.
    /// </summary>
    public GameObject[] faceCharacterImage;
    public GameObject[] eyesCharacterImage;
    public GameObject[] glassesCharacterImage;
    public GameObject[] hairCharacterImage;

    /// <summary>
    /// Static copies let static methods reach scene objects; they hold whatever the most recent
    /// Awake assigned and stay null until some instance has woken.
    /// </summary>
    static public Sprite[] staticFaceCharacterImageList;
    static public Button[] staticEyesCharacterList;
    static public Button[] staticHairCharacterList;

    static public GameObject[] staticFaceCharacterImage;
    static public GameObject[] staticEyesCharacterImage;
    static public GameObject[] staticGlassesCharacterImage;
    static public GameObject[] staticHairCharacterImage;

    private void Awake() {
        staticFaceCharacterImageList = faceCharacterImageList;
        staticEyesCharacterList = eyesCharacterList;
        staticGlassesCharacterImage = glassesCharacterImage;
        staticHairCharacterList = hairCharacterList;
        staticFaceCharacterImage = faceCharacterImage;
        staticEyesCharacterImage = eyesCharacterImage;
        staticHairCharacterImage = hairCharacterImage;

        // The static arrays must be assigned before loading, because the load steps read
        // staticEyesCharacterList, staticEyesCharacterImage and their hair counterparts.
        LoadUserCharacterEyesData();
        LoadUserCharacterHairData();
    }

    /// <summary>
    /// Saved state per item: owned, equipped and price. It must stay [Serializable] and be listed
    /// in SaveDataBinder for BinaryFormatter to write and read it.
    /// </summary>
    [Serializable]
    public class CharacterEyesData {
        public bool haveCheck = false;
        public bool useCheck = false;
        public int purchasePrice = 0;
    }

    /// <summary>
    /// Appends to the end, so callers must add entries in button order for the indexes to line up.
    /// </summary>
    private void AddEyesData(bool haveChecker, bool useChecker, int purchasePriceValue) {
        userCharacterEyesData.Add(new CharacterEyesData() { haveCheck = haveChecker, useCheck = useChecker, purchasePrice = purchasePriceValue });
    }

    [Serializable]
    public class CharacterHairData {
        public bool haveCheck = false;
        public bool useCheck = false;
        public int purchasePrice = 0;
    }

    private void AddHairData(bool haveChecker, bool useChecker, int purchasePriceValue) {
        userCharacterHairData.Add(new CharacterHairData() { haveCheck = haveChecker, useCheck = useChecker, purchasePrice = purchasePriceValue });
    }

    /// <summary>
    /// Every type named in the incoming stream is resolved here during Deserialize, and anything
    /// outside the list stops the load.
    /// </summary>
    private sealed class SaveDataBinder : SerializationBinder {
        /// <summary>
        /// Array types are listed because a List&lt;T&gt; is serialized together with its internal
        /// T[] backing array.
        /// </summary>
        private static readonly Type[] allowedTypes = {
            typeof(List<CharacterEyesData>),
            typeof(CharacterEyesData),
            typeof(CharacterEyesData[]),
            typeof(List<CharacterHairData>),
            typeof(CharacterHairData),
            typeof(CharacterHairData[]),
        };

        /// <summary>
        /// Type.GetType returns null for a name it cannot resolve. Both null and unlisted types
        /// throw SerializationException, which passes out of Deserialize and out of the Load method
        /// that called it.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName) {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type != null && Array.IndexOf(allowedTypes, type) >= 0) {
                return type;
            }
            throw new SerializationException("Unexpected type in save data: " + typeName);
        }
    }

    /// <summary>
    /// Serializes the whole eyes list and stores it as Base64, because PlayerPrefs holds only
    /// strings. PlayerPrefs.Save then writes it to storage.
    /// </summary>
    static public void SaveUserCharacterEyesData() {
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();
        bf.Serialize(ms, userCharacterEyesData);
        PlayerPrefs.SetString("userCharacterEyesData", Convert.ToBase64String(ms.GetBuffer()));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// On first run the seeding call also saves, so the key now exists and the read below returns
    /// the data just written. The deserialized list then replaces the in-memory one, and any
    /// shortfall against the button count is filled before the buttons are updated.
    /// </summary>
    private void LoadUserCharacterEyesData() {
        if (!PlayerPrefs.HasKey("userCharacterEyesData")) {
            UserCharacterEyesDataSetting();
        }
        string data = PlayerPrefs.GetString("userCharacterEyesData");
        // An empty stored string skips deserialization and keeps whatever list is already in
        // memory.
        if (!string.IsNullOrEmpty(data)) {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveDataBinder();
            MemoryStream ms = new MemoryStream(Convert.FromBase64String(data));
            userCharacterEyesData = (List<CharacterEyesData>)bf.Deserialize(ms);

        }

        // Example: 8 saved entries and 10 buttons. UserCharacterEyesDataSetting takes its else
        // branch, appends entries 8 and 9 from those buttons' defaults, and saves.
        if(userCharacterEyesData.Count < eyesCharacterList.Length) {
            UserCharacterEyesDataSetting();
        }


        // Runs last so the buttons receive the complete, padded list.
        LoadUserCharacterEyesDataSetting();

    }

    /// <summary>
    /// Builds entries from each button's ShopCharacterButton defaults. With no saved key it adds
    /// one per button starting at index 0. Otherwise it appends only from the current Count onward,
    /// so existing entries keep their saved values. Both paths end by saving.
    /// </summary>
    private void UserCharacterEyesDataSetting() {
        if (!PlayerPrefs.HasKey("userCharacterEyesData")) {
            for (int i = 0; i < this.eyesCharacterList.Length; i++) {
                ShopCharacterButton button = this.eyesCharacterList[i].GetComponent<ShopCharacterButton>();
                AddEyesData(button.haveCheck, button.useCheck, button.purchasePrice);
            }
        }
        else {
            for (int i = userCharacterEyesData.Count; i < this.eyesCharacterList.Length; i++) {
                ShopCharacterButton button = this.eyesCharacterList[i].GetComponent<ShopCharacterButton>();
                AddEyesData(button.haveCheck, button.useCheck, button.purchasePrice);
            }
        }
        SaveUserCharacterEyesData();
    }

    /// <summary>
    /// Copies haveCheck and useCheck from entry i onto button i, while purchasePrice stays as the
    /// button has it. For an equipped entry it records the index in
    /// VariableManager.eyesCharacterValue and puts that item's sprites on the character.
    /// </summary>
    private void LoadUserCharacterEyesDataSetting() {
        for (int i = 0; i < userCharacterEyesData.Count; i++) {
            ShopCharacterButton button = this.eyesCharacterList[i].GetComponent<ShopCharacterButton>();
            button.haveCheck = userCharacterEyesData[i].haveCheck;
            button.useCheck = userCharacterEyesData[i].useCheck;

            // If several entries are marked used, each one is applied in turn. The highest index
            // ends up both shown and stored in VariableManager.
            if (userCharacterEyesData[i].useCheck == true) {
                VariableManager.eyesCharacterValue = i;
                
                VariableManager.eyesBaseSprite = staticEyesCharacterList[i].GetComponent<ShopCharacterButton>().eyesImage.GetComponent<Image>().sprite;

                // The same eye sprite goes to two SpriteRenderer targets and one UI Image target.
                staticEyesCharacterImage[0].GetComponent<SpriteRenderer>().sprite = staticEyesCharacterList[i].GetComponent<ShopCharacterButton>().eyesImage.GetComponent<Image>().sprite;
                staticEyesCharacterImage[1].GetComponent<SpriteRenderer>().sprite = staticEyesCharacterList[i].GetComponent<ShopCharacterButton>().eyesImage.GetComponent<Image>().sprite;
                staticEyesCharacterImage[2].GetComponent<Image>().sprite = staticEyesCharacterList[i].GetComponent<ShopCharacterButton>().eyesImage.GetComponent<Image>().sprite;

                staticGlassesCharacterImage[0].GetComponent<SpriteRenderer>().sprite = staticEyesCharacterList[i].GetComponent<ShopCharacterButton>().eyeGlasses.GetComponent<Image>().sprite;
                staticGlassesCharacterImage[1].GetComponent<SpriteRenderer>().sprite = staticEyesCharacterList[i].GetComponent<ShopCharacterButton>().eyeGlasses.GetComponent<Image>().sprite;
                staticGlassesCharacterImage[2].GetComponent<Image>().sprite = staticEyesCharacterList[i].GetComponent<ShopCharacterButton>().eyeGlasses.GetComponent<Image>().sprite;
                // Glasses visibility follows the enabled flag of the button's glasses Image, so an
                // item whose glasses image is off hides all three glasses renderers.
                staticGlassesCharacterImage[0].GetComponent<SpriteRenderer>().enabled = staticEyesCharacterList[i].GetComponent<ShopCharacterButton>().eyeGlasses.GetComponent<Image>().enabled;
                staticGlassesCharacterImage[1].GetComponent<SpriteRenderer>().enabled = staticEyesCharacterList[i].GetComponent<ShopCharacterButton>().eyeGlasses.GetComponent<Image>().enabled;
                staticGlassesCharacterImage[2].GetComponent<Image>().enabled = staticEyesCharacterList[i].GetComponent<ShopCharacterButton>().eyeGlasses.GetComponent<Image>().enabled;
            }
        }
    }

    /// <summary>
    /// Finds the first entry marked used, clears it, and saves. It then hides that button's
    /// UseMark, resets its tint to white, and stops. If no entry is marked, it does nothing.
    /// Character sprites stay unchanged until UseEyesEnable sets new ones.
    /// </summary>
    static public void UseEyesDisabled() {
        for (int i = 0; i < userCharacterEyesData.Count; i++) {
            if (userCharacterEyesData[i].useCheck == true) {
                userCharacterEyesData[i].useCheck = false;
                SaveUserCharacterEyesData();
                ShopCharacterButton button = staticEyesCharacterList[i].GetComponent<ShopCharacterButton>();
                button.useCheck = false;
                button.UseMark.GetComponent<Image>().enabled = false;
                staticEyesCharacterList[i].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                break;
            }
        }
    }

    /// <summary>
    /// Equips the item at VariableManager.eyesCharacterValue, which must already be a valid index
    /// into both the data list and the button array. It clears no other entry, so a single item
    /// stays marked used only if UseEyesDisabled runs first.
    /// </summary>
    static public void UseEyesEnable() {
        userCharacterEyesData[VariableManager.eyesCharacterValue].useCheck = true;
        SaveUserCharacterEyesData();
        ShopCharacterButton button = staticEyesCharacterList[VariableManager.eyesCharacterValue].GetComponent<ShopCharacterButton>();
        button.useCheck = true;
        button.UseMark.GetComponent<Image>().enabled = true;
        // An orange tint (255, 160, 0) marks the equipped button; UseEyesDisabled restores white.
        staticEyesCharacterList[VariableManager.eyesCharacterValue].GetComponent<Image>().color = new Color32(255, 160, 0, 255);

        // Keeps VariableManager.eyesBaseSprite in step with the equipped item, as the load path
        // also does.
        VariableManager.eyesBaseSprite = staticEyesCharacterList[VariableManager.eyesCharacterValue].GetComponent<ShopCharacterButton>().eyesImage.GetComponent<Image>().sprite;

        staticEyesCharacterImage[0].GetComponent<SpriteRenderer>().sprite = staticEyesCharacterList[VariableManager.eyesCharacterValue].GetComponent<ShopCharacterButton>().eyesImage.GetComponent<Image>().sprite;
        staticEyesCharacterImage[1].GetComponent<SpriteRenderer>().sprite = staticEyesCharacterList[VariableManager.eyesCharacterValue].GetComponent<ShopCharacterButton>().eyesImage.GetComponent<Image>().sprite;
        staticEyesCharacterImage[2].GetComponent<Image>().sprite = staticEyesCharacterList[VariableManager.eyesCharacterValue].GetComponent<ShopCharacterButton>().eyesImage.GetComponent<Image>().sprite;

        staticGlassesCharacterImage[0].GetComponent<SpriteRenderer>().sprite = staticEyesCharacterList[VariableManager.eyesCharacterValue].GetComponent<ShopCharacterButton>().eyeGlasses.GetComponent<Image>().sprite;
        staticGlassesCharacterImage[1].GetComponent<SpriteRenderer>().sprite = staticEyesCharacterList[VariableManager.eyesCharacterValue].GetComponent<ShopCharacterButton>().eyeGlasses.GetComponent<Image>().sprite;
        staticGlassesCharacterImage[2].GetComponent<Image>().sprite = staticEyesCharacterList[VariableManager.eyesCharacterValue].GetComponent<ShopCharacterButton>().eyeGlasses.GetComponent<Image>().sprite;
        staticGlassesCharacterImage[0].GetComponent<SpriteRenderer>().enabled = staticEyesCharacterList[VariableManager.eyesCharacterValue].GetComponent<ShopCharacterButton>().eyeGlasses.GetComponent<Image>().enabled;
        staticGlassesCharacterImage[1].GetComponent<SpriteRenderer>().enabled = staticEyesCharacterList[VariableManager.eyesCharacterValue].GetComponent<ShopCharacterButton>().eyeGlasses.GetComponent<Image>().enabled;
        staticGlassesCharacterImage[2].GetComponent<Image>().enabled = staticEyesCharacterList[VariableManager.eyesCharacterValue].GetComponent<ShopCharacterButton>().eyeGlasses.GetComponent<Image>().enabled;
    }

    /// <summary>
    /// Uses the same storage scheme as the eyes save, under its own key.
    /// </summary>
    static public void SaveUserCharacterHairData() {
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();
        bf.Serialize(ms, userCharacterHairData);
        PlayerPrefs.SetString("userCharacterHairData", Convert.ToBase64String(ms.GetBuffer()));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Mirrors the eyes load for hair. It seeds and saves on first run, replaces the list from the
    /// stored string, and appends entries for new buttons. Then it updates the buttons.
    /// </summary>
    private void LoadUserCharacterHairData() {
        if (!PlayerPrefs.HasKey("userCharacterHairData")) {
            UserCharacterHairDataSetting();
        }
        string data = PlayerPrefs.GetString("userCharacterHairData");
        if (!string.IsNullOrEmpty(data)) {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveDataBinder();
            MemoryStream ms = new MemoryStream(Convert.FromBase64String(data));
            userCharacterHairData = (List<CharacterHairData>)bf.Deserialize(ms);

        }

        if (userCharacterHairData.Count < hairCharacterList.Length) {
            UserCharacterHairDataSetting();
        }

        LoadUserCharacterHairDataSetting();
    }

    /// <summary>
    /// Follows the same two paths as the eyes version: a full seed from index 0 when no key exists,
    /// otherwise an append from Count.
    /// </summary>
    private void UserCharacterHairDataSetting() {
        if (!PlayerPrefs.HasKey("userCharacterHairData")) {
            for (int i = 0; i < this.hairCharacterList.Length; i++) {
                ShopCharacterButton button = this.hairCharacterList[i].GetComponent<ShopCharacterButton>();
                AddHairData(button.haveCheck, button.useCheck, button.purchasePrice);
            }
        }
        else {
            for (int i = userCharacterHairData.Count; i < this.hairCharacterList.Length; i++) {
                ShopCharacterButton button = this.hairCharacterList[i].GetComponent<ShopCharacterButton>();
                AddHairData(button.haveCheck, button.useCheck, button.purchasePrice);
            }
        }
        SaveUserCharacterHairData();
    }

    /// <summary>
    /// Unlike the eyes version, this sets no VariableManager index or base sprite. It only copies
    /// the flags and, for an equipped entry, puts its hair sprite on all four hair renderers.
    /// </summary>
    private void LoadUserCharacterHairDataSetting() {
        for (int i = 0; i < userCharacterHairData.Count; i++) {
            ShopCharacterButton button = this.hairCharacterList[i].GetComponent<ShopCharacterButton>();
            button.haveCheck = userCharacterHairData[i].haveCheck;
            button.useCheck = userCharacterHairData[i].useCheck;

            if (userCharacterHairData[i].useCheck == true) {
                staticHairCharacterImage[0].GetComponent<SpriteRenderer>().sprite = staticHairCharacterList[i].GetComponent<ShopCharacterButton>().hairImage.GetComponent<Image>().sprite;
                staticHairCharacterImage[1].GetComponent<SpriteRenderer>().sprite = staticHairCharacterList[i].GetComponent<ShopCharacterButton>().hairImage.GetComponent<Image>().sprite;
                staticHairCharacterImage[2].GetComponent<Image>().sprite = staticHairCharacterList[i].GetComponent<ShopCharacterButton>().hairImage.GetComponent<Image>().sprite;
                staticHairCharacterImage[3].GetComponent<Image>().sprite = staticHairCharacterList[i].GetComponent<ShopCharacterButton>().hairImage.GetComponent<Image>().sprite;
            }
        }
    }

    /// <summary>
    /// Clears only the first hair entry marked used, saves, and resets its button's mark and tint.
    /// Nothing happens if no entry is marked.
    /// </summary>
    static public void UseHairDisabled() {
        for (int i = 0; i < userCharacterHairData.Count; i++) {
            if (userCharacterHairData[i].useCheck == true) {
                userCharacterHairData[i].useCheck = false;
                SaveUserCharacterHairData();
                ShopCharacterButton button = staticHairCharacterList[i].GetComponent<ShopCharacterButton>();
                button.useCheck = false;
                button.UseMark.GetComponent<Image>().enabled = false;
                staticHairCharacterList[i].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                break;
            }
        }
    }

    /// <summary>
    /// Equips the hair at VariableManager.hairCharacterValue, which must be a valid index. Run
    /// UseHairDisabled first to keep a single equipped hair.
    /// </summary>
    static public void UseHairEnable() {
        userCharacterHairData[VariableManager.hairCharacterValue].useCheck = true;
        SaveUserCharacterHairData();
        ShopCharacterButton button = staticHairCharacterList[VariableManager.hairCharacterValue].GetComponent<ShopCharacterButton>();
        button.useCheck = true;
        button.UseMark.GetComponent<Image>().enabled = true;
        staticHairCharacterList[VariableManager.hairCharacterValue].GetComponent<Image>().color = new Color32(255, 160, 0, 255);

        // Renderers 0 and 1 take the sprite through a SpriteRenderer, and 2 and 3 through a UI
        // Image.
        staticHairCharacterImage[0].GetComponent<SpriteRenderer>().sprite = staticHairCharacterList[VariableManager.hairCharacterValue].GetComponent<ShopCharacterButton>().hairImage.GetComponent<Image>().sprite;
        staticHairCharacterImage[1].GetComponent<SpriteRenderer>().sprite = staticHairCharacterList[VariableManager.hairCharacterValue].GetComponent<ShopCharacterButton>().hairImage.GetComponent<Image>().sprite;
        staticHairCharacterImage[2].GetComponent<Image>().sprite = staticHairCharacterList[VariableManager.hairCharacterValue].GetComponent<ShopCharacterButton>().hairImage.GetComponent<Image>().sprite;
        staticHairCharacterImage[3].GetComponent<Image>().sprite = staticHairCharacterList[VariableManager.hairCharacterValue].GetComponent<ShopCharacterButton>().hairImage.GetComponent<Image>().sprite;
    }

}
