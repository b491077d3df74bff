/*
 * Handles collisions of the object that also carries Motion. A Finish contact plays the success
 * sound and particles, disables Motion, and half a second later loads the next scene by build
 * index, wrapping after levelCount. Any other tag except Friendly plays the fail sound and
 * particles, disables Motion, and reloads the current scene. Pressing C toggles isTransitioning,
 * which lets contacts with those other tags pass without effect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Obstacle : MonoBehaviour
{
    [SerializeField] AudioClip success;
    [SerializeField] AudioClip fail;
    [SerializeField] ParticleSystem successParticle;
    [SerializeField] ParticleSystem failParticle;
    
    AudioSource audioSource;

    /// <summary>
    /// While true, only Finish contacts are acted on; it is set by the C key and again just before
    /// a scene load.
    /// </summary>
    bool isTransitioning;
    void Update()
    {
        audioSource = GetComponent<AudioSource>();
        if (Input.GetKeyDown(KeyCode.C))
        {
            isTransitioning = !isTransitioning;
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        // Finish contacts are handled even while isTransitioning is true; every other tag is
        // handled only when it is false. None is handled once a contact has stopped Motion.
        if (GetComponent<Motion>().enabled && (!isTransitioning || other.gameObject.tag == "Finish"))
        {
            switch (other.gameObject.tag)
            {
                case "Friendly":
                    break;
                case "Finish":
                    PlayMusic(success);
                    PlayParticles(successParticle);
                    StopMovement();
                    // The delay lets the sound and particles start before the scene changes.
                    Invoke("FinishLevel", 0.5f);
                    break;
                default:
                    PlayMusic(fail);
                    PlayParticles(failParticle);
                    StopMovement();
                    Invoke("ReloadLevel", 0.5f);
                    break;
            }
        }
    }

    private void PlayParticles(ParticleSystem particle)
    {
        particle.Play();
    }

    private void StopMovement()
    {
        GetComponent<Motion>().enabled = false;
    }

    private void PlayMusic(AudioClip clip)
    {
        // Stopping first cuts off a boost clip that is still playing on this AudioSource, so only
        // the result clip is heard.
        audioSource.Stop();
        audioSource.PlayOneShot(clip);
    }

    private void ReloadLevel()
    {
        isTransitioning = true;
        int currentLevel = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
        LoadLevel(currentLevel);
    }

    private void FinishLevel()
    {
        isTransitioning = true;
        int currentLevel = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
        // From build index 6 with levelCount 7, this loads scene 0.
        LoadLevel((currentLevel + 1) % levelCount);
    }

    private void LoadLevel(int level)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(level);
    }

    int levelCount = 7;
}
