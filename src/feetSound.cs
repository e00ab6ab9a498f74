/*
 * Plays a randomly chosen clip from clips on this object's AudioSource each time sounder is
 * called.
 */
using UnityEngine;

public class feetSound : MonoBehaviour {
    public AudioClip[] clips;
    private AudioSource sourcer;
    // Use this for initialization
    void Start ()
    {
        sourcer = GetComponent<AudioSource>();
	}
	
    public void sounder()
    {
        // The integer Range excludes its maximum, so with four clips the index is 0 to 3.
        int ranger = Random.Range(0, clips.Length);
        sourcer.clip = clips[ranger];
        sourcer.Play();
    }
}
