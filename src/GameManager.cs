/*
 * Runs the main scene for two characters and their shots. At start it loads the coin count and
 * best score from PlayerPrefs and restores the sound, gender and review settings. It also caches
 * each character's collider, rigidbody and transform in static fields, so static methods called
 * from other scripts can reach them. characterDie throws the dead character off the stage and
 * raises RespawnCoroutineStart; FixedUpdate sees that flag and starts RespawnObject, which resets
 * the flagged character after a delay. FixedUpdate also ends the round once a moving shot passes y
 * = 7, and Update maps the Android back key to closing popups or asking to quit.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class GameManager : MonoBehaviour
{
    // 캐릭터 오브젝트
    public GameObject character1OBJ;
    public GameObject shot1OBJ;
    /// <summary>
    /// These statics are filled in Start and stay null until then, so characterDie,
    /// ReStartPositionState and RespawnObject must not run before Start has cached them.
    /// </summary>
    public static BoxCollider2D character1BoxColl;
    public static Rigidbody2D character1Rig;
    public static Transform character1Trans;
    public static BoxCollider2D shot1OBJBoxColl;
    public static Transform shot1Trans;
    public GameObject character2OBJ;
    public GameObject shot2OBJ;
    public static BoxCollider2D character2BoxColl;
    public static Rigidbody2D character2Rig;
    public static Transform character2Trans;
    public static BoxCollider2D shot2OBJBoxColl;
    public static Transform shot2Trans;
    // 코루틴 루프 시간
    float coroutineLoopTime;

    /// <summary>
    /// Serializable so BinaryFormatter can write it; one record holds the coin count and the best
    /// score.
    /// </summary>
    [System.Serializable]
    public class UserBaseData
    {
        public int userCoin;
        public int bestScoreValue;
    }
    /// <summary>
    /// Only element 0 is ever read, and Start and ShowLoadUserBaseData index it directly, so the
    /// list must hold at least one entry once loading has finished.
    /// </summary>
    public static List<UserBaseData> userBaseData = new List<UserBaseData>();

    // 유저 데이터 역직렬화 시 허용된 타입만 바인딩
    sealed class UserBaseDataBinder : SerializationBinder
    {
        /// <summary>
        /// Resolves the stream's type name against the given assembly and returns it only for the
        /// saved list, its element type, or the element array a List&lt;T&gt; keeps its items in.
        /// Any other type throws SerializationException and aborts Deserialize, and so does a name
        /// that fails to resolve, because its null matches none of them.
        /// </summary>
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            System.Type type = System.Type.GetType(typeName + ", " + assemblyName);

            if (type == typeof(List<UserBaseData>) || type == typeof(UserBaseData) || type == typeof(UserBaseData[]))
            {
                return type;
            }

            throw new SerializationException("허용되지 않은 타입: " + typeName);
        }
    }

    public GameObject manEyesScollbar;
    public GameObject womanEyesScollbar;
    public GameObject manHairScollbar;
    public GameObject womanHairScollbar;

    // 리스폰 코루틴
    public static bool RespawnCoroutineStart = false;
    // 월드 시작 체크
    public static bool gameStartChecker = false;

    // 월드 코인 이미지
    public Sprite coinImageSprite;
    /// <summary>
    /// Static copy of coinImageSprite, set in Start, for callers that have no instance.
    /// </summary>
    public static Sprite staticCoinImageSprite;
    
    // 캐릭터 속도
    int characterSpeedMin = 5;
    /// <summary>
    /// Random.Range with ints excludes the maximum, so each respawn draws a speed from 5 to 11.
    /// </summary>
    int characterSpeedMax = 12;
    
    // 이스케이프 타이머(빠른 입력 방지)
    bool escapeTimer = true;

    /// <summary>
    /// Serializes the whole list into memory, stores it as a Base64 string under the userBaseData
    /// key, and flushes PlayerPrefs to disk right away.
    /// </summary>
    public static void SaveUserBaseData()
    {
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();
        bf.Serialize(ms, userBaseData);
        PlayerPrefs.SetString("userBaseData", System.Convert.ToBase64String(ms.GetBuffer()));
        PlayerPrefs.Save();
    }

    void LoadUserBaseData()
    {
        // On the first run this seeds one record with 7000 coins and best score 0 and saves it, so
        // the read below finds a string to decode.
        if (PlayerPrefs.HasKey("userBaseData") == false)
        {
            userBaseData.Add(new UserBaseData() { userCoin = 7000, bestScoreValue = 0 });
            SaveUserBaseData();
        }

        string data = PlayerPrefs.GetString("userBaseData");

        // An empty stored string leaves the list as it is; otherwise deserializing replaces the
        // list object, so the seeded record above is swapped for its decoded copy.
        if (string.IsNullOrEmpty(data) == false)
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new UserBaseDataBinder();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));
            userBaseData = (List<UserBaseData>)bf.Deserialize(ms);
        }
    }

    /// <summary>
    /// Decodes a Base64 save passed in by the caller the same way LoadUserBaseData does. It then
    /// writes the coins and best score, each divided by VariableManager.baseValue, into the text
    /// objects GooglePlayGamesManager holds. An empty string skips decoding and only redisplays the
    /// current values.
    /// </summary>
    public static void ShowLoadUserBaseData(string data)
    {
        if (string.IsNullOrEmpty(data) == false)
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new UserBaseDataBinder();
            // A string that is not valid Base64 makes FromBase64String throw FormatException
            // before the list is replaced.
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));
            userBaseData = (List<UserBaseData>)bf.Deserialize(ms);
        }


        GooglePlayGamesManager.staticCoinValue.GetComponent<Text>().text = (userBaseData[0].userCoin / VariableManager.baseValue).ToString();
        GooglePlayGamesManager.staticBestScoreValue.GetComponent<Text>().text = (userBaseData[0].bestScoreValue / VariableManager.baseValue).ToString();
    }


    // Use this for initialization
    void Awake()
    {
        // 폰 프레임 고정
        Application.targetFrameRate = 60;
    }

    void Start()
    {
        staticCoinImageSprite = coinImageSprite;

        // 맴버변수 게임 데이터 로드, 처리
        LoadUserBaseData();
        //유저 커스텀마이징 패널 디폴트값 적용
        UIManager.staticShopPopupCanvas.GetComponentInChildren<Scrollbar>().value = 1f;
        manEyesScollbar.GetComponent<Scrollbar>().value = 0f;
        womanEyesScollbar.GetComponent<Scrollbar>().value = 0f;
        manHairScollbar.GetComponent<Scrollbar>().value = 0f;
        womanHairScollbar.GetComponent<Scrollbar>().value = 0f;

        // 리뷰 자동 유도 카운팅 체크
        if (PlayerPrefs.HasKey("reviewTimingCount") == false)
        {
            // When the key is missing, 0 is stored and VariableManager.reviewTimingCount keeps
            // whatever it already holds; otherwise the saved count is copied in.
            PlayerPrefs.SetInt("reviewTimingCount", 0);
            PlayerPrefs.Save();
        }
        else
        {
            VariableManager.reviewTimingCount = PlayerPrefs.GetInt("reviewTimingCount");
        }

        // 사운드 키/끄기 체크
        if (PlayerPrefs.HasKey("soundOption") == false)
        {
            // A fresh install stores 1 without calling SoundMuteOption, so the sound manager keeps
            // its own setting; only a saved value is applied.
            PlayerPrefs.SetInt("soundOption", 1);
            PlayerPrefs.Save();
        }
        else
        {
            SoundManager.instance.SoundMuteOption(PlayerPrefs.GetInt("soundOption"));
        }

        // 성별 체크
        if (PlayerPrefs.HasKey("SexOption") == false)
        {
            // On the first run 1 is stored but VariableManager.sexMan is not set here, so the face
            // change uses its current value. Later runs treat 1 as male and anything else as
            // female.
            PlayerPrefs.SetInt("SexOption", 1);
            PlayerPrefs.Save();
            ButtonManager.CharacterSexCheckFaceChange();
        }
        else
        {
            if (PlayerPrefs.GetInt("SexOption") == 1)
            {
                VariableManager.sexMan = true;
                ButtonManager.CharacterSexCheckFaceChange();
            }
            else
            {
                VariableManager.sexMan = false;
                ButtonManager.CharacterSexCheckFaceChange();
            }
        }

        // This must follow LoadUserBaseData; indexing element 0 throws if the list is still empty.
        VariableManager.bestScoreValue = userBaseData[0].bestScoreValue;
        VariableManager.coinValue = userBaseData[0].userCoin;

        // 코인계산 텍스트 변경 함수
        UIManager.CoinTextChange();

        // Enters the main-menu state and lets UIManager redraw for it.
        VariableManager.gameState = VariableManager.eGameState.gameMain;
        UIManager.UIChange();

        // 캐릭터 데이터 베이스
        character1BoxColl = character1OBJ.GetComponent<BoxCollider2D>();
        character1Rig = character1OBJ.GetComponent<Rigidbody2D>();
        character1Trans = character1OBJ.GetComponent<Transform>();

        shot1OBJBoxColl = shot1OBJ.GetComponent<BoxCollider2D>();
        shot1Trans = shot1OBJ.GetComponent<Transform>();

        character2BoxColl = character2OBJ.GetComponent<BoxCollider2D>();
        character2Rig = character2OBJ.GetComponent<Rigidbody2D>();
        character2Trans = character2OBJ.GetComponent<Transform>();

        shot2OBJBoxColl = shot2OBJ.GetComponent<BoxCollider2D>();
        shot2Trans = shot2OBJ.GetComponent<Transform>();

        VariableManager.character1MovePosition = character1Trans.position;
        VariableManager.character2MovePosition = character2Trans.position;

        //시작부터 오브젝트 생성 함수 호출
        StartCoroutine("RespawnObject");

        // StartCoroutine runs RespawnObject up to its first yield at once, so that first wait
        // reads coroutineLoopTime before this assignment, while it still holds 0. Runs started
        // later from FixedUpdate wait 0.5 s.
        coroutineLoopTime = 0.5f;
    }

    // 플레이어1 죽기
    public static void characterDie()
    {
        // This handles whichever character has its die flag set, checking character 1 first, and
        // handles only one character per call.
        SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_hit);

        // 성별에 따라 보이스 출력
        if (VariableManager.sexMan == true)
        {
            SoundManager.instance.VoiceSoundPlay(SoundManager.eEffectSound.voice_man_hit);
        }
        else
        {
            SoundManager.instance.VoiceSoundPlay(SoundManager.eEffectSound.voice_woman_hit);
        }

        // 게임 중이 아니고 시작된다면 게임 로직 상태 변경
        if (gameStartChecker == false)
        {
            // The first death while gameStartChecker is false switches the state to inGame. The
            // flag then blocks this step until ReStartPositionState clears it.
            VariableManager.gameState = VariableManager.eGameState.inGame;
            UIManager.UIChange();

            gameStartChecker = true;
        }

        // 사망하면 절벽에서 떨어짐
        Vector2 tmpPushVectorRight = new Vector2(3, 15);
        // Impulses of 3 sideways and 15 upward; the sign of the character's x picks the direction.
        Vector2 tmpPushVectorLeft = new Vector2(-3, 15);

        //캐릭터가 보스공격으로 사망시 각각 캐릭터 각각 판정하는 부분
        if (VariableManager.character1DieState == true)
        {
            FaceExpressionControll.CharacterHitExpression(1);

            // Turning off both colliders lets the body fall through everything, and gravity scale
            // 1 makes it drop; RespawnObject turns the colliders back on and sets gravity to 0.
            character1BoxColl.enabled = false;
            shot1OBJBoxColl.enabled = false;

            character1Rig.gravityScale = 1.0f;

            ParticleManager.ParticleStart(character1Trans);

            // 사망하면 캐릭터 각각의 상황에 맞게 임의 회전 후 힘 가함
            if (character1Trans.position.x > 0)
            {
                // A character right of x = 0 spins with torque -90 and is pushed up and right by
                // (3, 15); at x = 0 or to the left it gets torque 90 and (-3, 15), up and left.
                character1Rig.AddTorque(-90f);
                character1Rig.AddForce(tmpPushVectorRight, ForceMode2D.Impulse);
            }
            else
            {
                character1Rig.AddTorque(90f);
                character1Rig.AddForce(tmpPushVectorLeft, ForceMode2D.Impulse);
            }
        }
        else if (VariableManager.character2DieState == true)
        {
            FaceExpressionControll.CharacterHitExpression(2);

            character2BoxColl.enabled = false;
            shot2OBJBoxColl.enabled = false;

            character2Rig.gravityScale = 1.0f;

            ParticleManager.ParticleStart(character2Trans);

            // 사망하면 캐릭터 각각의 상황에 맞게 임의 회전 후 힘 가함
            if (character2Trans.position.x > 0)
            {
                character2Rig.AddTorque(-90f);
                character2Rig.AddForce(tmpPushVectorRight, ForceMode2D.Impulse);
            }
            else
            {
                character2Rig.AddTorque(90f);
                character2Rig.AddForce(tmpPushVectorLeft, ForceMode2D.Impulse);
            }
        }

        // 캐릭터 리스폰 상태 체크를 위한 bool 변수
        RespawnCoroutineStart = true;
    }

    /// <summary>
    /// Waits coroutineLoopTime, then resets whichever character has its respawn flag set, character
    /// 1 first and at most one per run. The reset detaches the shot, turns colliders on, sets
    /// gravity to 0, clears velocities and rotations, and moves character and shot to their start
    /// positions.
    /// </summary>
    IEnumerator RespawnObject()
    {
        yield return new WaitForSeconds(coroutineLoopTime);

        // 플레이어 1 리스폰
        if (VariableManager.character1Respawn == true)
        {
            // 말풍선 보여주기 1번 캐릭터
            VariableManager.dialoguePositionCharacter = 1;

            //자식으로 붙어있는 샷부모를 제거함(화살 회전 버그 수정 로직 1)
            shot1Trans.parent = null;

            FaceExpressionControll.CharacterBaseExpression(1);

            //충돌박스를 활성화 해주지 않으면 처음 출발 할수 없다.
            character1BoxColl.enabled = true;
            shot1OBJBoxColl.enabled = true;

            //중력 1이고 생성후 refresh 전, 화살 날아간 이후인 idle 상태라면 화살의 움직이는 문제가 생김
            character1Rig.gravityScale = 0.0f;

            // 스피드 초기화 함수
            character1Rig.velocity = Vector3.zero;
            character1Rig.angularVelocity = 0;

            // 회전 초기화
            character1Trans.rotation = Quaternion.Euler(Vector3.zero);
            shot1Trans.rotation = Quaternion.Euler(Vector3.zero);
      
            //오브젝트의 초기화 좌표를 첫 출발 좌표로 변경
            character1Trans.position = VariableManager.startPosition;
            VariableManager.character1MovePosition = VariableManager.startPosition;

            //오브젝트의 상태를 변경때마다 불값을 변경해줌
            VariableManager.character1MoveState = !VariableManager.character1MoveState;

            //화살 초기화 좌표도 추가해줌
            shot1Trans.position = VariableManager.shotPosition;

            // Marking shot 1 as moving arms the y > 7 tests in FixedUpdate and
            // ReStartPositionState; clearing character1Respawn keeps the next run from resetting
            // it again.
            VariableManager.shot1MoveState = true;
            VariableManager.character1Respawn = false;

            VariableManager.character1Speed = Random.Range(characterSpeedMin, characterSpeedMax);

            // Respawning character 1 clears character 2's die flag, and the branch below does the
            // reverse.
            VariableManager.character2DieState = false;
        }
        // 플레이어 2 리스폰
        else if (VariableManager.character2Respawn == true)
        {
            // 말풍선 보여주기 2번 캐릭터
            VariableManager.dialoguePositionCharacter = 2;

            //자식으로 붙어있는 샷부모를 제거함(화살 회전 버그 수정 로직 1)
            shot2Trans.parent = null;

            FaceExpressionControll.CharacterBaseExpression(2);

            //충돌박스를 활성화 해주지 않으면 처음 출발 할수 없다.
            character2BoxColl.enabled = true;
            shot2OBJBoxColl.enabled = true;

            //중력 1이고 생성후 refresh 전, 화살 날아간 이후인 idle 상태라면 화살의 움직이는 문제가 생김
            character2Rig.gravityScale = 0.0f;

            // 스피드 초기화 함수
            character2Rig.velocity = Vector3.zero;
            character2Rig.angularVelocity = 0;

            // 회전 초기화
            character2Trans.rotation = Quaternion.Euler(Vector3.zero);
            shot2Trans.rotation = Quaternion.Euler(Vector3.zero);

            //오브젝트의 초기화 좌표를 첫 출발 좌표로 변경
            character2Trans.position = VariableManager.startPosition;
            VariableManager.character2MovePosition = VariableManager.startPosition;

            //오브젝트의 상태를 변경때마다 불값을 변경해줌
            VariableManager.character2MoveState = !VariableManager.character2MoveState;

            //화살 초기화 좌표도 추가해줌
            shot2Trans.position = VariableManager.shotPosition;

            VariableManager.shot2MoveState = true;

            VariableManager.character2Respawn = false;
 
            VariableManager.character2Speed = Random.Range(characterSpeedMin, characterSpeedMax);

            VariableManager.character1DieState = false;
        }

        // The next height is drawn only after the reset, so each respawn uses the value drawn by
        // the run before it; x and z stay 0.
        VariableManager.startPosition = new Vector3(0, (Random.Range(2.2f, -1.7f)), 0);
    }

    //캐릭터 위치 상태 변경
    public static void ReStartPositionState()
    {
        // 두개의 불 변수에 움직임 조건에 위배되면 게임오버 시키고 위치 초기화
        if (VariableManager.shot1MoveState && shot1Trans.position.y > 7)
        {
            // Only the first shot found past y = 7 is reset, checking shot 1 first. Its character
            // goes back to startPositionVector3 and its shot respawn flag is raised.
            VariableManager.character1MoveState = false;

            FaceExpressionControll.CharacterBaseExpression(1);

            character1Trans.position = VariableManager.startPositionVector3;
            VariableManager.character1MovePosition = VariableManager.startPositionVector3;

            VariableManager.shot1Respawn = true;
        }
        else if (VariableManager.shot2MoveState && shot2Trans.position.y > 7)
        {
            VariableManager.character2MoveState = false;

            FaceExpressionControll.CharacterBaseExpression(2);

            character2Trans.position = VariableManager.startPositionVector3;
            VariableManager.character2MovePosition = VariableManager.startPositionVector3;

            VariableManager.shot2Respawn = true;
        }

        // Score and the game-start flag are cleared on every call, even when neither shot is past
        // the line.
        VariableManager.scoreValue = 0;
        gameStartChecker = false;
    }

    // 간단한 로직의 구현을 위해 프레임 스킵이 적게 발생하는 FixedUpdate 사용
    void FixedUpdate()
    {
        //캐릭터 리스폰 구현
        if (RespawnCoroutineStart == true)
        {
            // The flag is cleared right after starting, so one death starts exactly one respawn
            // run.
            StartCoroutine("RespawnObject");

            RespawnCoroutineStart = false;
        }

        // 캐릭터 사망 게임 오버
        if (VariableManager.gameState == VariableManager.eGameState.inGame)
        {
            // Only a shot marked as moving can end the round; y = 7 is the same line
            // ReStartPositionState tests.
            if (VariableManager.shot1MoveState == true)
            {
                if (shot1Trans.position.y > 7)
                {
                    FaceExpressionControll.CharacterGameOverExpression(1);

                    // A continue screen is offered only when continuing is allowed and the ad
                    // check passes; otherwise the round ends at once.
                    if (VariableManager.GameContinueState == true && UnityAdsManager.ShowGameContinueButtonAdCheck() == true)
                    {
                        VariableManager.gameState = VariableManager.eGameState.continueState;
                        // 두번째 로직 UI변경 ㄱㄱㄱㄱㄱ
                        UIManager.UIChange();
                    }
                    else
                    {
                        VariableManager.gameState = VariableManager.eGameState.gameOver;
                        // 두번째 로직 UI변경 ㄱㄱㄱㄱㄱ
                        UIManager.UIChange();
                    }
                    // Returning skips the shot 2 test for this step; the state is no longer
                    // inGame, so the next step does not repeat the change.
                    return;
                }
            }
            if (VariableManager.shot2MoveState == true)
            {
                if (shot2Trans.position.y > 7)
                {
                    FaceExpressionControll.CharacterGameOverExpression(2);

                    if (VariableManager.GameContinueState == true && UnityAdsManager.ShowGameContinueButtonAdCheck() == true)
                    {
                        VariableManager.gameState = VariableManager.eGameState.continueState;
                        // 두번째 로직 UI변경 ㄱㄱㄱㄱㄱ
                        UIManager.UIChange();
                    }
                    else
                    {
                        VariableManager.gameState = VariableManager.eGameState.gameOver;
                        // 두번째 로직 UI변경 ㄱㄱㄱㄱㄱ
                        UIManager.UIChange();
                    }
                    return;
                }
            }
        }
    }

    // 안드로이드 이스케이프 타이머 체크(이건뭐...윈도우 연동좀...멍청한 유니티...)
    IEnumerator EscapeTimerCheck()
    {
        // Half a second after a press, the back key is accepted again.
        yield return new WaitForSeconds(0.5f);

        escapeTimer = true;
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // GetKey is true on every frame the key is held, so the escapeTimer gate lets a held
            // key act once and then at most once every 0.5 s.
            if (Input.GetKey(KeyCode.Escape) == true)
            {
                if (escapeTimer == true)
                {
                    escapeTimer = false;
                }
                else
                {
                    return;
                }

                StartCoroutine("EscapeTimerCheck");

                // Open popups close one per press in this order: purchase, shop, face shop, cloud
                // confirm, cloud.
                if (UIManager.staticPurchasePopupCanvas.enabled == true)
                {
                    SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_exit);

                    ButtonManager.PurchasePopupCloseStart();
                }
                else if (UIManager.staticShopPopupCanvas.enabled == true)
                {
                    SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_exit);

                    ButtonManager.ShotPopupCloseStart();
                }
                else if (UIManager.staticFaceShopPopupCanvas.enabled == true)
                {
                    SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_exit);

                    ButtonManager.FaceShotPopupCloseStart();
                }
                else if (GooglePlayGamesManager.staticCloudConfirmPopupCanvas.enabled == true)
                {
                    SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_exit);

                    GooglePlayGamesManager.staticCloudConfirmPopupCanvas.enabled = false;
                }
                else if (GooglePlayGamesManager.staticCloudPopupCanvas.enabled == true)
                {
                    SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_exit);

                    GooglePlayGamesManager.staticCloudPopupCanvas.enabled = false;
                }
                else
                {
                    SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_click);

                    // With nothing open, the purchase popup is reused as the quit prompt and
                    // androidEscapeQuit marks it as such. The eyeglasses image is hidden and the
                    // item image is resized to 162 by 105. Another press then closes it through
                    // the first branch.
                    VariableManager.androidEscapeQuit = true;

                    UIManager.staticPurchasePopupCanvas.enabled = true;
                    UIManager.staticPurchasePopupEyeGlassesImage.GetComponent<Image>().enabled = false;
                    UIManager.staticPurchasePopupItemImage.GetComponent<RectTransform>().sizeDelta = new Vector2(162,105);
                    UIManager.staticPurchasePopupItemImage.GetComponent<Image>().sprite = DialogueManager.dialogueStaticSpriteSet[0];
                    UIManager.staticPurchasePopupText.text = GameStringManager.staticQuitPopup;
                }
            }
        }
    }
}
