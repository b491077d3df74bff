using UnityEngine;

public class Oscillate : MonoBehaviour
{
    Vector3 startPosition;
    [SerializeField] Vector3 endPosition;

    Vector3 lastPosition;
    float period = 2f;

    // Start is called before the first frame update
    void Start()
    {
        startPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        float cycle = Time.time / period;
        const float tau = 2 * Mathf.PI;
        float ratio = Mathf.Sin(tau * cycle);

        // The object swings between startPosition minus endPosition and plus endPosition. One full
        // cycle takes 2 seconds, and it is at the plus end at Time.time 0.5.
        transform.position = ratio*endPosition + startPosition;
    }
}
