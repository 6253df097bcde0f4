/*
 * Switches two characters' faces between a base, a hit and a game-over look. Awake copies the
 * inspector references into static fields so any script can call the static methods without an
 * instance, then SpriteSetting picks one of ten sprite arrays into FaceExpressionSpriteSet by
 * VariableManager.shopCharacterValue. Each expression method takes 1 for the first character and
 * any other value for the second. The hit and game-over methods hide the base eyes, show the
 * effect eyes and set effect-eye and mouth sprites from the chosen array. The base method turns
 * the base eyes back on and restores the shared mouth.
 */
using UnityEngine;


public class FaceExpressionControll : MonoBehaviour {

    #region 변수
    public GameObject character1EyesBase;	//남성 캐릭터의 눈(기본) 오브젝트
    public GameObject character2EyesBase;	//여성 캐릭터의 눈(기본) 오브젝트
    public GameObject character1EyesEffect;		//남성 캐릭터의 눈(이펙트) 오브젝트
    public GameObject character2EyesEffect;		//여성 캐릭터의 눈(이펙트) 오브젝트
    public GameObject character1Mouse;		//남성 캐릭터의 입 오브젝트
    public GameObject character2Mouse;		//여성 캐릭터의 입 오브젝트
    /// <summary>
    /// CharacterBaseExpression puts this one sprite on both mouths, whichever item array is chosen.
    /// </summary>
    public Sprite baseMouseSpirte;		//기본 입 스프라이트

    //다른 스크립트에서도 사용하기 위해 옮김
    public static GameObject staticCharacter1EyesBase;
    public static GameObject staticCharacter2EyesBase;
    public static GameObject staticCharacter1EyesEffect;
    public static GameObject staticCharacter2EyesEffect;
    public static GameObject staticCharacter1Mouse;
    public static GameObject staticCharacter2Mouse;
    public static Sprite staticBaseMouseSpirte;

    //candy 배열
    public ShopDataManager.eShopCharacter item1Image;
    /// <summary>
    /// Read by index: 0 hit eye effect, 1 hit mouth, 2 game-over eye effect, 3 game-over mouth, so
    /// each of the ten arrays needs four sprites.
    /// </summary>
    public Sprite[] item1FaceExpressImage;  //눈 이펙트, 입 스프라이트

    public ShopDataManager.eShopCharacter item2Image;
    public Sprite[] item2FaceExpressImage;

    public ShopDataManager.eShopCharacter item3Image;
    public Sprite[] item3FaceExpressImage;

    public ShopDataManager.eShopCharacter item4Image;
    public Sprite[] item4FaceExpressImage;

    public ShopDataManager.eShopCharacter item5Image;
    public Sprite[] item5FaceExpressImage;

    public ShopDataManager.eShopCharacter item6Image;
    public Sprite[] item6FaceExpressImage;

    public ShopDataManager.eShopCharacter item7Image;
    public Sprite[] item7FaceExpressImage;

    public ShopDataManager.eShopCharacter item8Image;
    public Sprite[] item8FaceExpressImage;

    public ShopDataManager.eShopCharacter item9Image;
    public Sprite[] item9FaceExpressImage;

    public ShopDataManager.eShopCharacter item10Image;
    public Sprite[] item10FaceExpressImage;

    //다른 스크립트에서도 사용하기 위해 옮김
    public static Sprite[] staticItem1FaceExpressImage;
    public static Sprite[] staticItem2FaceExpressImage;
    public static Sprite[] staticItem3FaceExpressImage;
    public static Sprite[] staticItem4FaceExpressImage;
    public static Sprite[] staticItem5FaceExpressImage;
    public static Sprite[] staticItem6FaceExpressImage;
    public static Sprite[] staticItem7FaceExpressImage;
    public static Sprite[] staticItem8FaceExpressImage;
    public static Sprite[] staticItem9FaceExpressImage;
    public static Sprite[] staticItem10FaceExpressImage;

