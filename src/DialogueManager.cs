/*
 * Shows a speech bubble next to one of two characters, with a line picked at random from a set
 * chosen by the game state. Awake copies inspector references into static fields, so the static
 * DialogueStringSetting and DialogueShow can be called from other scripts. DialogueStringSetting
 * must run before DialogueShow, because it fills the text arrays that DialogueShow picks from. A
 * self-restarting coroutine tries to show a line about every three seconds in the main, game-over
 * and continue states, but only while no shop popup is open. FixedUpdate hides the bubble and
 * clears the coroutine's flag whenever the game state changes.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Static members let other scripts call DialogueShow and DialogueStringSetting without an
/// instance.
/// </summary>
public class DialogueManager : MonoBehaviour
{
	public GameObject dialogueText;
	public GameObject dialogueImage;
	public GameObject dialogueRoot;
	/// <summary>
	/// Applied to the text's MeshRenderer in Awake, together with the sorting order below.
	/// </summary>
	public string dialogueTextSortingLayerName = "Dialogue";
	public int dialogueTextSortingOrder = 0;

	/// <summary>
	/// DialogueShow uses index 0 in the main state and index 1 in the game-over, continue and
	/// in-game states.
	/// </summary>
	public Sprite[] dialogueSpriteSet;
	/// <summary>
	/// Indexed by VariableManager.dialogueShopCharacterValue, and each entry needs a DialogueString
	/// component, as does each entry of the English set below.
	/// </summary>
	public GameObject[] dialogueKoreaSet;
	public GameObject[] dialogueEnglishSet;

	public static GameObject dialogueTextOBJ;
	public static GameObject dialogueRootOBJ;
	public static MeshRenderer dialogueTextRender;
	public static SpriteRenderer dialogueImageRender;

	public static GameObject[] dialogueStaticKoreaSet;
	public static GameObject[] dialogueStaticEnglishSet;
	public static string[] mainStateTextStatic;
	public static string[] inGameStateTextStatic;
	public static string[] gameOverStateTextStatic;
	public static string shareTextStatic;
	public static Sprite[] dialogueStaticSpriteSet;

	/// <summary>
	/// When true, the coroutine shows a line; FixedUpdate sets it in the main, game-over and
	/// continue states and clears it when the state changes.
	/// </summary>
	bool Main_GameOver_StateDialogueState = false;

	/// <summary>
	/// The last game state seen, stored as an int, which FixedUpdate compares against to detect a
	/// change.
	/// </summary>
	int gameStateCheck;

	void Awake()
	{
		dialogueTextOBJ = dialogueText;
		dialogueRootOBJ = dialogueRoot;
		dialogueTextRender = dialogueText.GetComponent <MeshRenderer>();
		dialogueTextRender.sortingLayerName = dialogueTextSortingLayerName;
		dialogueTextRender.sortingOrder = dialogueTextSortingOrder;

		dialogueImageRender = dialogueImage.GetComponent <SpriteRenderer>();

		dialogueStaticSpriteSet = dialogueSpriteSet;
		dialogueStaticKoreaSet = dialogueKoreaSet;
		dialogueStaticEnglishSet = dialogueEnglishSet;
	}

	void Start()
	{
		StartCoroutine ("Main_GameOver_StateDialogueShow");
		gameStateCheck = (int) VariableManager.gameState;
	}

	public static void DialogueStringSetting()
	{
		// Any languageString other than "Korean" falls back to the English set.
		if(VariableManager.languageString == "Korean")
		{
			mainStateTextStatic = dialogueStaticKoreaSet[VariableManager.dialogueShopCharacterValue].GetComponent <DialogueString>().mainStateTextSet;
			inGameStateTextStatic = dialogueStaticKoreaSet[VariableManager.dialogueShopCharacterValue].GetComponent <DialogueString>().inGameStateTextSet;
			gameOverStateTextStatic = dialogueStaticKoreaSet[VariableManager.dialogueShopCharacterValue].GetComponent <DialogueString>().gameOverStateTextSet;
			shareTextStatic = dialogueStaticKoreaSet[VariableManager.dialogueShopCharacterValue].GetComponent <DialogueString>().shareText;
		}
		else
		{
			mainStateTextStatic = dialogueStaticEnglishSet[VariableManager.dialogueShopCharacterValue].GetComponent <DialogueString>().mainStateTextSet;
			inGameStateTextStatic = dialogueStaticEnglishSet[VariableManager.dialogueShopCharacterValue].GetComponent <DialogueString>().inGameStateTextSet;
			gameOverStateTextStatic = dialogueStaticEnglishSet[VariableManager.dialogueShopCharacterValue].GetComponent <DialogueString>().gameOverStateTextSet;
			shareTextStatic = dialogueStaticEnglishSet[VariableManager.dialogueShopCharacterValue].GetComponent <DialogueString>().shareText;
		}
	}

	public static void DialogueShow()
	{
		if(VariableManager.dialoguePositionCharacter == 1)
		{
			// The clamp keeps x within -1.52 to 1.52 and y within -10 to 2.2; for example, a
			// character at (2.0, 3.0) gives (1.52, 2.2). Values other than 1 or 2 leave the
			// position unchanged.
			dialogueRootOBJ.transform.position = new Vector3(Mathf.Clamp (GameManager.character1Trans.position.x, -1.52f, 1.52f), Mathf.Clamp (GameManager.character1Trans.position.y, -10f, 2.2f), GameManager.character1Trans.position.z);
		}
		else if(VariableManager.dialoguePositionCharacter == 2)
		{
			dialogueRootOBJ.transform.position = new Vector3(Mathf.Clamp (GameManager.character2Trans.position.x, -1.52f, 1.52f), Mathf.Clamp (GameManager.character2Trans.position.y, -10f, 2.2f), GameManager.character2Trans.position.z);
		}

		if(VariableManager.gameState == VariableManager.eGameState.gameMain)
		{
			dialogueImageRender.sprite = dialogueStaticSpriteSet[0];
			dialogueTextOBJ.GetComponent <TextMesh>().text = mainStateTextStatic[Random.Range (0, mainStateTextStatic.Length)];

			dialogueRootOBJ.GetComponent <Animation>().Play("DialogueAniSlow");;
		}
		else if(VariableManager.gameState == VariableManager.eGameState.gameOver || VariableManager.gameState == VariableManager.eGameState.continueState)
		{
			dialogueImageRender.sprite = dialogueStaticSpriteSet[1];
			dialogueTextOBJ.GetComponent <TextMesh>().text = gameOverStateTextStatic[Random.Range (0, gameOverStateTextStatic.Length)];

			dialogueRootOBJ.GetComponent <Animation>().Play("DialogueAniFast");;
		}
		else if(VariableManager.gameState == VariableManager.eGameState.inGame)
		{
			// The bubble is raised 0.3 after the clamp above, so in-game y can reach 2.5.
			dialogueRootOBJ.transform.position = dialogueRootOBJ.transform.position + new Vector3(0, 0.3f, 0);
			dialogueImageRender.sprite = dialogueStaticSpriteSet[1];
			dialogueTextOBJ.GetComponent <TextMesh>().text = inGameStateTextStatic[Random.Range (0, inGameStateTextStatic.Length)];

			dialogueRootOBJ.GetComponent <Animation>().Play("DialogueAniFast");;
		}     
	}

	/// <summary>
	/// Waits one frame, then 0.5 s, tries to show a line, waits 2.5 s and starts a new copy of
	/// itself, so attempts repeat about every 3 s.
	/// </summary>
	IEnumerator Main_GameOver_StateDialogueShow()
	{

		yield return null;
		yield return new WaitForSeconds(0.5f);
		if(Main_GameOver_StateDialogueState && !UIManager.staticShopPopupCanvas.enabled && !UIManager.staticFaceShopPopupCanvas.enabled)
		{
			SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_dialog);
			DialogueShow();
		}
		yield return new WaitForSeconds(2.5f);
		StartCoroutine ("Main_GameOver_StateDialogueShow");
	}

	void FixedUpdate()
	{
		if(VariableManager.gameState == VariableManager.eGameState.gameMain || VariableManager.gameState == VariableManager.eGameState.gameOver || VariableManager.gameState == VariableManager.eGameState.continueState)
		{
			Main_GameOver_StateDialogueState = true;
		}

		// This check runs after the flag is set above, so on a change into the main state the flag
		// is cleared in the same step and set again on the next FixedUpdate.
		if(gameStateCheck != (int) VariableManager.gameState)
		{
			Main_GameOver_StateDialogueState = false;
			// Only the slow animation is stopped; the text and image renderers are hidden
			// directly.
			dialogueRootOBJ.GetComponent <Animation>().Stop("DialogueAniSlow");
			dialogueTextRender.enabled = false;
			dialogueImageRender.enabled = false;
			gameStateCheck = (int) VariableManager.gameState;
		}
	}
}
