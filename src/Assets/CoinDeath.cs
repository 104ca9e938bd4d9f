/*
 * Restarts the level with a fade when the object enters a trigger tagged DeathZone, first playing
 * the GameManager's death sound if both its source and clip are set.
 */
using UnityEngine;

public class CoinDeath : MonoBehaviour
{
    private GameManager gameManager;

    void Start()
    {
        gameManager = FindFirstObjectByType<GameManager>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("DeathZone"))
        {
            // Play death SFX if assigned
            if (gameManager.audioSource && gameManager.deathSFX)
            {
                gameManager.audioSource.PlayOneShot(gameManager.deathSFX);
            }

            gameManager.RestartLevelFade();
        }
    }
}
