/*
 * Keeps the score, the kill count, a decaying kill streak that picks a score multiplier from 1 to
 * 4, and the cash picked up in the current stage. Start resets the static counters and reads the
 * saved cash total. Each frame, Update decays the streak, shows cashEarned, chooses the multiplier
 * and resizes the streak bar. addXP applies the multiplier and extends the streak, and pickup adds
 * cash and saves the running total. The static fields are shared, and ZombieLean reads
 * zombiesKilled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Based on number of enemies killed
/// </summary>

public class XP : MonoBehaviour {

    public GameObject xpTextGO;
    private Text xpText;

    public static int xp = 0;
    public static int zombiesKilled = 0;

    private Vector3 XPTextOriginalScale, XPTextScaled;
    private Vector3 ZombieTextOriginalScale, ZombieTextScaled;

    //multiplier section
    public static int multiplier = 1;
    public Image multiplierImage;
    public Sprite x1;
    public Sprite x2;
    public Sprite x3;
    public Sprite x4;
    public GameObject streakBar;
    private RectTransform streakBarRect;
    public float streakSeconds;


    private int playerCash; //total cash player has
    public static int cashEarned; //cash player has earned in the current stage

    public Text cashText;
    
    void Awake() {
        xpText = xpTextGO.GetComponent<Text>();
        streakBarRect = streakBar.transform.GetComponent<RectTransform>();
    }

	// Use this for initialization
	void Start () {
        Time.timeScale = 1;

        // PlayerPrefs.GetInt returns 0 when the key was never saved, so a first run starts with no
        // cash.
        playerCash = PlayerPrefs.GetInt(WeaponSelectionController.PLAYER_CASH);
        
        cashEarned = 0;
        xp = 0;
        zombiesKilled = 0;
        multiplier = 1;
        streakSeconds = 0;

        XPTextOriginalScale = xpText.transform.localScale;
        // Target scale for addXP's pop animation; an original scale of (1,1,1) gives (4,4,1).
        XPTextScaled = new Vector3(XPTextOriginalScale.x + 3, XPTextOriginalScale.y + 3, 1);
        ZombieTextScaled = new Vector3(ZombieTextOriginalScale.x + 3, ZombieTextOriginalScale.y + 3, 1);
	}
	
	// Update is called once per frame
	void Update () {
        if (streakSeconds > 0) {
            // Drains 1.5 streak seconds per second of game time, so a streak of 30 empties in 20
            // seconds.
            streakSeconds -= Time.deltaTime * 1.5f;
        } else {
            streakSeconds = 0;
        }

        cashText.text = cashEarned.ToString();

        calculateMultiplier();
        updateStreakBar();
	}

    void updateStreakBar() {
        float x = Map.map(streakSeconds, 0, 40, 0, 1.5f);
        // Caps the width at 1.5, the top of the output range passed to Map.map, for streaks beyond
        // 40.
        if (x > 1.5) {
            x = 1.5f;
        }
        streakBarRect.localScale = new Vector3(x, streakBarRect.localScale.y, streakBarRect.localScale.z);
        float y = Map.map(x, 0, 1.5f, -259, -187);
        streakBarRect.localPosition = new Vector3(y, streakBarRect.localPosition.y, streakBarRect.localPosition.z);
    }

    IEnumerator decreaseStreakSeconds() {
        yield return new WaitForSeconds(1);
        if (streakSeconds > 0) {
            streakSeconds--;
        }
    }

    void calculateMultiplier() {
        // Streak values above 0 and up to 5 match no branch, so the previous multiplier and sprite
        // stay; a streak decaying from 6 to 4 keeps x2 until it reaches 0.
        if (streakSeconds == 0) {
            multiplier = 1;
            multiplierImage.sprite = x1;
        } else if(streakSeconds > 5 && streakSeconds <= 15){
            multiplier = 2;
            multiplierImage.sprite = x2;
        } else if (streakSeconds > 15 && streakSeconds <= 25) {
            multiplier = 3;
            multiplierImage.sprite = x3;
        } else if (streakSeconds > 25) {
            multiplier = 4;
            multiplierImage.sprite = x4;
        }
    }

    //for the done enemy
    public void addXP(int _xp) {
        // Uses the multiplier chosen in the last Update, so 25 xp at x3 adds 75.
        xp += _xp * multiplier;
        xpText.text = xp.ToString();
        AnimateGO.scaleTo(XPTextScaled, xpText.gameObject);

        // Each kill adds 3 streak seconds, so two quick kills pass 5 and reach the x2 band.
        streakSeconds += 3;
    }

    void pickup(PickupParams pickupParam) {
        if (pickupParam.pickupType == PickupType.Cash) {
            // playerCash starts from the saved total, and the running total is written back.
            playerCash += pickupParam.amount;
            cashEarned += pickupParam.amount;

            print("player cash: " + playerCash + " : " + cashEarned);

            PlayerPrefs.SetInt(WeaponSelectionController.PLAYER_CASH, playerCash);
        }
    }




    public void zombieKilled() {
        zombiesKilled++;
        
    }

    public int getScore() {
        return xp;
    }
}