    //캐릭터 표현 스프라이트 일괄 관리를 위한 배열
    public static Sprite[] FaceExpressionSpriteSet;

    #endregion

    #region Awake()
    /// <summary>
    /// Awake rather than Start, so the static copies and FaceExpressionSpriteSet exist before other
    /// scripts' Start calls reach the static methods, which would otherwise hit null fields.
    /// </summary>
    void Awake()
    {
        staticCharacter1EyesBase = character1EyesBase;
        staticCharacter2EyesBase = character2EyesBase;
        staticCharacter1EyesEffect = character1EyesEffect;
        staticCharacter2EyesEffect = character2EyesEffect;
        staticCharacter1Mouse = character1Mouse;
        staticCharacter2Mouse = character2Mouse;
        staticBaseMouseSpirte = baseMouseSpirte;
        staticItem1FaceExpressImage = item1FaceExpressImage;
        staticItem2FaceExpressImage = item2FaceExpressImage;
        staticItem3FaceExpressImage = item3FaceExpressImage;
        staticItem4FaceExpressImage = item4FaceExpressImage;
        staticItem5FaceExpressImage = item5FaceExpressImage;
        staticItem6FaceExpressImage = item6FaceExpressImage;
        staticItem7FaceExpressImage = item7FaceExpressImage;
        staticItem8FaceExpressImage = item8FaceExpressImage;
        staticItem9FaceExpressImage = item9FaceExpressImage;
        staticItem10FaceExpressImage = item10FaceExpressImage;
        // Must come after the copies above, because SpriteSetting reads only the static arrays.
        SpriteSetting();
    }
    #endregion

    #region SpriteSetting()
    /// <summary>
    /// Public and static so it can be called again after shopCharacterValue changes. Values 0 to 9
    /// map to the item1 to item10 arrays; for example 4 picks staticItem5FaceExpressImage. Any
    /// other value leaves FaceExpressionSpriteSet as it was, which stays null if no call has
    /// matched yet.
    /// </summary>
    public static void SpriteSetting()
    {
        //선택된 candy에 알맞게 스프라이트 배열에 값을 넣기
        if (VariableManager.shopCharacterValue == 0)
        {
            FaceExpressionSpriteSet = staticItem1FaceExpressImage;
        }
        else if (VariableManager.shopCharacterValue == 1)
        {
            FaceExpressionSpriteSet = staticItem2FaceExpressImage;
        }
        else if (VariableManager.shopCharacterValue == 2)
        {
            FaceExpressionSpriteSet = staticItem3FaceExpressImage;
        }
        else if (VariableManager.shopCharacterValue == 3)
        {
            FaceExpressionSpriteSet = staticItem4FaceExpressImage;
        }
        else if (VariableManager.shopCharacterValue == 4)
        {
            FaceExpressionSpriteSet = staticItem5FaceExpressImage;
        }
        else if (VariableManager.shopCharacterValue == 5)
        {
            FaceExpressionSpriteSet = staticItem6FaceExpressImage;
        }
        else if (VariableManager.shopCharacterValue == 6)
        {
            FaceExpressionSpriteSet = staticItem7FaceExpressImage;
        }
        else if (VariableManager.shopCharacterValue == 7)
        {
            FaceExpressionSpriteSet = staticItem8FaceExpressImage;
        }
        else if (VariableManager.shopCharacterValue == 8)
        {
            FaceExpressionSpriteSet = staticItem9FaceExpressImage;
        }
        else if (VariableManager.shopCharacterValue == 9)
        {
            FaceExpressionSpriteSet = staticItem10FaceExpressImage;
        }
    }
    #endregion

