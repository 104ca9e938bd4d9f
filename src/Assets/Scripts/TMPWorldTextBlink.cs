/*
 * Toggles the TMP_Text on the same object on and off every interval seconds, starting visible each
 * time the component is enabled; without a TMP_Text it logs an error and disables itself.
 */
using TMPro;
using UnityEngine;

public class TMPWorldTextBlink : MonoBehaviour
{
    public float interval = 1f; // seconds
    private TMP_Text tmp;
    private bool visible = true;
    private float timer;

    void Awake()
    {
        tmp = GetComponent<TMP_Text>();
        if (!tmp)
        {
            Debug.LogError($"{name}: TMPWorldTextBlink needs a TMP_Text on the same object.");
            enabled = false;
        }
    }

    void OnEnable()
    {
        visible = true;
        timer = 0f;
        tmp.enabled = true;
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= interval)
        {
            // Resetting to zero drops that frame's overshoot.
            timer = 0f;
            visible = !visible;
            tmp.enabled = visible; // quick blink on/off
        }
    }
}
