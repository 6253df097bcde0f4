/*
 * Plays a looping blink on this object's SpriteRenderer: three frames picked from eyesBlickSprite
 * by VariableManager.sexMan, then VariableManager.eyesBaseSprite held for three seconds before the
 * coroutine starts itself again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EyesBlink : MonoBehaviour
{
    #region 변수
    //눈 스프라이트
    public Sprite[] eyesBlickSprite;

    private SpriteRenderer eyesSprite;
    #endregion

    #region Start()
    void Start()
    {
        eyesSprite = gameObject.GetComponent<SpriteRenderer>();
        StartCoroutine("EyesBlinkLoop");
    }
    #endregion

    #region EyesBlinkLoop()
    IEnumerator EyesBlinkLoop()
    {
        // sexMan true uses indices 0,1,0 and false uses 2,3,2, each shown 0.05 s, so the array
        // needs four sprites; the flag is read at every frame.
        if (VariableManager.sexMan)
        {
            eyesSprite.sprite = eyesBlickSprite[0];
        }
        else
        {
            eyesSprite.sprite = eyesBlickSprite[2];
        }
        yield return new WaitForSeconds(0.05f);

        if (VariableManager.sexMan)
        {
            eyesSprite.sprite = eyesBlickSprite[1];
        }
        else
        {
            eyesSprite.sprite = eyesBlickSprite[3];
        }
        yield return new WaitForSeconds(0.05f);

        if (VariableManager.sexMan)
        {
            eyesSprite.sprite = eyesBlickSprite[0];
        }
        else
        {
            eyesSprite.sprite = eyesBlickSprite[2];
        }
        yield return new WaitForSeconds(0.05f);

        eyesSprite.sprite = VariableManager.eyesBaseSprite;
        yield return new WaitForSeconds(3.0f);

        StartCoroutine("EyesBlinkLoop");
    }
    #endregion
}
