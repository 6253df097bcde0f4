/*
 * Holds a character's dialogue lines for each game state, plus one share text.
 */
using UnityEngine;

public class DialogueString : MonoBehaviour
{
	[TextAreaAttribute]
	public string[] mainStateTextSet; 
	[TextAreaAttribute]
	public string[] inGameStateTextSet; 
	[TextAreaAttribute]
	public string[] gameOverStateTextSet; 
	[TextAreaAttribute]
	public string shareText; 
}
