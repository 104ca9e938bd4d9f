using UnityEngine;

public class Trampoline : MonoBehaviour
{
    [Header("References")]
    public Transform pillow;    // The top part that pushes downward
    public Transform spring;    // The squishable spring transform
    public Rigidbody coin;      // The coin to launch

    [Header("Spring Settings")]
    public float compressDistance = 0.3f;   // How far the pillow moves down
    public float compressSpeed = 3f;        // Downward speed
    public float launchForce = 10f;         // Upward force applied to coin
    public float releaseSpeed = 6f;         // How fast the pillow rises back up
    public float holdTime = 0.1f;           // Delay before launch

    private bool isCompressing = false;
    private Vector3 startPos;
    private Vector3 springStartScale;

    void Start()
    {
        startPos = pillow.position;
        springStartScale = spring.localScale;
    }

    //triggers only when the coin hits the trampoline
    private void OnCollisionEnter(Collision collision)
    {
        Debug.Log("Collision with " + collision.collider.name);
        if (collision.collider.transform.root.CompareTag("Player") && !isCompressing)
        {

            StartCoroutine(CompressAndLaunch());
        }
    }

    System.Collections.IEnumerator CompressAndLaunch()
    {
        isCompressing = true;

        Vector3 startPos = pillow.position;
        Vector3 targetPos = startPos - pillow.forward * compressDistance;

        // Move pillow down while scaling the spring
        while (Vector3.Distance(pillow.position, targetPos) > 0.01f)
        {
            pillow.position = Vector3.MoveTowards(pillow.position, targetPos, compressSpeed * Time.deltaTime);
            float t = Vector3.Distance(pillow.position, startPos) / compressDistance;
            spring.localScale = new Vector3(

                Mathf.Lerp(springStartScale.x, springStartScale.x * 0.5f, t),
                springStartScale.y,
                springStartScale.z
            );

            yield return null;
        }

        yield return new WaitForSeconds(holdTime);

        // Launch the coin upward
        if (coin != null)
        {
            coin.AddForce(Vector3.up * launchForce, ForceMode.Impulse);
        }

        // Return pillow and spring to their original positions
        while (Vector3.Distance(pillow.position, startPos) > 0.01f)
        {
            pillow.position = Vector3.MoveTowards(pillow.position, startPos, releaseSpeed * Time.deltaTime);
            float t = Vector3.Distance(pillow.position, targetPos) / compressDistance;
            spring.localScale = new Vector3(
                Mathf.Lerp(springStartScale.x * 0.5f, springStartScale.x, t),
                springStartScale.y,
                springStartScale.z
            );

            yield return null;
        }

        spring.localScale = springStartScale;
        isCompressing = false;
    }

}
