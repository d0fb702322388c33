using UnityEngine;

public class WeaponSelectionController : MonoBehaviour {

    // PlayerPrefs key of the player's saved cash
    public static string PLAYER_CASH = "cash";
}
