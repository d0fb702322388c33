/*
 * Plays the assigned background clip on the given audio source at 0.3 volume and sets it to loop.
 */
using UnityEngine;

public class SoundEffects : MonoBehaviour {


    public AudioSource source;
    public AudioClip background;

	// Use this for initialization
	void Start () {
        source.clip = background;
        source.volume = 0.3f;
        source.Play();
        source.loop = true;
	}
}
