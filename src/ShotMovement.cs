/*
 * Moves one of two shots upward when fired and handles what it hits. Update reads the A key or the
 * first touch that begins outside UI, and starts this shot only if shotNum matches and the
 * matching VariableManager move flag is set. It also consumes respawn flags to put the shot back
 * at VariableManager.shotPosition. FixedUpdate advances a fired shot, and OnTriggerEnter2D stops
 * it, updates shared VariableManager state on a layer-8 hit, and attaches it to what it hit.
 */
using UnityEngine;

public class ShotMovement : MonoBehaviour {
    //true==발사, false==대기
    private bool shotState = false;
    private float moveSpeed = 20f;
    //1->char1 Shot, 2->char2 Shot
    public int shotNum;
    private Touch touch;

	void Start () {
		
	}
	
	void Update () {
        if (Input.GetKeyDown(KeyCode.A)) {
            if(VariableManager.shot1MoveState && shotNum == 1) {
                // The sound plays only while the shot is still at its spawn point, so pressing
                // again mid-flight keeps it moving silently; Unity's Vector3 == compares
                // approximately, not exactly.
                if(transform.position == VariableManager.shotPosition) {
                    SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_shot);
                }

                shotState = true;
            } else if(VariableManager.shot2MoveState && shotNum == 2) {
                if (transform.position == VariableManager.shotPosition) {
                    SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_shot);
                }
                shotState = true;
            }
        }

        if(Input.touchCount > 0) {
            for(int i = 0; i < Input.touchCount; ++i) {
                // Touches over UI elements are skipped so that tapping buttons does not fire. Only
                // a touch in the Began phase ends the loop, so input fires at most once per frame.
                if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(i).fingerId)) {
                    touch = Input.GetTouch(i);

                    if(touch.phase == TouchPhase.Began) {
                        if (VariableManager.shot1MoveState && shotNum == 1) {
                            if (transform.position == VariableManager.shotPosition) {
                                SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_shot);
                            }

                            shotState = true;
                        } else if (VariableManager.shot2MoveState && shotNum == 2) {
                            if (transform.position == VariableManager.shotPosition) {
                                SoundManager.instance.EffectSoundPlay(SoundManager.eEffectSound.effect_shot);
                            }
                            shotState = true;
                        }                        

                        break;
                    }
                }
            }
        }

        //char1_Respawn and shot1 respawn
        if (VariableManager.shot1Respawn && shotNum == 1) {
            // Each respawn flag is consumed here: the shot is reset once and the flag cleared.
            shotState = false;
            transform.position = VariableManager.shotPosition;
            VariableManager.shot1Respawn = false;
        } else if (VariableManager.shot2Respawn && shotNum == 2) {
            shotState = false;
            transform.position = VariableManager.shotPosition;
            VariableManager.shot2Respawn = false;
        }
	}

    void FixedUpdate() {
        Move();
    }

    void Move() {
        if(shotState == true) {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the shot climbs 20
            // units per second; at a 0.02 s step, for example, that is 0.4 units per step.
            transform.position += Vector3.up * moveSpeed * Time.deltaTime;
        }
    }

    void OnTriggerEnter2D(Collider2D other) {
        shotState = false;

        // Layer 8 is the only case that changes the score and the die/respawn flags; each such hit
        // adds baseValue to the score.
        if (other.gameObject.layer == 8) {
            if(shotNum == 1) {
                VariableManager.character1DieState = true;
                VariableManager.character1MoveState = false;
                VariableManager.shot1MoveState = false;
                VariableManager.character2Respawn = true;
                VariableManager.scoreValue += VariableManager.baseValue;

                UIManager.ScoreTextChange();
            } else {
                VariableManager.character2DieState = true;
                VariableManager.character2MoveState = false;
                VariableManager.shot2MoveState = false;
                VariableManager.character1Respawn = true;
                VariableManager.scoreValue += VariableManager.baseValue;

                UIManager.ScoreTextChange();
            }
        }

        // Pushes the shot sideways when the hit object's centre lies more than 0.4 from x = 0. The
        // step is deltaTime times 10, for example 0.2 units at a 0.02 s step.
        if (other.gameObject.transform.position.x > 0.4f) {
            transform.position += Vector3.right * Time.deltaTime * 10f;
        } else if (other.gameObject.transform.position.x < -0.4f) {
            transform.position += Vector3.left * Time.deltaTime * 10f;
        }

        transform.position = new Vector3(transform.position.x, other.gameObject.transform.position.y - 0.55f, transform.position.z);
        // Parenting makes the shot follow the object it hit until a respawn moves it back; its y
        // was just set 0.55 below that object's.
        transform.parent = other.transform;
        
        // These run on every trigger contact, not only on layer-8 hits.
        GameManager.characterDie();
        DialogueManager.DialogueShow();
    }
}
