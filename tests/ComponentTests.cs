/*
 * Checks the project's components one at a time. Each test builds just the objects a component
 * needs, steps frames through Stage and asserts on what the component changed. The back-key test
 * relies on StartAppBackPlugin having loaded an ad within its first two frames, because a back
 * press shows an ad only when one is loaded.
 */
using UnityEngine;
using Xunit;

// The tests share the engine's static state, so they run one at a time, each in an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest {
    /// <summary>
    /// xUnit makes a new instance for each test, so this clear runs before each one. It leaves
    /// PlayerPrefs, the ad count and the firing flag as they were.
    /// </summary>
    protected SceneTest() {
        Scene.Clear();
    }
}

public class ComponentTests : SceneTest {

    [Fact]
    public void IdleAnimationPlayerSetsThePlantsIdleSpeed() {
        GameObject plant = new GameObject("plant001");
        plant.AddComponent<Animation>().AddClip("idle");
        plant.AddComponent<IdleAnimationPlayer>().plant001 = plant;
        Stage.frames(1);
        Assert.Equal(1.01f, plant.GetComponent<Animation>()["idle"].speed);
    }

    [Fact]
    public void SpinRotatorTurnsByMySpeedEachFrame() {
        SpinRotator spinner = new GameObject("spinner").AddComponent<SpinRotator>();
        spinner.mySpeed = new Vector3(0, 10, 0);
        Stage.frames(3);
        // Three steps of 10 degrees about y: 3 × 10 = 30, compared to 3 decimal places.
        Assert.Equal(30f, spinner.transform.rotation.eulerAngles.y, 3);
    }

    [Fact]
    public void SoundEffectsPlaysTheBackgroundLoopedQuietly() {
        GameObject music = new GameObject("music");
        SoundEffects sound = music.AddComponent<SoundEffects>();
        sound.source = music.AddComponent<AudioSource>();
        sound.background = new AudioClip();
        Stage.frames(1);
        Assert.Same(sound.background, sound.source.clip);
        Assert.Equal(0.3f, sound.source.volume);
        Assert.True(sound.source.loop);
        Assert.True(sound.source.isPlaying);
    }

    [Fact]
    public void BackKeyShowsTheLoadedAdThenQuits() {
        new GameObject("StartAppBackPlugin").AddComponent<StartAppBackPlugin>();
        Stage.frames(2);
        Assert.False(Application.hasQuit);

        // adsShown is static and outlives Scene.Clear, so the test counts from its current value.
        int ads = StartApp.StartAppWrapper.adsShown;
        Input.ReleaseKey(KeyCode.Escape);
        Stage.frames(1);
        Assert.Equal(ads + 1, StartApp.StartAppWrapper.adsShown);
        Assert.False(Application.hasQuit);

        Input.ReleaseKey(KeyCode.Escape);
        Stage.frames(1);
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void WeaponCatalogueCarriesItsStatsInOrder() {
        Weapon rifle = WeaponSpecs.assaultRifle;
        Assert.Equal(("Barrett REC7", 60, 65, 30, 90, 150), (rifle.name, rifle.damage, rifle.accuracy, rifle.fireRate, rifle.range, rifle.cost));
        Weapon[] catalogue = { WeaponSpecs.revolver, WeaponSpecs.pistol, WeaponSpecs.oldMachineGun, WeaponSpecs.assaultRifle,
            WeaponSpecs.shotgun, WeaponSpecs.ak47, WeaponSpecs.skorpian, WeaponSpecs.ump45 };
        // The costs follow catalogue order, and the first three weapons cost nothing.
        Assert.Equal(new[] { 0, 0, 0, 150, 200, 250, 300, 350 }, System.Array.ConvertAll(catalogue, w => w.cost));
    }
}
