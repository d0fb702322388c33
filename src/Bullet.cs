using UnityEngine;

/// <summary>
/// What a bullet that strikes a zombie's body hands to ZombieLean.BodyHit.
/// </summary>
public class Bullet {

    public float bulletStrength; // the health that one body hit takes
    public Vector3 hitPoint; // where it struck
}
