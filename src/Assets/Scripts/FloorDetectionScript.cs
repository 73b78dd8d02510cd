using UnityEngine;

public class FloorDetectionScript : MonoBehaviour
{
    [SerializeField] private GameObject Player;
    [SerializeField] private PlayerScript playerScript;

    public bool isGrounded;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Landing clears hasJumped so the next jump is allowed; leaving the floor only clears
    /// isGrounded, so hasJumped stays set until the next landing.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Floor"))
        {
            isGrounded = true;

            playerScript.hasJumped = false;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Floor"))
        {
            isGrounded = false;
        }
    }
}
