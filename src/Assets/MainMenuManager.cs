/*
 * Reveals the menu's logo and play button after a fade in, using the GameManager's fade image and
 * duration. Both are hidden at Start with their inspector scales saved, then the coroutine fades
 * the image to clear, pops the logo, waits 0.3 seconds, pops the button and only then wires its
 * click to load levelSceneName. If the GameManager or its fade image is missing, the sequence
 * stops and the UI stays hidden.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour
{
	[Header("UI References")]
	public Image logoImage;
	public Button playButton;
	public string levelSceneName = "Level_1";

	private GameManager gameManager;
	private Vector3 defaultButtonScale;
	private Vector3 defaultLogoScale;


	void Start()
	{
		gameManager = FindFirstObjectByType<GameManager>();

		// Make sure UI is hidden at start
		if (logoImage) logoImage.gameObject.SetActive(false);
		if (playButton) playButton.gameObject.SetActive(false);

		// Capture intended sizes from inspector
		if (logoImage) defaultLogoScale = logoImage.transform.localScale;
		if (playButton) defaultButtonScale = playButton.transform.localScale;

		StartCoroutine(FadeInThenShowUI());
	}

	private IEnumerator FadeInThenShowUI()
	{
		if (!gameManager || !gameManager.fadeImage)
		{
			Debug.LogWarning("MainMenuManager: Missing GameManager or fadeImage. Skipping fade.");
			yield break;
		}

		// Get and fade in
		Image fadeImage = gameManager.fadeImage;
		float fadeDuration = gameManager.fadeDuration;
		Color c = fadeImage.color;
		float elapsed = 0f;

		while (elapsed < fadeDuration)
		{
			elapsed += Time.deltaTime;
			c.a = Mathf.Lerp(1f, 0f, elapsed / fadeDuration);
			fadeImage.color = c;
			yield return null;
		}

		// Now pop logo
		if (logoImage)
		{
			logoImage.gameObject.SetActive(true);
			logoImage.transform.localScale = Vector3.zero;
			yield return StartCoroutine(PopIn(logoImage.transform, defaultLogoScale));
		}

		// Wait a bit
		yield return new WaitForSeconds(0.3f);

		// Pop button
		if (playButton)
		{
			playButton.gameObject.SetActive(true);
			playButton.transform.localScale = Vector3.zero;
			yield return StartCoroutine(PopIn(playButton.transform, defaultButtonScale));

			// Add listener
			playButton.onClick.RemoveAllListeners();
			playButton.onClick.AddListener(() =>
			{
				SceneManager.LoadScene(levelSceneName);
			});
		}
	}

	private IEnumerator PopIn(Transform target, Vector3 targetScale)
	{
		float duration = 0.4f;
		float elapsed = 0f;
		// PopIn spends the first 70% of its 0.4 seconds growing from zero to 1.2 times the target,
		// then settles back; at t 0.35 the scale is 0.6 times the target and at t 0.85 it is 1.1
		// times.
		Vector3 overshoot = targetScale * 1.2f;

		while (elapsed < duration)
		{
			elapsed += Time.deltaTime;
			float t = elapsed / duration;

			if (t < 0.7f)
			{
				target.localScale = Vector3.Lerp(Vector3.zero, overshoot, t / 0.7f);
			}
			else
			{
				target.localScale = Vector3.Lerp(overshoot, targetScale, (t - 0.7f) / 0.3f);
			}

			yield return null;
		}

		target.localScale = targetScale;
	}
}
