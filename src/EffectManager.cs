using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Other scripts set the static flags. FixedUpdate starts the matching coroutine and clears the
/// flag, so each request runs once.
/// </summary>
public class EffectManager : MonoBehaviour {

    #region 변수

    public GameObject tapToShotImage;	//tap to shot 이미지 오브젝트
    public Button continueCanvasButton;	//캔버스 CONTINUE 버튼
    public Button[] gameOverCanvasButton;	//캔버스 게임 오버 버튼
    public Image WhiteEffectImage;	//흰색 이펙트 이미지
    public static bool scaleEffect;	//스케일 이펙트를 활성화 시키기 위한 변수
    public static Transform scaleEffectOBJTrans;	//스케일 이펙트 실행 시킬 OBJ
    public static bool continueMoveEffect;	//continueCanvasButton 무브 이펙트 실행 트리거
    public static bool gameOverButtonMoveEffect;	//gameOverCanvasButton 무브 이펙트 실행 트리거
    public static bool whiteEffectStart;	//흰색 이펙트 실행 트리거

    private float scalingFrame = 5; //스케일링 프레임 수치
    private float scalingTime = 0.01f;	//스케일링 시간(초)
    private float MoveFrame = 7;	//이동 프레임 수치
    private float MoveTime = 0.01f;	//이동 시간(초)
    private Dictionary<Transform, Vector3> scaleStart = new Dictionary<Transform, Vector3>();	// each pulsed object's scale before its first pulse

    public static GameObject staticTapToShotImage = null;	//다른 스크립트에서 사용할 tap to shot 이미지 오브젝트

    #endregion

    #region Start()

    void Start()
    {
        //다른 스크립트 상에서도 사용하기 위해 값을 넣어 줌
        staticTapToShotImage = tapToShotImage;
    }

    #endregion

    #region ObJectScaleEffect()

    /// <summary>
    /// Only one target is kept, so two calls before the next FixedUpdate pulse only the second
    /// transform.
    /// </summary>
    public static void ObJectScaleEffect(Transform otherTrans)
    {
        //스케일 이펙트 오브젝트 값 할당 및 스케일 이펙트 트리거 ON
        scaleEffectOBJTrans = otherTrans;
        scaleEffect = true;
    }

    #endregion

    #region TapToShotImageScaleEffect()

    /// <summary>
    /// staticTapToShotImage is assigned in Start, so calling this before that runs throws a
    /// NullReferenceException.
    /// </summary>
    public static void TapToShotImageScaleEffect()
    {
        //스케일 이펙트 오브젝트 값 할당 및 스케일 이펙트 트리거 ON
        scaleEffectOBJTrans = staticTapToShotImage.transform;
        scaleEffect = true;
    }

    #endregion

    #region ObJectScaleEffectStart()

    /// <summary>
    /// Each pulse keeps its own target, and every pulse on an object ends at the scale it had
    /// before its first pulse, so pulses that overlap leave no object resized.
    /// </summary>
    IEnumerator ObJectScaleEffectStart(Transform otherTrans)
    {
        float scaleStartX;	//원래 크기 X
        float scaleStartY;	//원래 크기 Y
        int i;			//증감식
        scaleStart.TryAdd(otherTrans, otherTrans.localScale);
        scaleStartX = scaleStart[otherTrans].x;
        scaleStartY = scaleStart[otherTrans].y;

        //축소
        for (i = 0; i <= scalingFrame * 2; i++)
        {
            // Each wait is 0.01 / 5 = 0.002 s, less than one frame, so each step takes about a
            // frame. The 11 shrink steps reach 0.99^11 ≈ 0.895 of the start scale.
            otherTrans.localScale = new Vector3(otherTrans.localScale.x * 0.99f, otherTrans.localScale.y * 0.99f, otherTrans.localScale.z);
            yield return new WaitForSeconds(scalingTime / scalingFrame);
        }

        //확대
        for (i = 0; i <= scalingFrame; i++)
        {
            // Six steps of ×1.01 bring the scale back only to about 0.95 before the reset below.
            otherTrans.localScale = new Vector3(otherTrans.localScale.x * 1.01f, otherTrans.localScale.y * 1.01f, otherTrans.localScale.z);
            yield return new WaitForSeconds(scalingTime / scalingFrame);
        }

        //원래 스케일로 초기화
        otherTrans.localScale = new Vector3(scaleStartX, scaleStartY, otherTrans.localScale.z);

        //원래 스케일에서 한번 더 확대
        for (i = 0; i <= scalingFrame; i++)
        {
            // From the reset scale, six more steps overshoot to about 1.06 before the final reset.
            // The z scale is never changed.
            otherTrans.localScale = new Vector3(otherTrans.localScale.x * 1.01f, otherTrans.localScale.y * 1.01f, otherTrans.localScale.z);
            yield return new WaitForSeconds(scalingTime / scalingFrame);
        }

        //원래 스케일로 초기화
        otherTrans.localScale = new Vector3(scaleStartX, scaleStartY, otherTrans.localScale.z);

    }

