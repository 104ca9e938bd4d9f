/*
 * Registers this plate with the player's PlayerInputRouter while the player's root is inside its
 * trigger. TryActivate with a coin runs, at most once, a sequence that locks coin input, spins
 * coin and plate one turn together, restores both rotations, opens the gate, then unlocks input.
 */
using System.Collections;
using UnityEngine;

public class PressurePlateGate : MonoBehaviour
{
    [Header("Assign in Inspector")]
    public Transform plateToSpin;  
    public GateMover gate; 
    [Header("Timing")]
    public float spinDuration = 1.5f;

    private bool used = false;

    public bool TryActivate(CoinControllerX coin)
    {
        // Once used, every later call returns false without starting anything.
        if (used) return false;
        StartCoroutine(ActivateSequence(coin));
        used = true;
        return true;
    }

    IEnumerator ActivateSequence(CoinControllerX coin)
    {
        coin.SetInputLocked(true);
        Quaternion coinStart = coin.transform.rotation;
        Quaternion plateStart = plateToSpin.rotation;
        float t = 0f;
        while (t < spinDuration)
        {
            t += Time.deltaTime;
            // p runs from 0 to 1; with spinDuration 1.5, t = 0.75 gives yaw 180, and the clamp
            // stops the last frame passing 360.
            float p = Mathf.Clamp01(t / spinDuration);
            float yaw = 360f * p;
            coin.transform.rotation = Quaternion.AngleAxis(yaw, Vector3.up) * coinStart;
            plateToSpin.rotation = Quaternion.AngleAxis(yaw, Vector3.up) * plateStart;

            yield return null;
        }
        coin.transform.rotation = coinStart;
        plateToSpin.rotation = plateStart;
        gate.OpenOnce();
        coin.SetInputLocked(false);
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.root.CompareTag("Player"))
            other.transform.root.GetComponent<PlayerInputRouter>().currentPlate = this;
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.transform.root.CompareTag("Player"))
            other.transform.root.GetComponent<PlayerInputRouter>().currentPlate = null;
    }
}
