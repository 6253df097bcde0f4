/*
 * Shows the caption in Korean or English by system language, plays an effect sound once num passes
 * 1, and loads PlayScene when num is 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LogoScript : MonoBehaviour
{
    public GameObject effectSound;
    public float num = 0.0f;

    public GameObject Text;
    [TextArea]
    public string Korea;
    [TextArea]
    public string English;

    bool soundPlay = false;

    void Start()
    {
        if (Application.systemLanguage.ToString() == "Korean")
        {
            Text.GetComponent<Text>().text = Korea;
        }
        else
        {
            Text.GetComponent<Text>().text = English;
        }
    }

    void Update()
    {
        if (num > 1.0f && !soundPlay)
        {
            soundPlay = true;
            effectSound.GetComponent<AudioSource>().Play();
        }
        // Exact comparison: num must be precisely 2.0, so a value such as 2.01 never loads the
        // scene.
        if (num == 2.0f)
        {
            SceneManager.LoadScene("PlayScene");
        }
    }
}
