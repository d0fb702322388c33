/*
 * Puts a player in a staged scene and checks scoring. A head-shot kill adds 50 times the current
 * multiplier. The streak timer sets that multiplier and the width of a streak bar. Cash pickups
 * add to both the stage total and the saved PlayerPrefs total.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScoringTests : SceneTest {

    [Fact]
    public void KillsScoreTimesTheMultiplierAndBuildTheStreak() {
        // The statics start at nonzero values, so the zero check after the first frame shows the
        // stage resets them.
        XP.xp = 99;
        XP.zombiesKilled = 9;
        XP xp = Stage.player(Vector3.zero);
        ZombieLean first = Stage.zombie("first", new Vector3(0, 0, 50));
        ZombieLean second = Stage.zombie("second", new Vector3(0, 0, 60));
        Stage.frames(1);
        Assert.Equal((0, 0), (xp.getScore(), XP.zombiesKilled));

        first.SendMessage("HeadHit", Vector3.zero);
        Stage.frames(1);
        Text xpText = xp.xpTextGO.GetComponent<Text>();
        Assert.Equal((50, 1, "50"), (xp.getScore(), XP.zombiesKilled, xpText.text));
        Assert.Equal(3f, xp.streakSeconds, 3);
        Assert.Equal(new Vector3(4, 4, 1), xpText.transform.localScale);

        Stage.frames(60);
        Assert.Equal(1.5f, xp.streakSeconds, 3);
        Assert.Equal(new Vector3(1, 1, 1), xpText.transform.localScale);

        // A 20-second streak falls in the 16 to 25 band of the threshold test, so the second head
        // shot adds 3 × 50 = 150 to the first 50, and kills leave cash at 0.
        xp.streakSeconds = 20;
        second.SendMessage("HeadHit", Vector3.zero);
        Stage.frames(1);
        Assert.Equal(50 + 3 * 50, xp.getScore());
        Assert.Equal("0", xp.cashText.text);
    }

    [Fact]
    public void MultiplierFollowsTheStreakThresholds() {
        XP xp = Stage.player(Vector3.zero);
        Stage.frames(1);
        // Between 0 and 5 the multiplier it had stays.
        (float streak, int multiplier)[] steps = { (0, 1), (5, 1), (5.5f, 2), (3, 2), (15, 2), (16, 3), (25, 3), (26, 4), (0, 1) };
        foreach (var step in steps) {
            xp.streakSeconds = step.streak;
            Scene.Step(0);
            Assert.Equal(step.multiplier, XP.multiplier);
            Assert.Equal("x" + step.multiplier, xp.multiplierImage.sprite.name);
        }
    }

    [Fact]
    public void StreakBarWidensAndSlidesCappedAtFullWidth() {
        XP xp = Stage.player(Vector3.zero);
        Transform bar = xp.streakBar.transform;
        bar.localScale = new Vector3(1, 0.5f, 1);
        bar.localPosition = new Vector3(0, 40, 0);
        Stage.frames(1);
        xp.streakSeconds = 20;
        Scene.Step(0);
        // Adding 0.75 of width shifts the bar 36 units right, and the preset y scale and y
        // position must come through unchanged. At 60 seconds the width is 1.5, not the 2.25 that
        // tripling the 20-second width would give, so it is capped.
        Assert.Equal((new Vector3(0.75f, 0.5f, 1), new Vector3(-223, 40, 0)), (bar.localScale, bar.localPosition));
        xp.streakSeconds = 60;
        Scene.Step(0);
        Assert.Equal((new Vector3(1.5f, 0.5f, 1), new Vector3(-187, 40, 0)), (bar.localScale, bar.localPosition));
    }

    [Fact]
    public void CashPickupAddsToTheStageAndTheSavedTotal() {
        PlayerPrefs.SetInt(WeaponSelectionController.PLAYER_CASH, 500);
        XP xp = Stage.player(Vector3.zero);
        Stage.frames(1);
        xp.SendMessage("pickup", new PickupParams { pickupType = PickupType.Cash, amount = 20 });
        // The ammo pickup must leave the cash figures alone: 500 saved plus 20 earned gives 520.
        xp.SendMessage("pickup", new PickupParams { pickupType = PickupType.Ammo, amount = 7 });
        Stage.frames(1);
        Assert.Equal((20, "20"), (XP.cashEarned, xp.cashText.text));
        Assert.Equal(520, PlayerPrefs.GetInt(WeaponSelectionController.PLAYER_CASH));
    }
}
