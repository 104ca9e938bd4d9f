/*
 * Fires an animator trigger and launches anything tagged Player straight up with an impulse when
 * it collides.
 */
using UnityEngine;

public class Launcher : MonoBehaviour
{
	public float launchForce = 15f;
	public Animator launcherAnimator;
	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.CompareTag("Player"))
		{
			launcherAnimator.SetTrigger("Launch");

			Rigidbody rb = collision.gameObject.GetComponent<Rigidbody>();
			// zero the coin’s vertical velocity *before* applying the new impulse
			rb.linearVelocity = new Vector3(rb.linearVelocity.x, 0f, rb.linearVelocity.z);
			// An impulse of 15 on a mass-1 body gives a Y speed of 15.
			rb.AddForce(Vector3.up * launchForce, ForceMode.Impulse);

		}
	}
}
