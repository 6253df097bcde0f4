// The start: builds the LogoScene objects that the Unity scene held.
using UnityEngine;
using UnityEngine.UI;

public static class LogoScene
{
    public static void Build()
    {
        new GameObject("Main Camera").AddComponent<Camera>();

        GameObject canvas = new GameObject("LogoCanvas", typeof(RectTransform));
        canvas.AddComponent<Canvas>();
        GameObject image = new GameObject("LogoImage", typeof(RectTransform));
        image.transform.SetParent(canvas.transform, false);
        image.AddComponent<Image>().sprite = PlayScene.MakeSprite("Logo");
        GameObject text = new GameObject("LogoText", typeof(RectTransform));
        text.transform.SetParent(canvas.transform, false);
        text.AddComponent<Text>();

        GameObject sound = new GameObject("LogoSound");
        sound.AddComponent<AudioSource>().clip = PlayScene.MakeClip("logo_sound");

        // The logo's clip (Animation) drives LogoScript.num through LogoClip.
        GameObject logo = new GameObject("Logo");
        logo.AddComponent<Animation>();
        LogoScript script = logo.AddComponent<LogoScript>();
        script.effectSound = sound;
        script.Text = text;
        script.Korea = "예제 스튜디오";
        script.English = "Example Studio";
        logo.AddComponent<LogoClip>();
    }
}

/// <summary>
/// Plays the logo's clip: raises LogoScript.num from 0 to exactly 2.0 over 2 seconds.
/// </summary>
public class LogoClip : MonoBehaviour
{
    LogoScript logo;

    void Awake()
    {
        logo = GetComponent<LogoScript>();
    }

    void Update()
    {
        logo.num = Mathf.MoveTowards(logo.num, 2f, Time.deltaTime);
    }
}
