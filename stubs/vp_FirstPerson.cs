// Stand-in for the first-person controller package that the game uses, not the package: the player's
// damage handler and the weapon handler's firing flag, with only the members that the project calls.
using UnityEngine;

public class vp_FPPlayerDamageHandler : MonoBehaviour
{
    public float CurrentHealth = 1.0f;

    public void Damage(float damage)
    {
        CurrentHealth -= damage;
    }
}

public class vp_FPWeaponHandler : MonoBehaviour
{
    // Raised when the player's weapon fires (the host raises it to fire a shot).
    public static bool isFiring;
}
