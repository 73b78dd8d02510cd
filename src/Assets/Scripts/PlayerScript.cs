/*
 * Controls the runner. It counts one point per Timer tick while alive, jumps while a jump input is
 * held and the floor sensor reports ground, and cuts the jump short when the input is released
 * while rising. FloorDetectionScript clears hasJumped on landing, which allows the next jump.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour
{
    public FloorDetectionScript floorScript;

    [SerializeField] private Rigidbody2D rb;

    [SerializeField] private GameLogicScript logicScript;

    [SerializeField] public AudioSource playerJump;

    [SerializeField] private PauseButtonScript pauseButtonScript;

    [SerializeField] private Animator animator;

    public bool hasJumped;

    public int timeScore;

    public int playerScore;

    private float jumpForce = 24;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        animator.SetFloat("Velocity", rb.velocity.y);

        // Copied before the increment, so playerScore lags timeScore by one frame.
        playerScore = timeScore;

        if(logicScript.Timer == 0 && logicScript.playerDead == false)
        {
            timeScore++;
        }



        if (Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow) || Input.GetMouseButton(0))
        {
            // hasJumped stops a held key from jumping again while the sensor still touches the
            // floor just after takeoff.
            if (floorScript.isGrounded == true && logicScript.playerDead == false && pauseButtonScript.isPaused == false && hasJumped == false)
            {
                rb.velocity = new Vector2(rb.velocity.x, jumpForce);

                playerJump.Play();

                hasJumped = true;

            }
        }

        if (Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.UpArrow) || Input.GetMouseButtonUp(0))
        {
            if (rb.velocity.y > 0 && logicScript.playerDead == false && pauseButtonScript.isPaused == false)
            {
                // Example: releasing at an upward speed of 10 cuts it to 5, giving a shorter hop
                // than the full launch at 24.
                rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y * .5f);
            }
            
        }

        
    }
}
