using System;
using UnityEngine;

// This component sets the playback speed of a plant's idle animation.

[Serializable]
public class IdleAnimationPlayer : MonoBehaviour {
    
    public GameObject plant001;
    public float animation_speed;

    public IdleAnimationPlayer() {
        animation_speed = 1.01f;
    }

    public virtual void Start() {
        
        // Runs once; plant001 needs an Animation holding an "idle" clip, else this throws.
        plant001.GetComponent<Animation>()["idle"].speed = animation_speed;
    }
}
