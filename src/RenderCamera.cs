/*
 * Takes a share screenshot: CaptureScreen raises a static flag, and FixedUpdate picks it up, poses
 * the game objects and starts a coroutine that renders a dedicated camera into a texture.
 * ScreenShotCharacterMove freezes the three burst particles from ParticleManager, plus one of
 * GameManager's two characters with its shot object, at marker positions and doubled in size. The
 * coroutine fills in the dialogue and score texts, waits for the end of the frame, captures,
 * restores scales and particle gravity, and shows the result as a UI sprite. Each capture replaces
 * the texture held in a static field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RenderCamera : MonoBehaviour {

    public Camera screenCaptureCamera;
    public static Camera staticScreenCaptureCamera = null;
    public GameObject ScreenShotCharacterPos;
    public GameObject ScreenShotShotOBJPos;
    public GameObject ScreenShotParticle1OBJPos;
    public GameObject ScreenShotParticle2OBJPos;
    public GameObject ScreenShotParticle3OBJPos;

    /// <summary>
    /// Null until the first capture finishes, which is how the coroutine knows there is no old
    /// sprite to destroy.
    /// </summary>
    public static Texture2D screenShotTexture;
    public static bool nowCapturing;

    public GameObject spriteRendererTestObj;
    public static GameObject staticSpriteRendererTestObj;

    public GameObject dialogueText;
    public GameObject scoreText;
    public GameObject bestScoreText;

    private void Start()
    {
        staticScreenCaptureCamera = screenCaptureCamera;
        staticSpriteRendererTestObj = spriteRendererTestObj;
    }

    public static void CaptureScreen()
    {
        // Only sets a flag, so any class can request a capture; the work happens in the next
        // FixedUpdate, and repeated calls before then give a single capture.
        nowCapturing = true;
    }

    void FixedUpdate()
    {
        if (nowCapturing)
        {
            nowCapturing = false;
            ScreenShotCharacterMove();
            StartCoroutine("ScreenShot");
        }
    }

    void ScreenShotCharacterMove()
    {
        ParticleManager.particleOBJTrans_0.position = ScreenShotParticle1OBJPos.GetComponent<Transform>().position;
        // Int overload, so each particle gets a whole-degree tilt from -45 to 44.
        ParticleManager.particleOBJTrans_0.localRotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(-45, 45)));
        ParticleManager.particleOBJTrans_0.localScale = new Vector3(2, 2, 2);
        // Gravity and motion are zeroed so the posed particles stay put until the capture; the
        // coroutine later sets gravity back to 0.3.
        ParticleManager.particleOBJRig_0.gravityScale = 0.0f;
        ParticleManager.particleOBJRig_0.velocity = Vector3.zero;
        ParticleManager.particleOBJRig_0.angularVelocity = 0;

        ParticleManager.particleOBJTrans_1.position = ScreenShotParticle2OBJPos.GetComponent<Transform>().position;
        ParticleManager.particleOBJTrans_1.localRotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(-45, 45)));
        ParticleManager.particleOBJTrans_1.localScale = new Vector3(2, 2, 2);
        ParticleManager.particleOBJRig_1.gravityScale = 0.0f;
        ParticleManager.particleOBJRig_1.velocity = Vector3.zero;
        ParticleManager.particleOBJRig_1.angularVelocity = 0;

        ParticleManager.particleOBJTrans_2.position = ScreenShotParticle3OBJPos.GetComponent<Transform>().position;
        ParticleManager.particleOBJTrans_2.localRotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(-45, 45)));
        ParticleManager.particleOBJTrans_2.localScale = new Vector3(2, 2, 2);
        ParticleManager.particleOBJRig_2.gravityScale = 0.0f;
        ParticleManager.particleOBJRig_2.velocity = Vector3.zero;
        ParticleManager.particleOBJRig_2.angularVelocity = 0;

        // Only one character is posed: character1 when it has fallen below y = -6, otherwise
        // character2.
        if (GameManager.character1Trans.position.y < -6f)
        {
            GameManager.character1Trans.localScale = new Vector3(2, 2, 2);

            // Detached from its parent so its own scale, rotation and position apply independently
            // of the character's transform.
            GameManager.shot1Trans.parent = null;
            GameManager.shot1Trans.localScale = new Vector3(2, 2, 2);

            GameManager.character1Rig.gravityScale = 0.0f;
            GameManager.character1Rig.velocity = Vector3.zero;
            GameManager.character1Rig.angularVelocity = 0;

            GameManager.character1Trans.rotation = Quaternion.Euler(Vector3.zero);
            GameManager.shot1Trans.rotation = Quaternion.Euler(Vector3.zero);

            GameManager.character1Trans.position = ScreenShotCharacterPos.GetComponent<Transform>().position;
            GameManager.shot1Trans.position = ScreenShotShotOBJPos.GetComponent<Transform>().position;
        }
        else
        {
            GameManager.character2Trans.localScale = new Vector3(2, 2, 2);

            GameManager.shot2Trans.parent = null;
            GameManager.shot2Trans.localScale = new Vector3(2, 2, 2);

            GameManager.character2Rig.gravityScale = 0.0f;
            GameManager.character2Rig.velocity = Vector3.zero;
            GameManager.character2Rig.angularVelocity = 0;

            GameManager.character2Trans.rotation = Quaternion.Euler(Vector3.zero);
            GameManager.shot2Trans.rotation = Quaternion.Euler(Vector3.zero);

            GameManager.character2Trans.position = ScreenShotCharacterPos.GetComponent<Transform>().position;
            GameManager.shot2Trans.position = ScreenShotShotOBJPos.GetComponent<Transform>().position;
        }

    }


    IEnumerator ScreenShot()
    {
        dialogueText.GetComponent<TextMesh>().text = DialogueManager.shareTextStatic;
        scoreText.GetComponent<Text>().text = (VariableManager.scoreValue / VariableManager.baseValue).ToString();
        bestScoreText.GetComponent<Text>().text = (VariableManager.bestScoreValue / VariableManager.baseValue).ToString();
        

        // Waits so the text changes and the posing made this frame are in place before the camera
        // renders.
        yield return new WaitForEndOfFrame();

        staticScreenCaptureCamera.depth = -1f;

        // Width takes Screen.height and height takes Screen.width, so on a 1080×1920 screen both
        // the render target and the texture are 1920 wide and 1080 tall.
        RenderTexture rt = new RenderTexture(Screen.height, Screen.width, 32);
        Texture2D screenShot = new Texture2D(Screen.height, Screen.width, TextureFormat.RGB24, false);

        staticScreenCaptureCamera.targetTexture = rt;
        staticScreenCaptureCamera.Render();

        // ReadPixels copies from the active render texture, so rt must be made active before the
        // read; Apply then uploads the pixels.
        RenderTexture.active = rt;

        screenShot.ReadPixels(new Rect(0, 0, Screen.height, Screen.width), 0, 0);
        screenShot.Apply();
        // The previous capture's sprite and texture are released before they are replaced.
        if (screenShotTexture != null)
        {
            Destroy(staticSpriteRendererTestObj.GetComponent<Image>().sprite);
            Destroy(screenShotTexture);
        }
        screenShotTexture = screenShot;

        // The camera and the active target are detached before rt is destroyed, so nothing still
        // points at it.
        RenderTexture.active = null;
        staticScreenCaptureCamera.targetTexture = null;
        Destroy(rt);


        // Both characters and both shots go back to scale 1, whichever one was posed.
        GameManager.character1Trans.localScale = new Vector3(1, 1, 1);
        GameManager.shot1Trans.localScale = new Vector3(1, 1, 1);
        GameManager.character2Trans.localScale = new Vector3(1, 1, 1);
        GameManager.shot2Trans.localScale = new Vector3(1, 1, 1);

        //게임 상의 원위치로.
        ParticleManager.particleOBJTrans_0.localScale = new Vector3(1, 1, 1);
        ParticleManager.particleOBJRig_0.gravityScale = 0.3f;

        ParticleManager.particleOBJTrans_1.localScale = new Vector3(1, 1, 1);
        ParticleManager.particleOBJRig_1.gravityScale = 0.3f;

        ParticleManager.particleOBJTrans_2.localScale = new Vector3(1, 1, 1);
        ParticleManager.particleOBJRig_2.gravityScale = 0.3f;

        staticScreenCaptureCamera.depth = -2f;

        // The sprite covers the whole texture, with a centre pivot and 128 pixels per unit.
        Sprite newSprite = Sprite.Create(screenShotTexture, new Rect(0f, 0f, screenShotTexture.width, screenShotTexture.height), Vector2.one * 0.5f, 128f);
        staticSpriteRendererTestObj.GetComponent<Image>().sprite = newSprite;
    }

}
