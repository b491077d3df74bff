/*
 * Flies a rigidbody from held keys each frame. Space pushes it along its own up axis, and A or D
 * turns it about the z axis. Each action starts a particle effect and a boost sound. Only one key
 * is acted on per frame, with Space checked first, and holding none stops the sound and all three
 * effects.
 */
using UnityEngine;

public class Motion : MonoBehaviour
{
    [SerializeField] float motionThrust = 1000f;
    [SerializeField] float rotateThrust = 100f;

    [SerializeField] ParticleSystem left;
    [SerializeField] ParticleSystem right;
    [SerializeField] ParticleSystem center;
    [SerializeField] AudioClip boost;

    Rigidbody rb;
    AudioSource audioSource;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.Space))
        {
            ProcessThrust();
            PlayParticle(center);
            PlaySound(boost);
        }
        else if (Input.GetKey(KeyCode.A))
        {
            ProcessRotation(rotateThrust);
            // Turning with A fires the right emitter, and turning with D fires the left.
            PlayParticle(right);
            PlaySound(boost);
        }
        else if (Input.GetKey(KeyCode.D))
        {
            ProcessRotation(-rotateThrust);
            PlayParticle(left);
            PlaySound(boost);
        }
        else
        {
            audioSource.Stop();
            right.Stop();
            left.Stop();
            center.Stop();
        }

        
    }

    private void PlayParticle(ParticleSystem particle)
    {
        particle.Play();
    }

    private void PlaySound(AudioClip boost)
    {
        // The clip starts only when nothing is playing, so a held key does not restart it every
        // frame.
        if(!audioSource.isPlaying)
        {
            audioSource.PlayOneShot(boost);
        }
    }

    private void ProcessRotation(float rotateThrust)
    {
        // Scaling by Time.deltaTime makes the rate per second: with rotateThrust 100 and a 0.02 s
        // frame, the object turns 2 degrees that frame.
        transform.Rotate(Vector3.forward * Time.deltaTime * rotateThrust);
    }

    private void ProcessThrust()
    {
        // The force is applied along the object's own up axis and scaled by frame time.
        rb.AddRelativeForce(Vector3.up * Time.deltaTime * motionThrust);
    }
}
