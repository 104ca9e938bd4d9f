/*
 * Fades the tip text in when an object tagged Player enters this trigger and out when it leaves,
 * starting fully transparent. Each new fade stops the running one and starts from the text's
 * current alpha, so leaving mid-fade reverses smoothly.
 */
using UnityEngine;
using TMPro;

public class WorldTipTrigger : MonoBehaviour
{
    [Header("World Tip Text")]
    public TMP_Text tipText;      // The 3D text above the ramp
    public float fadeDuration = 0.5f; // Fade in and out speed

    private Coroutine fadeRoutine;

    void Start()
    {
        if (tipText)
        {
            Color c = tipText.color;
            c.a = 0f;
            tipText.color = c; // start invisible
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            StartFade(1f);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            StartFade(0f);
        }
    }

    void StartFade(float targetAlpha)
    {
        if (fadeRoutine != null)
            StopCoroutine(fadeRoutine);

        fadeRoutine = StartCoroutine(FadeText(targetAlpha));
    }

    System.Collections.IEnumerator FadeText(float targetAlpha)
    {
        float elapsed = 0f;
        Color c = tipText.color;
        float startAlpha = c.a;

        while (elapsed < fadeDuration)
        {
            elapsed += Time.deltaTime;
            // With fadeDuration 0.5 going from alpha 0.4 to 1, after 0.25 s alpha is 0.7; Lerp
            // clamps the fraction once it passes 1.
            c.a = Mathf.Lerp(startAlpha, targetAlpha, elapsed / fadeDuration);
            tipText.color = c;
            yield return null;
        }

        c.a = targetAlpha;
        tipText.color = c;
    }
}
