/*
 * Lets the mouse pick LevelTerminal objects in a 3D scene shown through a RawImage, by mapping the
 * cursor on that image to the camera's viewport and raycasting from there. It tracks one hovered
 * terminal, switching hover off and on as it changes, and selects it on a left click.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectRaycaster : MonoBehaviour
{
	public Camera cam;
	public LayerMask terminalMask = ~0;
	public float maxDistance = 100f;

	[Header("RenderTexture Display")]
	public RawImage display;

	LevelTerminal hovered;

	void Update()
	{
		if (!cam || !display) return;

		// Convert mouse position to the RawImage’s local coordinates
		RectTransform rt = display.rectTransform;
		Vector2 localPoint;
		bool inside = RectTransformUtility.ScreenPointToLocalPointInRectangle(
			rt, Input.mousePosition, null, out localPoint);

		if (!inside)
		{
			ClearHover();
			return;
		}

		// Convert local point to UV (0..1) using rect bounds
		Rect r = rt.rect;
		float u = Mathf.InverseLerp(r.xMin, r.xMax, localPoint.x);
		float v = Mathf.InverseLerp(r.yMin, r.yMax, localPoint.y);

		if (u < 0f || u > 1f || v < 0f || v > 1f)
		{
			ClearHover();
			return;
		}

		// For example, the cursor at the image's centre gives u and v of 0.5, a ray through the
		// middle of cam's view.
		Ray ray = cam.ViewportPointToRay(new Vector3(u, v, 0f));
		HandleRay(ray);
	}


	void HandleRay(Ray ray)
	{
		LevelTerminal newHovered = null;

		if (Physics.Raycast(ray, out var hit, maxDistance, terminalMask))
		{
			// Searching parents lets a hit on a child collider find its terminal.
			newHovered = hit.collider.GetComponentInParent<LevelTerminal>();
		}

		// hover change handling
		if (newHovered != hovered)
		{
			if (hovered) hovered.SetHover(false);
			hovered = newHovered;
			if (hovered) hovered.SetHover(true);
		}

		// click detection: only on the frame of left-mouse down
		if (hovered && Input.GetMouseButtonDown(0))
		{
			hovered.Select();
		}
	}

	void ClearHover()
	{
		if (hovered) hovered.SetHover(false);
		hovered = null;
	}
}
