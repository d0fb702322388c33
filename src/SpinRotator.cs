using System;
using UnityEngine;

// This component will rotate a target object around an axis.

[Serializable]
public class SpinRotator : MonoBehaviour {
    
    // Rotation in degrees applied every frame - this can be set from the inspector
    public Vector3 mySpeed;

    public SpinRotator() {
        mySpeed = Vector3.zero;
    }

    public virtual void Update() {
        // Degrees per frame, not scaled by Time.deltaTime, so turning speed follows frame rate.
        transform.Rotate(mySpeed);
    }
}
