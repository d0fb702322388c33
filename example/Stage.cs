using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lays out in code the objects that the game's components expect, as the engine's scene would.
/// </summary>
public static class Stage {

    // The zombie's clips; hit plays once, the others loop.
    public static string[] zombieClips = { ZombieLean.IDLE, ZombieLean.IDLE_EATING, ZombieLean.IDLE_BREAK, ZombieLean.ATTACK1,
        ZombieLean.ATTACK2, ZombieLean.HIT, ZombieLean.FALL_DOWN, ZombieLean.DIE, ZombieLean.GETUP1, ZombieLean.GETUP2,
        ZombieLean.CLIMB, ZombieLean.WALK1, ZombieLean.WALK2 };

    public static void frames(int count) {
        for (int i = 0; i < count; i++) {
            Scene.Step(1f / 60);
        }
    }

    // The player, tagged "Player", with XP and its UI wired, and the first-person damage handler.
    public static XP player(Vector3 position) {
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.transform.position = position;
        player.AddComponent<vp_FPPlayerDamageHandler>();
        XP xp = player.AddComponent<XP>();
        xp.xpTextGO = new GameObject("XP text");
        xp.xpTextGO.AddComponent<Text>();
        xp.cashText = new GameObject("cash text").AddComponent<Text>();
        xp.multiplierImage = new GameObject("multiplier").AddComponent<Image>();
        xp.x1 = new Sprite { name = "x1" };
        xp.x2 = new Sprite { name = "x2" };
        xp.x3 = new Sprite { name = "x3" };
        xp.x4 = new Sprite { name = "x4" };
        xp.streakBar = new GameObject("streak bar");
        xp.streakBar.AddComponent<RectTransform>();
        return xp;
    }

    // A zombie with its sound, controller, animated body "zombie", head blood and pickups.
    public static ZombieLean zombie(string name, Vector3 position) {
        GameObject zombie = new GameObject(name);
        zombie.transform.position = position;
        zombie.AddComponent<AudioSource>();
        zombie.AddComponent<CharacterController>();
        Animation animation = child(zombie, "zombie").AddComponent<Animation>();
        foreach (string clip in zombieClips) {
            animation.AddClip(clip, clip == ZombieLean.HIT ? 0.5f : 0);
        }
        ZombieLean lean = zombie.AddComponent<ZombieLean>();
        lean.headBlood = child(zombie, "headBlood");
        child(lean.headBlood, "Blood_streak01").AddComponent<ParticleSystem>();
        lean.bodyHitXP = 10;
        lean.headHitXP = 50;
        lean.healthPref = (GameObject)Resources.Load("health");
        lean.cashPref = (GameObject)Resources.Load("cash");
        lean.ammoPref = (GameObject)Resources.Load("ammo");
        lean.grenadePref = (GameObject)Resources.Load("grenade");
        return lean;
    }

    static GameObject child(GameObject parent, string name) {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    // The zombie clip playing, or null.
    public static string playing(ZombieLean zombie) {
        Animation animation = zombie.transform.FindChild("zombie").GetComponent<Animation>();
        return Array.Find(zombieClips, animation.IsPlaying);
    }
}
