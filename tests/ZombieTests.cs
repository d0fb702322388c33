/*
 * Stages zombies around a player that starts at the origin and checks them frame by frame. The
 * tests cover wandering, smelling and losing the player, alerts, turning before walking, attacks,
 * hits, death rewards, pickup drops and eating a dead player. fromPlayer measures distance to the
 * origin. unaware builds a zombie that cannot smell and whose target lies away from the player.
 */
using System;
using UnityEngine;
using Xunit;

public class ZombieTests : SceneTest {

    static float fromPlayer(ZombieLean zombie) => Vector3.Distance(zombie.transform.position, Vector3.zero);

    // A zombie that can't smell the player, wandering away from it.
    static ZombieLean unaware(string name, Vector3 position) {
        ZombieLean zombie = Stage.zombie(name, position);
        zombie.smellingPower = 0;
        // Scaling the start position by 100 puts the target far out on the same line from the
        // player, so wandering leads further away.
        zombie.targetPosition = position * 100;
        zombie.timethink = 1000;
        return zombie;
    }

    [Fact]
    public void UnawareZombieWandersOnTheGround() {
        // A fixed seed makes UnityEngine.Random give the same values on each run.
        UnityEngine.Random.InitState(1);
        Stage.player(Vector3.zero);
        ZombieLean zombie = Stage.zombie("z", new Vector3(100, 0, 0));
        Stage.frames(1);
        float before = Vector3.Distance(zombie.transform.position, zombie.targetPosition);
        Stage.frames(60);
        Assert.True(Vector3.Distance(zombie.transform.position, zombie.targetPosition) < before - 5);
        Assert.Equal(0f, zombie.transform.position.y);
        Assert.StartsWith("walk", Stage.playing(zombie));
    }

    [Fact]
    public void ZombieSmellsThePlayerChasesAndLosesItOutOfSight() {
        XP player = Stage.player(Vector3.zero);
        ZombieLean zombie = Stage.zombie("z", new Vector3(0, 0, -8));
        // The wander target lies far past the zombie, away from the player. Getting within 6 units
        // of the player in 30 frames can therefore only come from chasing by smell.
        zombie.targetPosition = new Vector3(0, 0, -400);
        zombie.timethink = 1000;
        Stage.frames(30);
        Assert.True(fromPlayer(zombie) < 6);

        // Moving the player 100 units away puts it out of reach. The zombie is expected to play
        // idlebreak for one frame and then walk again.
        player.transform.position = new Vector3(0, 0, 100);
        Stage.frames(1);
        Assert.Equal("idlebreak", Stage.playing(zombie));
        Stage.frames(1);
        Assert.StartsWith("walk", Stage.playing(zombie));
    }

    [Theory]
    [InlineData("shot")]
    [InlineData("alertNearBySound")]
    [InlineData("zombieAwared")]
    public void AlertedZombiesChaseThePlayer(string alert) {
        Stage.player(Vector3.zero);
        ZombieLean[] zombies = { unaware("ahead", new Vector3(0, 0, -4)), unaware("behind", new Vector3(0, 0, 4)) };
        // Beyond sight, an alerted zombie goes back to wandering away.
        ZombieLean outOfSight = unaware("out of sight", new Vector3(20, 0, 0));
        if (alert == "shot") {
            // The shot case raises the firing flag instead of messaging each zombie, and the flag
            // must be cleared again by the end.
            vp_FPWeaponHandler.isFiring = true;
        } else {
            foreach (ZombieLean zombie in new[] { zombies[0], zombies[1], outOfSight }) zombie.SendMessage(alert);
        }
        Stage.frames(300);
        Assert.False(vp_FPWeaponHandler.isFiring);
        Assert.All(zombies, zombie => Assert.True(fromPlayer(zombie) < 1, zombie.gameObject.name));
        Assert.True(fromPlayer(outOfSight) > 30);
    }

    [Fact]
    public void ChasingZombieWalksOnlyWhenFacingThePlayer() {
        Stage.player(Vector3.zero);
        ZombieLean away = unaware("away", new Vector3(0, 0, 4));
        // The player lies 1.4 degrees the other side of north from this one.
        ZombieLean across = unaware("across", new Vector3(0.1f, 0, -4));
        // Facing 2 degrees with the player at about -1.4 degrees leaves a gap of about 3.4, small
        // enough to walk at once. "away" faces +z with the player behind it, so it holds still on
        // that first frame.
        across.transform.rotation = Quaternion.Euler(0, 2, 0);
        Vector3 awayStart = away.transform.position, acrossStart = across.transform.position;
        away.SendMessage("zombieAwared");
        across.SendMessage("zombieAwared");
        Stage.frames(1);
        Assert.Equal(awayStart, away.transform.position);
        Assert.NotEqual(acrossStart, across.transform.position);
        Stage.frames(300);
        Assert.True(fromPlayer(away) < 1);
    }

