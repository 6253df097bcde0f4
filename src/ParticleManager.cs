/*
 * Launches a burst of three physics particles and two coin sprites from a given position, then
 * flies the coins to a target and pays out coins. Start caches each object's Transform and
 * Rigidbody2D in static fields, so other classes can call the static ParticleStart without an
 * instance, but only after Start has run. ParticleStart sets a static flag. The next FixedUpdate
 * then schedules CoinParticleMovementReset one second later, which freezes the coins and starts
 * the per-step homing in CoinParticleMovement. When both coins arrive they are hidden, the coin
 * total is raised and saved, and the UI is refreshed.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour {

    /// <summary>
    /// Needs at least three entries, because Start reads indexes 0 to 2 and ParticleStart moves all
    /// three.
    /// </summary>
    public GameObject[] particleOBJ;

    //시작
    public static Transform particleOBJTrans_0;
    public static Transform particleOBJTrans_1;
    public static Transform particleOBJTrans_2;

    public static Rigidbody2D particleOBJRig_0;
    public static Rigidbody2D particleOBJRig_1;
    public static Rigidbody2D particleOBJRig_2;


    /// <summary>
    /// Needs at least four entries: 0 and 1 are the flying coins, 2 is the point they home in on,
    /// and 3 is the object scaled when they arrive.
    /// </summary>
    public GameObject[] coinParticleOBJ;

    static Transform coinParticleOBJTrans_0;
    static Transform coinParticleOBJTrans_1;
    static Transform coinParticleOBJTrans_2;
    static Transform coinParticleOBJTrans_3;

    static Rigidbody2D coinParticleOBJRig_0;
    static Rigidbody2D coinParticleOBJRig_1;

    static GameObject coinParticleOBJ_0;
    static GameObject coinParticleOBJ_1;

    /// <summary>
    /// Set by the static ParticleStart and consumed by the next FixedUpdate; it is static because
    /// ParticleStart has no instance to write to.
    /// </summary>
    static bool coinParticleMovement;
    bool coinParticleMovementState;

    float coinParticleMovementSpeed = 7;
    /// <summary>
    /// Gravity for the coins while they fly up; CoinParticleMovementReset sets it to zero for the
    /// homing phase.
    /// </summary>
    static float gravityScaleValue = 0.3f;

    // Use this for initialization
    void Start () {
        //시작
        particleOBJTrans_0 = particleOBJ[0].GetComponent<Transform>();
        particleOBJTrans_1 = particleOBJ[1].GetComponent<Transform>();
        particleOBJTrans_2 = particleOBJ[2].GetComponent<Transform>();

        particleOBJRig_0 = particleOBJ[0].GetComponent<Rigidbody2D>();
        particleOBJRig_1 = particleOBJ[1].GetComponent<Rigidbody2D>();
        particleOBJRig_2 = particleOBJ[2].GetComponent<Rigidbody2D>();




        //코인변환

        coinParticleOBJTrans_0 = coinParticleOBJ[0].GetComponent<Transform>();
        coinParticleOBJTrans_1 = coinParticleOBJ[1].GetComponent<Transform>();
        coinParticleOBJTrans_2 = coinParticleOBJ[2].GetComponent<Transform>();
        coinParticleOBJTrans_3 = coinParticleOBJ[3].GetComponent<Transform>();

        coinParticleOBJRig_0 = coinParticleOBJ[0].GetComponent<Rigidbody2D>();
        coinParticleOBJRig_1 = coinParticleOBJ[1].GetComponent<Rigidbody2D>();

        coinParticleOBJ_0 = coinParticleOBJ[0];
        coinParticleOBJ_1 = coinParticleOBJ[1];

        coinParticleOBJ_0.SetActive(false);
        coinParticleOBJ_1.SetActive(false);
    }

	//시작
    public static void ParticleStart(Transform otherTrans)
    {
        particleOBJRig_0.velocity = Vector3.zero;
        particleOBJRig_0.angularVelocity = 0;
        particleOBJTrans_0.rotation = Quaternion.Euler(Vector3.zero);

        particleOBJRig_1.velocity = Vector3.zero;
        particleOBJRig_1.angularVelocity = 0;
        particleOBJTrans_1.rotation = Quaternion.Euler(Vector3.zero);

        particleOBJRig_2.velocity = Vector3.zero;
        particleOBJRig_2.angularVelocity = 0;
        particleOBJTrans_2.rotation = Quaternion.Euler(Vector3.zero);


        particleOBJTrans_0.position = otherTrans.position;
        particleOBJTrans_1.position = otherTrans.position;
        particleOBJTrans_2.position = otherTrans.position;

        // The int overload of Random.Range excludes its maximum, so each torque is a whole number
        // from -90 to 89.
        particleOBJRig_0.AddTorque(Random.Range(-90, 90));
        particleOBJRig_1.AddTorque(Random.Range(-90, 90));
        particleOBJRig_2.AddTorque(Random.Range(-90, 90));

        // With -5 and 5.0f the float overload is chosen, so the sideways impulse is any value in
        // [-5, 5] and the upward part is always 7.
        particleOBJRig_0.AddForce(new Vector2(Random.Range(-5, 5.0f), 7), ForceMode2D.Impulse);
        particleOBJRig_1.AddForce(new Vector2(Random.Range(-5, 5.0f), 7), ForceMode2D.Impulse);
        particleOBJRig_2.AddForce(new Vector2(Random.Range(-5, 5.0f), 7), ForceMode2D.Impulse);




        //코인변환
        coinParticleOBJ_0.SetActive(true);
        coinParticleOBJ_1.SetActive(true);

        // Gravity is set again here because CoinParticleMovementReset zeroed it after the previous
        // burst.
        coinParticleOBJRig_0.gravityScale = gravityScaleValue;
        coinParticleOBJRig_0.velocity = Vector3.zero;
        coinParticleOBJRig_0.angularVelocity = 0;
        coinParticleOBJTrans_0.rotation = Quaternion.Euler(Vector3.zero);

        coinParticleOBJRig_1.gravityScale = gravityScaleValue;
        coinParticleOBJRig_1.velocity = Vector3.zero;
        coinParticleOBJRig_1.angularVelocity = 0;
        coinParticleOBJTrans_1.rotation = Quaternion.Euler(Vector3.zero);


        coinParticleOBJTrans_0.position = otherTrans.position;
        coinParticleOBJTrans_1.position = otherTrans.position;

        coinParticleOBJRig_0.AddTorque(Random.Range(-90, 90));
        coinParticleOBJRig_1.AddTorque(Random.Range(-90, 90));

        coinParticleOBJRig_0.AddForce(new Vector2(Random.Range(-3, 3.0f), Random.Range(3, 5.0f)), ForceMode2D.Impulse);
        coinParticleOBJRig_1.AddForce(new Vector2(Random.Range(-3, 3.0f), Random.Range(3, 5.0f)), ForceMode2D.Impulse);

        // Only raises a flag; the one-second delay is scheduled in FixedUpdate, since Invoke needs
        // an instance.
        coinParticleMovement = true;

    }

    /// <summary>
    /// Stops the coins where they are with gravity off, so the homing Lerp moves them without
    /// physics pulling against it, then turns the homing on.
    /// </summary>
    void CoinParticleMovementReset()
    {
        coinParticleOBJRig_0.gravityScale = 0f;
        coinParticleOBJRig_0.velocity = Vector3.zero;
        coinParticleOBJRig_0.angularVelocity = 0;
        coinParticleOBJTrans_0.rotation = Quaternion.Euler(Vector3.zero);

        coinParticleOBJRig_1.gravityScale = 0f;
        coinParticleOBJRig_1.velocity = Vector3.zero;
        coinParticleOBJRig_1.angularVelocity = 0;
        coinParticleOBJTrans_1.rotation = Quaternion.Euler(Vector3.zero);

        coinParticleMovementState = true;
    }

    void CoinParticleMovement()
    {
        // Runs from FixedUpdate, where Time.deltaTime is the fixed step; with a 0.02 s step the
        // factor is 7 × 0.02 = 0.14, so each coin closes 14% of its remaining gap per step and a
        // 5-unit gap drops under 0.1 after about 26 steps.
        coinParticleOBJTrans_0.position = Vector3.Lerp(coinParticleOBJTrans_0.position, coinParticleOBJTrans_2.position, coinParticleMovementSpeed * Time.deltaTime);
        coinParticleOBJTrans_1.position = Vector3.Lerp(coinParticleOBJTrans_1.position, coinParticleOBJTrans_2.position, coinParticleMovementSpeed * Time.deltaTime);

        // All four checks must pass, with both coins within 0.1 of the target on x and on y; one
        // coin arriving early does nothing until the other catches up.
        if(Mathf.Abs(coinParticleOBJTrans_0.position.x - coinParticleOBJTrans_2.position.x) < 0.1f)
        {
            if (Mathf.Abs(coinParticleOBJTrans_0.position.y - coinParticleOBJTrans_2.position.y) < 0.1f)
            {
                if (Mathf.Abs(coinParticleOBJTrans_1.position.x - coinParticleOBJTrans_2.position.x) < 0.1f)
                {
                    if (Mathf.Abs(coinParticleOBJTrans_1.position.y - coinParticleOBJTrans_2.position.y) < 0.1f)
                    {
                        coinParticleOBJ_0.SetActive(false);
                        coinParticleOBJ_1.SetActive(false);
                        coinParticleMovementState = false;

                        EffectManager.ObJectScaleEffect(coinParticleOBJTrans_3);

                        // Adds baseValue × 2; the shop compares prices against coinValue /
                        // baseValue, so this counts as 2 coins there.
                        VariableManager.coinValue = VariableManager.coinValue + (VariableManager.baseValue * 2);
                        GameManager.userBaseData[0].userCoin = VariableManager.coinValue;
                        GameManager.SaveUserBaseData();

                        UIManager.CoinTextChange();
                    }
                }
            }
        }

    }

    void FixedUpdate () {
		//시작
        if(coinParticleMovement)
        {
            // Clearing the flag right after scheduling keeps it to one Invoke per launch.
            Invoke("CoinParticleMovementReset", 1f);
            coinParticleMovement = false;
        }
        if(coinParticleMovementState)
        {
            CoinParticleMovement();
        }


    }
}