    #region CharacterBaseExpression()
    /// <summary>
    /// Only i == 1 selects the first character; 0, 2 or any other value goes to the second. The
    /// effect eye sprite is not reset here, so it keeps its last hit or game-over sprite while
    /// hidden.
    /// </summary>
    public static void CharacterBaseExpression(int i)
    {
        if (i == 1)
        {
            //몸통 눈
            staticCharacter1EyesBase.GetComponent<SpriteRenderer>().enabled = true;

            //몸통 눈 이펙트
            staticCharacter1EyesEffect.GetComponent<SpriteRenderer>().enabled = false;

            //몸통 입 스프라이트
            staticCharacter1Mouse.GetComponent<SpriteRenderer>().sprite = staticBaseMouseSpirte;
        }
        else
        {
            //머리 눈
            staticCharacter2EyesBase.GetComponent<SpriteRenderer>().enabled = true;

            //머리 눈 이펙트
            staticCharacter2EyesEffect.GetComponent<SpriteRenderer>().enabled = false;

            //머리 입 스프라이트
            staticCharacter2Mouse.GetComponent<SpriteRenderer>().sprite = staticBaseMouseSpirte;
        }
    }
    #endregion

    #region CharacterHitExpression()
    /// <summary>
    /// Needs FaceExpressionSpriteSet filled by SpriteSetting with at least two sprites, or this
    /// throws.
    /// </summary>
    public static void CharacterHitExpression(int i)
    {
        if (i == 1)
        {
            //몸통 눈
            staticCharacter1EyesBase.GetComponent<SpriteRenderer>().enabled = false;

            //몸통 눈 이펙트
            staticCharacter1EyesEffect.GetComponent<SpriteRenderer>().enabled = true;
            // Slot 0 is the hit eye effect and slot 1 the hit mouth; the game-over method uses
            // slots 2 and 3 of the same array.
            staticCharacter1EyesEffect.GetComponent<SpriteRenderer>().sprite = FaceExpressionSpriteSet[0];

            //몸통 입 스프라이트
            staticCharacter1Mouse.GetComponent<SpriteRenderer>().sprite = FaceExpressionSpriteSet[1];
        }
        else
        {
            //머리 눈
            staticCharacter2EyesBase.GetComponent<SpriteRenderer>().enabled = false;

            //머리 눈 이펙트
            staticCharacter2EyesEffect.GetComponent<SpriteRenderer>().enabled = true;
            staticCharacter2EyesEffect.GetComponent<SpriteRenderer>().sprite = FaceExpressionSpriteSet[0];

            //머리 입 스프라이트
            staticCharacter2Mouse.GetComponent<SpriteRenderer>().sprite = FaceExpressionSpriteSet[1];
        }
    }
    #endregion

    #region CharacterGameOverExpression()
    /// <summary>
    /// Reads slots 2 and 3, so FaceExpressionSpriteSet needs four sprites: with fewer, indexing
    /// throws IndexOutOfRangeException, and a null set throws NullReferenceException.
    /// </summary>
    public static void CharacterGameOverExpression(int i)
    {
        if (i == 1)
        {
            //몸통 눈
            staticCharacter1EyesBase.GetComponent<SpriteRenderer>().enabled = false;

            //몸통 눈 이펙트
            staticCharacter1EyesEffect.GetComponent<SpriteRenderer>().enabled = true;
            // This overwrites any hit sprite the effect renderer held, so calling it right after
            // CharacterHitExpression needs no reset in between.
            staticCharacter1EyesEffect.GetComponent<SpriteRenderer>().sprite = FaceExpressionSpriteSet[2];

            //몸통 입 스프라이트
            staticCharacter1Mouse.GetComponent<SpriteRenderer>().sprite = FaceExpressionSpriteSet[3];
        }
        else
        {
            //머리 눈
            staticCharacter2EyesBase.GetComponent<SpriteRenderer>().enabled = false;

            //머리 눈 이펙트
            staticCharacter2EyesEffect.GetComponent<SpriteRenderer>().enabled = true;
            staticCharacter2EyesEffect.GetComponent<SpriteRenderer>().sprite = FaceExpressionSpriteSet[2];

            //머리 입 스프라이트
            staticCharacter2Mouse.GetComponent<SpriteRenderer>().sprite = FaceExpressionSpriteSet[3];
        }
    }
    #endregion
}
