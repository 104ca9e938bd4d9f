/*
 * Keeps one persistent game manager across scene loads that owns the screen fade, scene sounds,
 * the per-level collectible count and level restarts. Each scene load runs OnSceneLoaded, which
 * clears the restart guard, shows or hides the HUD, zeroes the count outside MainMenu, fades in
 * from black and plays that scene's sound. Restarts either reload the active scene at once or fade
 * to black first, with isRestarting blocking repeat fade restarts until the reload completes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class GameManager : MonoBehaviour
{
    [Header("Fade Settings")]
    public Image fadeImage;
    public float fadeDuration = 2f;

    [Header("Audio Settings")]
    public AudioSource audioSource;
    public AudioClip mainMenuSFX;
    public AudioClip levelStartSFX;
    public AudioClip deathSFX;   // plays when dying

    private bool isRestarting = false;

    [Header("Collectibles")]
    public int requiredCollectibles = 3;
    [Header("Collectibles HUD")]
    public GameObject collectiblesHUD; // drag your Image UI GameObject here
    public TMP_Text collectiblesText;
    public int CollectedThisLevel { get; private set; }

    void Awake()
    {
        // Ensure a single GameManager in the entire project
        if (FindObjectsByType<GameManager>(FindObjectsSortMode.None).Length > 1)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        // Removing before adding keeps the handler from being registered twice.
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

	public void ResetCollectibles()
	{
		CollectedThisLevel = 0;
		UpdateCollectiblesUI();
	}

	public void AddCollectible(int amount = 1)
	{
		CollectedThisLevel += amount;
		UpdateCollectiblesUI();
	}

	private void UpdateCollectiblesUI()
	{
		if (collectiblesText)
			collectiblesText.text = $"{CollectedThisLevel}/{requiredCollectibles}";
	}


    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
		isRestarting = false;
		if (scene.name == "MainMenu")
		{
			if (collectiblesHUD) collectiblesHUD.SetActive(false);
		}
		else
		{
			if (collectiblesHUD) collectiblesHUD.SetActive(true);
			ResetCollectibles();
		}

        // Fade In each time a scene loads
        if (fadeImage != null)
        {
            StartCoroutine(FadeIn());
        }


        // Play scene-specific SFX
        if (audioSource != null)
        {
            switch (scene.name)
            {
                case "MainMenu":
                    if (mainMenuSFX != null)
                        audioSource.PlayOneShot(mainMenuSFX);
                    break;
                case "Level_1":
                    if (levelStartSFX != null)
                        audioSource.PlayOneShot(levelStartSFX);
                    break;
            }
        }
    }

    void Update()
    {
        // Manual instant restart
        if (Input.GetKeyDown(KeyCode.R))
        {
            RestartLevelInstant();
        }
    }

    public void RestartLevelInstant()
    {
        // Reloads immediately without a fade and without checking isRestarting.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void RestartLevelFade()
    {
        // Only the first call starts a fade; later calls are ignored until OnSceneLoaded clears
        // isRestarting.
        if (!isRestarting)
        {
            StartCoroutine(FadeOutAndReload());
        }
    }

    public void FadeOutToBlack()
    {
        StartCoroutine(FadeOut());
    }


    private IEnumerator FadeIn()
    {
        float elapsed = 0f;
        Color color = fadeImage.color;
        // Forces full black first so every fade in starts from opaque; with fadeDuration 2, alpha
        // is 0.5 one second in.
        color.a = 1f;
        fadeImage.color = color;

        while (elapsed < fadeDuration)
        {
            elapsed += Time.deltaTime;
            color.a = Mathf.Lerp(1f, 0f, elapsed / fadeDuration);
            fadeImage.color = color;
            yield return null;
        }

        color.a = 0f;
        fadeImage.color = color;
    }

    private IEnumerator FadeOut()
    {
        float elapsed = 0f;
        Color color = fadeImage.color;

        while (elapsed < fadeDuration)
        {
            elapsed += Time.deltaTime;
            color.a = Mathf.Lerp(0f, 1f, elapsed / fadeDuration);
            fadeImage.color = color;
            yield return null;
        }

        color.a = 1f;
        fadeImage.color = color;
    }

    private IEnumerator FadeOutAndReload()
    {
        isRestarting = true;

        // Waits for the full fade to black before reloading the active scene.
        yield return StartCoroutine(FadeOut());

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
