/*
 * Runs one scripted session: builds the scene and steps one frame so every component wakes and
 * starts, then prints the fixed figures. It then steps frame by frame, firing each scripted event
 * at its frame number before that frame's step. After each step it reports only changes in what
 * each zombie plays and any new ad, and every 60th frame a status line; only a call to
 * Application.Quit ends the loop.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays the engine's part: lays out the scene, steps frames at 60 a second, acts as the player and the
/// parts outside the project (weapon, bullets, a pickup, the back key), and prints what the components did.
/// </summary>
public static class Program {

    public static void Main() {
        // A fixed seed makes Random.Range draw the same numbers on each run, so the printout
        // repeats.
        UnityEngine.Random.InitState(7);
        PlayerPrefs.SetInt(WeaponSelectionController.PLAYER_CASH, 500);

        GameObject plant = new GameObject("plant001");
        plant.AddComponent<Animation>().AddClip("idle");
        plant.AddComponent<IdleAnimationPlayer>().plant001 = plant;
        SpinRotator spinner = new GameObject("spinner").AddComponent<SpinRotator>();
        spinner.mySpeed = new Vector3(0, 2, 0);
        GameObject music = new GameObject("music");
        SoundEffects sound = music.AddComponent<SoundEffects>();
        sound.source = music.AddComponent<AudioSource>();
        sound.background = new AudioClip { name = "background" };
        new GameObject("StartAppBackPlugin").AddComponent<StartAppBackPlugin>();

        XP xp = Stage.player(Vector3.zero);
        vp_FPPlayerDamageHandler player = xp.GetComponent<vp_FPPlayerDamageHandler>();
        ZombieLean near = Stage.zombie("near", new Vector3(0, 0, 3));
        ZombieLean side = Stage.zombie("side", new Vector3(4, 0, 0));
        ZombieLean far = Stage.zombie("far", new Vector3(-12, 0, 0));
        ZombieLean wanderer = Stage.zombie("wanderer", new Vector3(0, 0, -40));
        ZombieLean[] zombies = { near, side, far, wanderer };
        // Holds the clip last printed for each zombie; the entries start null, so the first frame
        // prints every zombie.
        string[] shown = new string[zombies.Length];

        // Scene.Step wakes, starts and updates each new component, so the plant's speed and the
        // music settings below are already applied.
        Stage.frames(1);
        Console.WriteLine("plant idle speed: " + plant.GetComponent<Animation>()["idle"].speed);
        Console.WriteLine("music: " + sound.source.clip.name + ", volume " + sound.source.volume + ", loop " + sound.source.loop);
        foreach (Weapon w in new[] { WeaponSpecs.revolver, WeaponSpecs.pistol, WeaponSpecs.oldMachineGun, WeaponSpecs.assaultRifle,
                WeaponSpecs.shotgun, WeaponSpecs.ak47, WeaponSpecs.skorpian, WeaponSpecs.ump45 }) {
            Console.WriteLine($"weapon {w.name}: damage {w.damage}, accuracy {w.accuracy}, fire rate {w.fireRate}, range {w.range}, cost {w.cost}");
        }

        // The time is read before the step, and one step ran before the loop, so frame 30 reads
        // about 0.50s (30 steps of 1/60).
        for (int frame = 1; !Application.hasQuit; frame++) {
            string at = $"{Time.time:F2}s";
            switch (frame) {
                case 30: Console.WriteLine(at + " shot fired"); vp_FPWeaponHandler.isFiring = true; break;
                case 45: Console.WriteLine(at + " bullet strikes near far"); far.SendMessage("alertNearBySound"); break;
                case 60: Console.WriteLine(at + " head hit on near"); near.SendMessage("HeadHit", near.transform.position); break;
                case 90:
                case 135:
                    Console.WriteLine(at + " body hit on side");
                    // Each hit, at frame 90 and at frame 135, takes 60 health, 120 in all.
                    side.SendMessage("BodyHit", new Bullet { bulletStrength = 60, hitPoint = side.transform.position });
                    break;
                case 150: Console.WriteLine(at + " grenade Damage(1.0) on far"); far.SendMessage("Damage", 1.0f); break;
                case 180:
                    Console.WriteLine(at + " cash pickup of 20");
                    xp.SendMessage("pickup", new PickupParams { pickupType = PickupType.Cash, amount = 20 });
                    break;
                case 390:
                // Frames 390 and 450 both press Escape, and the key counts during the next step
                // only. The first press shows the loaded ad; the second finds none, so the game
                // quits and the loop ends.
                case 450: Console.WriteLine(at + " Escape"); Input.ReleaseKey(KeyCode.Escape); break;
            }
            // The back key is handled inside the step, so the ad count is taken before the step
            // and compared after it.
            int ads = StartApp.StartAppWrapper.adsShown;
            Stage.frames(1);
            if (StartApp.StartAppWrapper.adsShown > ads) Console.WriteLine(at + " ad shown; the game runs on");
            for (int i = 0; i < zombies.Length; i++) {
                // A destroyed zombie tests false and gives "removed"; a live one with no clip
                // playing gives "none".
                string clip = zombies[i] ? Stage.playing(zombies[i]) ?? "none" : "removed";
                if (clip != shown[i]) Console.WriteLine($"{at} zombie {zombies[i].gameObject.name}: {clip}");
                shown[i] = clip;
            }
            // At the 1/60 step, with timeScale left at 1, every 60 frames is once per second of
            // game time.
            if (frame % 60 == 0) {
                Console.WriteLine($"{at} health {player.CurrentHealth:F3}, XP {xp.getScore()}, multiplier x{XP.multiplier}, kills {XP.zombiesKilled}, " +
                    $"cash {xp.cashText.text} (saved {PlayerPrefs.GetInt(WeaponSelectionController.PLAYER_CASH)}), spinner at {spinner.transform.rotation.eulerAngles.y:F0} degrees");
            }
        }
        Console.WriteLine($"{Time.time:F2}s Escape with no ad: the game quit");
    }
}
