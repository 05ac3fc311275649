/*
 * Loops a launch sound and an explosion sound with set pauses, until SetAudio(false) is called.
 */
using UnityEngine;
using System.Collections;

public class FireWorkSound : MonoBehaviour
{
    private bool canPlay = true;

    public float delay;
    public float upTime;
    public float interval;
    public AudioClip audioUp;
    public AudioClip audioExplore;

    void Start()
    {
        StartCoroutine(PlayParticleSound());
    }

    IEnumerator PlayParticleSound()
    {
        yield return new WaitForSeconds(delay);
        SoundManager.Instance.PlaySound(audioUp, false);
        yield return new WaitForSeconds(upTime);
        SoundManager.Instance.PlaySound(audioExplore, false);
        yield return new WaitForSeconds(interval);
        // Only the first round waits for delay. canPlay is checked only after a full round, so
        // stopping lets the current round finish.
        delay = 0;
        if(canPlay) StartCoroutine(PlayParticleSound());
    }

    public void SetAudio(bool b)
    {
        this.canPlay = b;
    }
}
