using UnityEngine;

public class LevelMovement : MonoBehaviour
{

    public float moveSpeed = 6;
    private float deadZone = -20;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += Vector3.left * moveSpeed * Time.deltaTime;

        // Removes anything scrolled past x = -20 so spawned platforms and coins don't accumulate.
        if(transform.position.x <= deadZone)
        {
            Destroy(gameObject);
        }
    }
}
