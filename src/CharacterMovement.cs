/*
 * Moves a character back and forth along x between leftMoveMax and rightMoveMax while a shared
 * move flag in VariableManager allows it. Each physics step advances a shared target position,
 * also held in VariableManager, by the speed read from there, then eases the transform toward that
 * target with Lerp, so the visible object trails the target. Direction starts at random and flips
 * once the target has left the bounds and the object itself has crossed the bound it was heading
 * for. charNum chooses which character's shared flag, speed and position the instance uses.
 */
using UnityEngine;

public class CharacterMovement : MonoBehaviour {

    /// <summary>
    /// Only 1 and 2 ever move, because FixedUpdate calls Move for just those values; Move treats
    /// any value other than 1 as character 2.
    /// </summary>
    public int charNum;
    /// <summary>
    /// The Lerp factor per step is flowSpeed * Time.deltaTime; with the default 5 and a 0.02 s
    /// step, the object closes 10% of the gap to the target each step.
    /// </summary>
    public float flowSpeed = 5f;
    public float leftMoveMax = -2.3f;
    public float rightMoveMax = 2.3f;
    Vector3 moveVelocity;
    /// <summary>
    /// 1 means heading left and 2 heading right; it always changes together with moveVelocity.
    /// </summary>
    int moveFlag;
    float moveSpeed;


	// Use this for initialization
	void Start () {
        moveVelocity = Vector3.zero;
        RandomStartMove();
	}

    void RandomStartMove()
    {
        // The integer Random.Range excludes its upper bound, so this yields 1 or 2.
        moveFlag = Random.Range(1, 3);
        if(moveFlag == 1)
        {
            moveVelocity = Vector3.left;
        }
        else
        {
            moveVelocity = Vector3.right;
        }
    }
	
	// FixedUpdate is called at a fixed time step
	void FixedUpdate () {

        if (VariableManager.character1MoveState == true && charNum == 1)
        {
            // Speed is re-read every step, so changes made in VariableManager take effect
            // immediately.
            moveSpeed = VariableManager.character1Speed;
            Move();
        }

        if (VariableManager.character2MoveState == true && charNum == 2)
        {
            moveSpeed = VariableManager.character2Speed;
            Move();
        }
	}

    void Move()
    {
        if (charNum == 1)
        {
            // Once the target is past either bound, it stops advancing, and the object only eases
            // toward it until its own position crosses the bound on its current side.
            if (VariableManager.character1MovePosition.x > rightMoveMax || VariableManager.character1MovePosition.x < leftMoveMax)
            {
                if (moveFlag == 1)
                {
                    if (transform.position.x < leftMoveMax)
                    {
                        // On the turning step the target moves two steps rightward, one before and
                        // one after the flag flips; for example, speed 2 and a 0.02 s step move it
                        // 0.08 back toward the bounds.
                        moveVelocity = Vector3.right;
                        VariableManager.character1MovePosition += moveVelocity * moveSpeed * Time.deltaTime;
                        moveFlag = 2;
                        VariableManager.character1MovePosition += moveVelocity * moveSpeed * Time.deltaTime;
                        transform.position = Vector3.Lerp(transform.position, VariableManager.character1MovePosition, flowSpeed * Time.deltaTime);
                    }
                    else
                    {
                        transform.position = Vector3.Lerp(transform.position, VariableManager.character1MovePosition, flowSpeed * Time.deltaTime);
                    }

                }
                else if (moveFlag == 2)
                {
                    if (transform.position.x > rightMoveMax)
                    {
                        // The mirror of the left-side turn: the target is pulled two steps
                        // leftward and the flag becomes 1.
                        moveVelocity = Vector3.left;
                        VariableManager.character1MovePosition += moveVelocity * moveSpeed * Time.deltaTime;
                        moveFlag = 1;
                        VariableManager.character1MovePosition += moveVelocity * moveSpeed * Time.deltaTime;
                        transform.position = Vector3.Lerp(transform.position, VariableManager.character1MovePosition, flowSpeed * Time.deltaTime);
                    }
                    else
                    {
                        transform.position = Vector3.Lerp(transform.position, VariableManager.character1MovePosition, flowSpeed * Time.deltaTime);
                    }

                }
                else
                {
                    transform.position = Vector3.Lerp(transform.position, VariableManager.character1MovePosition, flowSpeed * Time.deltaTime);
                }
            }
            else
            {
                // Inside the bounds, the target advances one step of moveSpeed * deltaTime in the
                // current direction before the easing.
                VariableManager.character1MovePosition += moveVelocity * moveSpeed * Time.deltaTime;
                transform.position = Vector3.Lerp(transform.position, VariableManager.character1MovePosition, flowSpeed * Time.deltaTime);
            }
        }
        else
        {
            // Same rules as character 1, applied to character2MovePosition.
            if (VariableManager.character2MovePosition.x > rightMoveMax || VariableManager.character2MovePosition.x < leftMoveMax)
            {
                if (moveFlag == 1)
                {
                    if (transform.position.x < leftMoveMax)
                    {
                        moveVelocity = Vector3.right;
                        VariableManager.character2MovePosition += moveVelocity * moveSpeed * Time.deltaTime;
                        moveFlag = 2;
                        VariableManager.character2MovePosition += moveVelocity * moveSpeed * Time.deltaTime;
                        transform.position = Vector3.Lerp(transform.position, VariableManager.character2MovePosition, flowSpeed * Time.deltaTime);
                    }
                    else
                    {
                        transform.position = Vector3.Lerp(transform.position, VariableManager.character2MovePosition, flowSpeed * Time.deltaTime);
                    }

                }
                else if (moveFlag == 2)
                {
                    if (transform.position.x > rightMoveMax)
                    {
                        moveVelocity = Vector3.left;
                        VariableManager.character2MovePosition += moveVelocity * moveSpeed * Time.deltaTime;
                        moveFlag = 1;
                        VariableManager.character2MovePosition += moveVelocity * moveSpeed * Time.deltaTime;
                        transform.position = Vector3.Lerp(transform.position, VariableManager.character2MovePosition, flowSpeed * Time.deltaTime);
                    }
                    else
                    {
                        transform.position = Vector3.Lerp(transform.position, VariableManager.character2MovePosition, flowSpeed * Time.deltaTime);
                    }

                }
                else
                {
                    transform.position = Vector3.Lerp(transform.position, VariableManager.character2MovePosition, flowSpeed * Time.deltaTime);
                }
            }
            else
            {
                VariableManager.character2MovePosition += moveVelocity * moveSpeed * Time.deltaTime;
                transform.position = Vector3.Lerp(transform.position, VariableManager.character2MovePosition, flowSpeed * Time.deltaTime);
            }
        }
            
        
    }
}
