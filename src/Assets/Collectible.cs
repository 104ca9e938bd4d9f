/*
 * Spins and bobs a pickup around its starting position and, when the player touches it, counts it
 * once with the GameManager, spawns its effect and sound, and removes it.
 */
using UnityEngine;

public class Collectible : MonoBehaviour
{
    [Header("Motion")]
    public float spinSpeed = 90f;
    public float floatAmplitude = 0.15f;
    public float floatSpeed = 2f;

    [Header("Pickup FX")]
    public AudioClip pickupSfx;
    public float pickupVolume = 1f;
    public GameObject pickupVfxPrefab;

    private Vector3 startPos;
    private GameManager gm;
    private bool collected;

    private void Start()
    {
        startPos = transform.position;
        gm = FindFirstObjectByType<GameManager>();
    }

    private void Update()
    {
        // spin around itself
        transform.Rotate(Vector3.up, spinSpeed * Time.deltaTime, Space.Self);

        // gentle sine bob
        float y = Mathf.Sin(Time.time * floatSpeed) * floatAmplitude;
        transform.position = startPos + new Vector3(0f, y, 0f);
    }

    private void OnTriggerEnter(Collider other)
	{
		// The collected flag stops a second trigger from counting again before Destroy removes the
		// object at the end of the frame.
		if (collected) return;
		// Checks the root's tag so a child collider of the player also counts.
		if (!other.transform.root.CompareTag("Player")) return;

		collected = true;

		gm.AddCollectible(1);
		
		Instantiate(pickupVfxPrefab, transform.position, Quaternion.identity);
		AudioSource.PlayClipAtPoint(pickupSfx, Camera.main.transform.position, pickupVolume);

		Destroy(gameObject);
	}
}
