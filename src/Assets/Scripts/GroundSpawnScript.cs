/*
 * On each tick of GameLogicScript's Timer, spawns one of three platform prefabs at this object's x
 * and a random height, and sometimes a coin above it.
 */
using UnityEngine;

public class GroundSpawnScript : MonoBehaviour
{
    private float minHeight = -4f, maxHeight = 3f;

    [SerializeField] private GameLogicScript logicScript;

    private float randomHeight;

    [SerializeField] private GameObject GroundTypeOne;
    [SerializeField] private GameObject GroundTypeTwo;
    [SerializeField] private GameObject GroundTypeThree;
    [SerializeField] private GameObject Coin;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // A new height is drawn every frame, but only the value from a tick frame is used; the
        // float range includes both ends, -4 and 3.
        randomHeight = Random.Range(minHeight, maxHeight);

        if (logicScript.Timer == 0)
        {
            // The int overload excludes the maximum, so randomGround is 1 to 3 and randomCoin is 1
            // to 5; a coin comes with about one spawn in five.
            int randomGround = Random.Range(1,4);
            int randomCoin = Random.Range(1, 6);

            switch (randomGround)
            {
                case 1:
                    Instantiate(GroundTypeOne, new Vector2(transform.position.x, randomHeight), Quaternion.identity);
                    break;

                case 2:
                    Instantiate(GroundTypeTwo, new Vector2(transform.position.x, randomHeight), Quaternion.identity);
                    break;

                case 3:
                    Instantiate(GroundTypeThree, new Vector2(transform.position.x, randomHeight), Quaternion.identity);
                    break;
            }

            if(randomCoin == 5)
            {
                // The coin sits 1.2 units above the platform's y.
                Instantiate(Coin, new Vector2(transform.position.x, randomHeight + 1.2f), Quaternion.identity);
            }
        }
    }
}
