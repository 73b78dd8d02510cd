/*
 * Scrolls the background left each frame and snaps it back to x = 1 at about x = -20, so it loops.
 */
using UnityEngine;

public class BackgroundMoveScript : MonoBehaviour
{
    [SerializeField] private float moveSpeed = 2;

    void Update()
    {
        transform.position += Vector3.left * moveSpeed * Time.deltaTime;
        // The int cast truncates toward zero, so this matches any x from just above -21 up to -20.
        if ((int)transform.position.x == -20)
        {
            transform.position = new Vector2(1, transform.position.y);
        }
    }
}