    #endregion

    #region ObJectMoveEffectStart()

    IEnumerator ObJectMoveEffectStart(Transform otherTrans)
    {
        float MoveStartY;	//원래 좌표 Y

        // This is captured before the drop so the snap-back below returns to the exact start
        // height.
        MoveStartY = otherTrans.position.y;

        //오브젝트를 원래 Y 좌표에서 50만큼 내림
        otherTrans.position = new Vector3(otherTrans.position.x, otherTrans.position.y - 50, otherTrans.position.z);

        //원래 Y 좌표를 조금 넘을 때까지 위로 이동
        for (int i = 0; i <= MoveFrame; i++)
        {
            // Eight steps of +7 add 56 against the drop of 50, overshooting by 6 before the
            // snap-back.
            otherTrans.position = new Vector3(otherTrans.position.x, otherTrans.position.y + 7, otherTrans.position.z);
            yield return new WaitForSeconds(MoveTime / MoveFrame);
        }

        //원래 Y 좌표로 초기화 
        otherTrans.position = new Vector3(otherTrans.position.x, MoveStartY, otherTrans.position.z);
    }

    #endregion

    #region WhiteEffectStart()

    IEnumerator WhiteEffectStart(Image otherImage)
    {
        Color tempColor = otherImage.color;	//색 값 가져옴
        float effectTime = 1;	//이펙트 시간(초)
        float effectFrame = 30;	//프레임 수치
        float alphaColorValue = 0.5f / effectFrame;	//흰색 색상 변화 수치

        //흰색 A값이 초기화 되있을 것을 대비해서 한번 줌
        tempColor.a = 0.5f;
        // Forcing alpha to 0.5 lets the flash restart after an earlier run has left it near zero.
        otherImage.color = tempColor;

        // Thirty-one steps of 0.5 / 30 end at about -0.017, so the image finishes fully
        // transparent after roughly one second.
        for (int i = 0; i <= effectFrame; i++)
        {
            tempColor.a -= alphaColorValue;
            otherImage.color = tempColor;
            yield return new WaitForSeconds(effectTime / effectFrame);
        }
    }
    #endregion

    #region FixedUpdate()

    void FixedUpdate()
    {
        if (scaleEffect)
        {
            // Coroutines are started by name, so renaming a coroutine method breaks its effect.
            StartCoroutine("ObJectScaleEffectStart", scaleEffectOBJTrans);
            scaleEffect = false;
        }

        if (continueMoveEffect)
        {
            StartCoroutine("ObJectMoveEffectStart", continueCanvasButton.transform);
            continueMoveEffect = false;
        }

        if (gameOverButtonMoveEffect)
        {
            // gameOverCanvasButton needs at least four buttons. Any beyond the fourth do not move.
            StartCoroutine("ObJectMoveEffectStart", gameOverCanvasButton[0].transform);
            StartCoroutine("ObJectMoveEffectStart", gameOverCanvasButton[1].transform);
            StartCoroutine("ObJectMoveEffectStart", gameOverCanvasButton[2].transform);
            StartCoroutine("ObJectMoveEffectStart", gameOverCanvasButton[3].transform);
            gameOverButtonMoveEffect = false;
        }

        if (whiteEffectStart)
        {
            StartCoroutine("WhiteEffectStart", WhiteEffectImage);
            whiteEffectStart = false;
        }
    }
    #endregion
}
