/*
 * Raises an object straight up by raiseDistance over raiseDuration the first time OpenOnce is
 * called, playing its AudioSource if present; later calls do nothing.
 */
using UnityEngine;

public class GateMover : MonoBehaviour
{
	public float raiseDistance = 3.0f;   // how far the gate goes up
	public float raiseDuration = 1.0f;   // seconds
	private bool opened;
	private Vector3 closedPos;
	private AudioSource audioSource;

	void Start()
	{
		closedPos = transform.position;
		audioSource = GetComponent<AudioSource>();
	}

	public void OpenOnce()
	{
		if (opened) return;
		opened = true;
		if (audioSource != null)
			audioSource.Play();
		StartCoroutine(Raise());
	}

	System.Collections.IEnumerator Raise()
	{
		Vector3 openPos = closedPos + Vector3.up * raiseDistance;
		float t = 0f;

		while (t < raiseDuration)
		{
			t += Time.deltaTime;
			// Clamping keeps the last frame from overshooting; with 3 units over 1 second, half a
			// second in the gate is 1.5 up.
			float k = Mathf.Clamp01(t / raiseDuration);
			transform.position = Vector3.Lerp(closedPos, openPos, k);
			yield return null;
		}

		transform.position = openPos;
	}
}