    [Fact]
    public void ZombieInRangeAttacksThePlayer() {
        vp_FPPlayerDamageHandler player = Stage.player(Vector3.zero).GetComponent<vp_FPPlayerDamageHandler>();
        ZombieLean zombie = Stage.zombie("z", new Vector3(0, 0, -0.3f));
        Stage.frames(10);
        Assert.Equal("attack1", Stage.playing(zombie));
        // Health starts at 1 and loses 0.0005 on each of the 10 frames, giving an expected 0.995.
        Assert.Equal(1 - 10 * 0.0005f, player.CurrentHealth, 4);
    }

    [Fact]
    public void BodyHitHurtsAndHeadShotKillsRewardsAndRemoves() {
        XP xp = Stage.player(Vector3.zero);
        ZombieLean zombie = Stage.zombie("z", new Vector3(0, 0, -8));
        Stage.frames(1);
        zombie.SendMessage("BodyHit", new Bullet { bulletStrength = 30 });
        Stage.frames(1);
        Assert.Equal((70f, "hit"), (zombie.health, Stage.playing(zombie)));

        zombie.SendMessage("HeadHit", Vector3.zero);
        Stage.frames(1);
        Assert.Equal("die", Stage.playing(zombie));
        Assert.True(zombie.headBlood.activeSelf);
        Assert.Equal((50, 1), (xp.getScore(), XP.zombiesKilled));
        // The body is still there 299 frames after the head shot and gone by 301. Unity's bool
        // conversion of a destroyed object gives false.
        Stage.frames(298);
        Assert.True(zombie);
        Stage.frames(2);
        Assert.False(zombie);
    }

    [Fact]
    public void KillRewardComesFromTheLastKindOfHit() {
        XP xp = Stage.player(Vector3.zero);
        ZombieLean shot = Stage.zombie("shot", new Vector3(0, 0, 30));
        ZombieLean bodies = Stage.zombie("bodies", new Vector3(0, 0, 40));
        ZombieLean bombed = Stage.zombie("bombed", new Vector3(0, 0, 50));
        Stage.frames(1);
        int rewardFor(ZombieLean zombie, params (string message, object value)[] hits) {
            int before = xp.getScore();
            // Resetting the streak keeps the multiplier at 1, so each difference is the base
            // reward for the kind of hit that finished the zombie.
            xp.streakSeconds = 0;
            foreach (var hit in hits) zombie.SendMessage(hit.message, hit.value);
            Stage.frames(1);
            return xp.getScore() - before;
        }
        Bullet bullet = new Bullet { bulletStrength = 60 };
        Assert.Equal(20, rewardFor(bodies, ("BodyHit", bullet), ("BodyHit", bullet)));
        Assert.Equal(50, rewardFor(shot, ("BodyHit", bullet), ("HeadHit", Vector3.zero)));
        Assert.Equal(25, rewardFor(bombed, ("BodyHit", bullet), ("Damage", 0.4f)));
        Assert.Equal(0f, bombed.health);
    }

    [Fact]
    public void PickupsDropOnlyAfterTheStagesFirstKills() {
        UnityEngine.Random.InitState(3);
        Stage.player(Vector3.zero);
        int drops = 0;
        for (int kill = 1; kill <= 20; kill++) {
            ZombieLean zombie = Stage.zombie("z", new Vector3(0, 0, 100));
            Stage.frames(1);
            zombie.SendMessage("HeadHit", Vector3.zero);
            Stage.frames(1);
            // Drops are counted by the (Clone) suffix that Unity gives instantiated objects. With
            // seed 3, no drop may appear in the first five kills, and at least one must appear by
            // the twentieth.
            drops = Scene.objects.FindAll(o => o.name.EndsWith("(Clone)")).Count;
            if (kill <= 5) Assert.Equal(0, drops);
        }
        Assert.NotEqual(0, drops);
    }

    [Fact]
    public void ZombieReachingTheDeadPlayerFallsDownAndEats() {
        vp_FPPlayerDamageHandler player = Stage.player(Vector3.zero).GetComponent<vp_FPPlayerDamageHandler>();
        ZombieLean zombie = Stage.zombie("z", new Vector3(0, 0, -0.3f));
        // At 0.0005 per frame, 0.0012 health runs out on the third attack frame: 0.0012 - 3 ×
        // 0.0005 = -0.0003.
        player.CurrentHealth = 0.0012f;
        Stage.frames(3);
        float dead = player.CurrentHealth;
        Assert.True(dead <= 0);
        Stage.frames(1);
        Assert.Equal("falldown", Stage.playing(zombie));
        Stage.frames(60);
        Assert.Equal("idlefloor", Stage.playing(zombie));
        // After falling down the zombie idles on the floor and deals no more damage, so health
        // stays at its value on death.
        Assert.Equal(dead, player.CurrentHealth);
    }
}
