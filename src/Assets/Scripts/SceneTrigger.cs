/*
 * Works as a level-exit trigger. When a Player-tagged collider enters, it fades the GameManager's
 * fade image to opaque over fadeDuration, then compares the collectibles gathered with the number
 * required. On success it shows the completion text and a button that loads the main menu scene.
 * Otherwise it clears the fade and shows the "not enough" text. Start must run first to find the
 * GameManager and hide the UI.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class SceneTrigger : MonoBehaviour
{
    [Header("UI Elements")]
    public TMP_Text levelCompleteText;   // "Level Complete"
    public Button mainMenuButton;        // Button for returning to Main Menu
    [Header("Scene Settings")]
    public string mainMenuSceneName = "MainMenu"; // The scene to load when clicked
    [Header("Fail UI")]
    public TMP_Text notEnoughText; // “Not Enough”
    private GameManager gameManager;
    void Start()
    {
        // The fade image, fade duration and collectible counts are all read from this GameManager
        // later; if none is found, FadeAndShowUI logs an error and stops.
        gameManager = Object.FindFirstObjectByType<GameManager>();
        // Debug to confirm references in Console
        Debug.Log($"Start -> text: {levelCompleteText}, button: {mainMenuButton}");

        // Hide UI at start
        levelCompleteText.gameObject.SetActive(false);
        mainMenuButton.gameObject.SetActive(false);
        if (notEnoughText) notEnoughText.gameObject.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log($"Trigger hit by {other.name}");   // <-- always prints when anything enters the trigger
        Debug.Log($"Tag hit: {other.tag}, name: {other.name}");
        Debug.Log($"UI refs -> text: {(levelCompleteText ? "OK" : "NULL")}, button: {(mainMenuButton ? "OK" : "NULL")}");
        // Each entry by a Player-tagged collider starts its own fade coroutine.
        if (other.CompareTag("Player"))
        {
            StartCoroutine(FadeAndShowUI());
        }
    }
    IEnumerator FadeAndShowUI()
    {
        if (!gameManager || !gameManager.fadeImage)
        {
            Debug.LogError("SceneTrigger: Missing GameManager or fade image.");
            yield break;
        }

        Image fadeImage = gameManager.fadeImage;
        float fadeDuration = gameManager.fadeDuration;
        Color c = fadeImage.color;
        float elapsed = 0f;

        // With fadeDuration 1 and 0.25s frames, alpha goes 0.25, 0.5, 0.75, 1 over four frames; a
        // zero duration skips the loop and leaves alpha unchanged.
        while (elapsed < fadeDuration)
        {
            elapsed += Time.deltaTime;
            c.a = Mathf.Lerp(0f, 1f, elapsed / fadeDuration);
            fadeImage.color = c;
            yield return null;
        }

        if (gameManager.CollectedThisLevel >= gameManager.requiredCollectibles)
        {

            // Show UI on fade complete
            if (levelCompleteText) levelCompleteText.gameObject.SetActive(true);
            if (mainMenuButton) mainMenuButton.gameObject.SetActive(true);
            if (notEnoughText) notEnoughText.gameObject.SetActive(false);
            // Clearing listeners first stops repeated successes from stacking duplicate scene-load
            // callbacks.
            if (mainMenuButton) mainMenuButton.onClick.RemoveAllListeners();
            if (mainMenuButton) mainMenuButton.onClick.AddListener(() => SceneManager.LoadScene(mainMenuSceneName));
        }
        else
        {
            // Resetting alpha to zero uncovers the scene so play can continue.
            c.a = 0f;
            fadeImage.color = c;
            if (notEnoughText) notEnoughText.gameObject.SetActive(true);
            if (mainMenuButton) mainMenuButton.gameObject.SetActive(false);
            if (levelCompleteText) levelCompleteText.gameObject.SetActive(false);
        }
    }


}
