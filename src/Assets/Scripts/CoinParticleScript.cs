/*
 * Slides the coin particle effect left at the speed GameLogicScript assigns, so it moves with the
 * level.
 */
using UnityEngine;

public class CoinParticleScript : MonoBehaviour
{

    public float moveSpeed = 6;

    void Update()
    {
        transform.position += Vector3.left * moveSpeed * Time.deltaTime;
    }
}
