// Assets/Scripts/TVFlicker.cs
using UnityEngine;

[DisallowMultipleComponent]
public class TVFlicker : MonoBehaviour
{
    [Header("Target")]
    public Renderer screenRenderer;    // Mesh with the emissive material
    public int materialIndex = 0;      // Usually 0
    public Light glowLight;            // Optional point light

    [Header("Emission")]
    public Color emissionColor = Color.white; // Base color (scaled by intensity)
    public float minIntensity = 0.6f;
    public float maxIntensity = 2.2f;

    [Header("Flicker Timing")]
    public float minStepTime = 0.03f;  // Each random target holds for this long (min)
    public float maxStepTime = 0.12f;  // (max)
    public float smoothSpeed = 12f;    // How fast we move toward the target (higher = snappier)

    [Header("Light Settings (optional)")]
    public float lightMin = 0f;
    public float lightMax = 2.5f;

    private Material _mat;
    private float _target;
    private float _current;
    private float _timer;

    static readonly int EmissionColorID = Shader.PropertyToID("_EmissionColor");

    void Awake()
    {
        if (!screenRenderer)
        {
            Debug.LogWarning(name + ": TVFlicker missing screenRenderer.");
            enabled = false; return;
        }

        // Create an instance so the flicker is per-object (doesn’t affect other screens)
        _mat = screenRenderer.materials[materialIndex];
        _current = Random.Range(minIntensity, maxIntensity);
        _target = _current;
        _timer = Random.Range(minStepTime, maxStepTime);
    }

    void Update()
    {
        _timer -= Time.deltaTime;
        if (_timer <= 0f)
        {
            _timer = Random.Range(minStepTime, maxStepTime);
            _target = Random.Range(minIntensity, maxIntensity);
        }

        // Smoothly approach the target intensity
        _current = Mathf.Lerp(_current, _target, 1f - Mathf.Exp(-smoothSpeed * Time.deltaTime));

        // Update HDR emission
        _mat.SetColor(EmissionColorID, emissionColor * _current);

        // Optional: flicker the scene light subtly with the same factor
        if (glowLight)
        {
            float t = Mathf.InverseLerp(minIntensity, maxIntensity, _current);
            glowLight.intensity = Mathf.Lerp(lightMin, lightMax, t);
        }
    }
}
