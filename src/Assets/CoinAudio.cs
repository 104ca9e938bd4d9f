using UnityEngine;

public class CoinAudio : MonoBehaviour
{
    [Header("Refs")]
    public Rigidbody rb;
    public CoinControllerX controller;

    [Header("Audio Sources")]
    public AudioSource rollSource;
    public AudioSource impactSource;
    public AudioSource swooshSource;

    [Header("Clips")]
    public AudioClip rollLoop;
    public AudioClip[] impacts;
    public AudioClip swoosh;

    [Header("Rolling Tuning")]
    public float rollStartSpeed = 0.2f;     // speed below this = no rolling sound
    public float rollMaxSpeed = 10f;        // where pitch/volume stop increasing
    public float rollMaxVolume = 0.65f;
    public float rollMinVolume = 0.0f;
    public float rollMinPitch = 0.85f;
    public float rollMaxPitch = 1.20f;

    [Header("Impact Tuning (Impulse)")]
    public float impactMinImpulse = 0.8f;   // ignore tiny bumps
    public float impactMaxImpulse = 8f;     // where volume stops increasing
    public float impactCooldown = 0.12f;    // prevents stutter spam
    public float impactMinVolume = 0.12f;
    public float impactMaxVolume = 0.9f;

    float lastImpactTime = -999f;

    void Start()
    {
        // Rolling source setup
        rollSource.clip = rollLoop;
        rollSource.loop = true;
        rollSource.playOnAwake = false;
    }

    void Update()
    {
        bool grounded = controller.IsGroundedPublic();
        float speed = rb.linearVelocity.magnitude;

        // ---- Rolling loop (louder + pitch shifting) ----
        if (grounded && speed > rollStartSpeed)
        {
            if (!rollSource.isPlaying) rollSource.Play();

            float t = Mathf.InverseLerp(rollStartSpeed, rollMaxSpeed, speed);
            rollSource.volume = Mathf.Lerp(rollMinVolume, rollMaxVolume, t);
            rollSource.pitch  = Mathf.Lerp(rollMinPitch,  rollMaxPitch,  t);
        }
        else
        {
            // fade out instead of hard stop (feels smoother)
            rollSource.volume = Mathf.MoveTowards(rollSource.volume, 0f, Time.deltaTime * 3f);
            if (rollSource.isPlaying && rollSource.volume <= 0.001f)
                rollSource.Stop();
        }
    }

    // ---- Impact one-shots based on collision impulse (hit-force) ----
    void OnCollisionEnter(Collision c)
    {
        TryImpact(c);
    }

    void OnCollisionStay(Collision c)
    {
        // Some contacts first show in Stay; this catches hits while rolling smoothly
        TryImpact(c);
    }

    void TryImpact(Collision c)
    {
        if (Time.time - lastImpactTime < impactCooldown) return;

        // impulse magnitude ~ how hard it hit, scaled by rigidbody mass
        float impulse = c.impulse.magnitude / rb.mass;

        if (impulse < impactMinImpulse) return;

        lastImpactTime = Time.time;

        float t = Mathf.InverseLerp(impactMinImpulse, impactMaxImpulse, impulse);
        float vol = Mathf.Lerp(impactMinVolume, impactMaxVolume, t);

        // Pick random impact clip
        int i = Random.Range(0, impacts.Length);

        // One-shot through separate source (won't cut off rolling)
        impactSource.PlayOneShot(impacts[i], vol);
    }

    // Call this from the flip function
    public void PlaySwoosh()
    {
        swooshSource.PlayOneShot(swoosh, 1f);
    }
}
