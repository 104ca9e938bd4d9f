/*
 * Each frame, orbits this object around the pivot's position about a fixed axis at a constant
 * angular speed.
 */
using UnityEngine;

public class OrbitAroundPivot : MonoBehaviour
{
	public Transform pivot;          // screenRenderTexturePivot
	[Header("Orbit")]
	public Vector3 orbitAxis = Vector3.forward;
	public float angularSpeedDeg = 40f; // degrees per second

	void Update()
	{
		if (!pivot) return;

		// Scaling by frame time keeps speed steady: at 40 degrees per second and 60 fps, each
		// frame turns about 0.67 degrees.
		transform.RotateAround(
			pivot.position,
			orbitAxis.normalized,
			angularSpeedDeg * Time.deltaTime
		);
	}
}
