/*
 * Makes the camera follow the player upward once the player passes y = 2.8, and moves the
 * background by 80% of that offset for parallax.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    [SerializeField] private GameObject player;

    [SerializeField] private GameObject background;

    void Update()
    {
        if (player.transform.position.y >= 2.8f)
        {
            // Example: a player at y = 4.8 puts the camera at y = 2 and the background at y = 1.6;
            // below 2.8 neither moves.
            gameObject.transform.position = new Vector3(transform.position.x, player.transform.position.y - 2.8f, -10);

            background.transform.position = new Vector3(background.transform.position.x, (player.transform.position.y - 2.8f) * .8f, 3);
        }
    }
}
