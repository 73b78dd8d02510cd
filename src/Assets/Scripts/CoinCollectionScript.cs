/*
 * When the player touches this coin, moves the scene's shared particle system to the coin and
 * plays its burst.
 */
using UnityEngine;

public class CoinCollectionScript : MonoBehaviour
{
    [SerializeField] private ParticleSystem particle;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // Looked up by name on each pickup, replacing whatever the field held.
            particle = GameObject.Find("Particle System").GetComponent<ParticleSystem>();
            particle.transform.position = gameObject.transform.position;
            particle.Play();
        }
    }
}
