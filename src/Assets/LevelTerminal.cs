/*
 * Represents a selectable level screen that swaps to a hover material and plays a hover sound when
 * hovered, and on Select plays a sound and loads levelSceneName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelTerminal : MonoBehaviour
{
	[Header("Optional visuals")]
	public Renderer screenRenderer;
	public Material normalMat;
	public Material hoverMat;

	[Header("Optional audio")]
	public AudioSource audioSource;
	public AudioClip hoverSfx;
	public AudioClip selectSfx;
	
	public string levelSceneName = "Level_1";
	
	bool isHovered;

	public void SetHover(bool on)
	{
		// Repeated calls with the same state return early, so the hover sound plays once per hover
		// rather than every frame.
		if (isHovered == on) return;
		isHovered = on;

		if (screenRenderer && normalMat && hoverMat)
			screenRenderer.material = on ? hoverMat : normalMat;

		if (on && audioSource && hoverSfx)
			audioSource.PlayOneShot(hoverSfx);
	}

	public void Select()
	{
		if (audioSource && selectSfx)
			audioSource.PlayOneShot(selectSfx);

		SceneManager.LoadScene(levelSceneName);
	}
}
