/*
 * Drives a coin-shaped rigidbody that moves in two modes, rolling under added force or walking at
 * a set horizontal speed, and flips between them with a timed rotation. Update samples input and
 * queues jumps, FixedUpdate turns that into physics, and LateUpdate keeps the ground probe under
 * the coin so the next checks read the right spot. The flip coroutine owns isFlipping and
 * isWalking and swaps the rigidbody constraints only once the rotation has finished;
 * RequestFlipToggle is the only place that starts it.
 */
using UnityEngine;
using System.Collections;

public class CoinControllerX : MonoBehaviour
{
	[Header("Movement Values")]
	public float rollForce = 10f;
	public float walkSpeed = 4f;
	public float jumpForce = 7f;
	public float groundCheckRadius = 0.15f;
	public float groundCheckOffset = 0.05f;
	[Header("Ground Check")]
	public Transform groundCheck;
	public LayerMask groundLayerMask;
	public LayerMask slotLayerMask;

	[Header("Flip Settings")]
	public float flipDuration = 0.25f;
	public Vector3 rollingRotation = new Vector3(0, 90, 90);
	public Vector3 walkingRotation = new Vector3(0, 180, 90);
	public float coinHeight = 1f;

	private Rigidbody rb;
	private Collider col;

	private bool isWalking;
	private bool isFlipping;
	public bool IsWalking => isWalking;
	public bool InputLocked { get; private set; }
	public bool IsFlipping => isFlipping;

	private void Start()
	{
		rb = GetComponent<Rigidbody>();
		col = GetComponent<Collider>();

		// Starts in the rolling pose with the rolling constraints, matching isWalking's default of
		// false.
		transform.localRotation = Quaternion.Euler(rollingRotation);
		rb.constraints = RigidbodyConstraints.FreezePositionZ |
						 RigidbodyConstraints.FreezeRotationX |
						 RigidbodyConstraints.FreezeRotationZ;
	}

	private bool jumpRequested;
	private float moveInput;

	private void Update()
	{
		moveInput = Input.GetAxis("Horizontal");

		if (Input.GetButtonDown("Jump"))
		{
			// XOR: a jump is queued only when the probe touches ground or a slot but not both;
			// touching both, or neither, ignores the press.
			if (IsGrounded() ^ IsSlotted())
			{
				if (!isFlipping)
				{
					jumpRequested = true;
				}
			}
		}
	}
	private void FixedUpdate()
	{
		if (isFlipping)
		{
			// While flipping, horizontal motion is cancelled every physics step and movement and
			// jump are skipped, but gravity still acts on Y.
			rb.linearVelocity = new Vector3(0f, rb.linearVelocity.y, 0f);
			return;
		}

		if (!isWalking)
		{
			
			rb.AddForce(Vector3.right * moveInput * rollForce, ForceMode.Force);
		}
		else if (isWalking)
		{
				// snap walking velocity to remove forward drift
			Vector3 v = rb.linearVelocity;
			v.x = moveInput * walkSpeed;
			rb.linearVelocity = v;	
		}

		// The jump flag is set in Update and consumed here so the impulse lands in a physics step;
		// an impulse of 7 on a mass-1 body adds 7 to the Y velocity.
		if (jumpRequested)
		{
			rb.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
			jumpRequested = false;
		}

		if (InputLocked || isFlipping)
		{
			rb.linearVelocity = new Vector3(0f, rb.linearVelocity.y, 0f);
			return;
		}
	}

	private IEnumerator HandleFlip(bool toWalking)
	{
		isFlipping = true;
		GetComponent<CoinAudio>().PlaySwoosh();
		Quaternion startRot = transform.rotation;
		Quaternion targetRot = Quaternion.Euler(toWalking ? walkingRotation : rollingRotation);

		float elapsed = 0f;

		// The Slerp fraction runs from 0 toward 1; with flipDuration 0.25, a frame at elapsed
		// 0.125 shows the halfway rotation.
		while (elapsed < flipDuration)
		{
			transform.rotation = Quaternion.Slerp(startRot, targetRot, elapsed / flipDuration);
			elapsed += Time.deltaTime;
			yield return null;
		}

		transform.rotation = targetRot;
		isWalking = toWalking;

		if (isWalking)
		{
			// allow X movement, lock Z translation and all rotation
			rb.constraints = RigidbodyConstraints.FreezePositionZ |
							 RigidbodyConstraints.FreezeRotation;
		}
		else
		{
			// rolling: lock Z translation and X/Z rotation
			rb.constraints = RigidbodyConstraints.FreezePositionZ |
							 RigidbodyConstraints.FreezeRotationX |
							 RigidbodyConstraints.FreezeRotationZ;
		}

		isFlipping = false;
	}
	
	public void SetInputLocked(bool locked)
	{
		InputLocked = locked;
	}
	
	public void RequestFlipToggle()
	{
		// Only ignore if already mid-flip.
		if (isFlipping) return;

		StartCoroutine(HandleFlip(!isWalking));
	}

	
    private bool IsGrounded() 
	{
        return Physics.CheckSphere(groundCheck.position, groundCheckRadius, groundLayerMask);
    }
	
	private bool IsSlotted()
	{
		return Physics.CheckSphere(groundCheck.position, groundCheckRadius, slotLayerMask);
	}
	
	public bool IsGroundedPublic()
	{
		return IsGrounded();
	}

	private void LateUpdate()
	{
		// Keep groundCheck centered at the bottom of the coin even when sliding
		Vector3 pos = transform.position;
		// With coinHeight 1 and groundCheckOffset 0.05 the probe sits 0.55 below the coin's
		// centre.
		pos.y -= coinHeight / 2f + groundCheckOffset;

		groundCheck.position = pos;
		groundCheck.rotation = Quaternion.identity;
	}

	private void OnDrawGizmosSelected()
	{
		Gizmos.color = IsGrounded() ? Color.green : Color.red;
		Gizmos.DrawWireSphere(groundCheck.position, groundCheckRadius);
	}
}
