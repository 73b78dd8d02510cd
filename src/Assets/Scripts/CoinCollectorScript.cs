/*
 * Adds 5 points for each coin touched, removes the coin and plays the pickup sound;
 * GameLogicScript adds coinScore to the shown score.
 */
using UnityEngine;

public class CoinCollectorScript : MonoBehaviour
{
    public int coinScore;

    [SerializeField] public AudioSource coinCollected;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Coin"))
        {
            coinScore += 5;

            Destroy(collision.gameObject);

            coinCollected.Play();
        }
    }
}
