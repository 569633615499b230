/*
 * Checks monster spawning, walking, damage, explosions and the bomb through frames and scripted
 * touches, and through direct calls to the spawner. The spawn tests read the pool PlatformGen
 * picked from platformSelector and find its copy by its "(Clone)" name. The band tests reseed the
 * random generator, so the same 300 draws come on every run. The damage tests work out healthPoint
 * from each hit and the baby's multiplier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MonsterTests : Play
{
    [Fact]
    public void Spawning_AtScore0OneMonsterFromPool0AtItsWarningSign()
    {
        Run("frames 1");
        GameObject[] monsters = GameObject.FindGameObjectsWithTag("Monster");
        GameObject[] signs = { scene.platformGen.WS1, scene.platformGen.WS2, scene.platformGen.WS3, scene.platformGen.WS4, scene.platformGen.WS5, scene.platformGen.WS6, scene.platformGen.WS7, scene.platformGen.WS8 };
        // At score 0 exactly one warning sign is active, and the single Mob0 copy stands on it.
        GameObject sign = Assert.Single(signs, s => s.activeSelf);
        Assert.Equal("Mob0(Clone)", Assert.Single(monsters).name);
        Assert.Equal(Position(sign), Position(monsters[0]));
    }

    [Theory]
    [InlineData(3, "", 3)]
    [InlineData(10, "", 6)]
    [InlineData(10, "laser1", 8)]
    [InlineData(10, "laser2", 10)]
    public void Spawning_TheCapFollowsTheScoreAndDoubleDamagedLasersAndPoolsGrow(int score, string laser, int cap)
    {
        Run("frames 1");
        // The cap is read as the count of Mob0 copies after 20 frames: 3 at score 3, 6 at score
        // 10, and 8 or 10 at score 10 with double damage, Fire1 off and laser1 or laser2 on.
        scene.levelManager.ScoreCount = score;
        if (laser != "")
        {
            baby.doubleDmg = true;
            baby.fire1 = false;
            // Sets the public field named by the data, laser1 or laser2, by reflection, so one
            // theory covers both lasers.
            typeof(BabyController).GetField(laser).SetValue(baby, true);
        }
        Run("frames 20");
        Assert.Equal(cap, GameObject.FindGameObjectsWithTag("Monster").Count(m => m.name == "Mob0(Clone)"));
    }

    [Theory]
    [InlineData(45, new[] { 0, 1, 2, 3, 4, 21, 23, 24 })]
    [InlineData(55, new[] { 0, 1, 2, 3, 4, 5, 21, 22, 24, 25, 26, 27 })]
    [InlineData(70, new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 21, 22, 24, 25, 26, 27 })]
    [InlineData(90, new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 22, 23, 24, 25, 26, 27 })]
    [InlineData(110, new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 })]
    public void Spawning_AScoreBandDrawsFromItsOwnPools(int score, int[] pools)
    {
        // The keys are the pools hit in 300 draws and must match the band exactly; for example,
        // score 90 no longer draws pool 0, and score 110 draws only pools 1 to 20.
        Assert.Equal(pools, Draws(score).Keys.OrderBy(pool => pool));
    }

    [Fact]
    public void Spawning_Pools13And15SpawnBigAndOthersPlain()
    {
        Dictionary<int, Vector3> scales = Draws(110);
        // Abs is taken because a copy's scale may be negative; pools 13 and 15 come out at 1.5 and
        // pool 6 at 1.
        Assert.Equal((1.5f, 1.5f), (Math.Abs(scales[13].x), Math.Abs(scales[13].y)));
        Assert.Equal((1.5f, 1.5f), (Math.Abs(scales[15].x), Math.Abs(scales[15].y)));
        Assert.Equal((1f, 1f), (Math.Abs(scales[6].x), Math.Abs(scales[6].y)));
    }

    // Spawns 300 times at the score, and gives the scale that each pool's copy got.
    Dictionary<int, Vector3> Draws(int score)
    {
        Run("frames 1");
        scene.levelManager.ScoreCount = score;
        // InitState(7) replaces the stub's generator with a seeded one, so each run makes the same
        // 300 picks.
        UnityEngine.Random.InitState(7);
        var scales = new Dictionary<int, Vector3>();
        for (int i = 0; i < 300; i++)
        {
            scene.platformGen.generateMobs();
            // platformSelector holds the pool index of the last generateMobs call, and that index
            // also keys the scale.
            PlatformPooling pool = scene.platformGen.thePlatformPoolings[scene.platformGen.platformSelector];
            GameObject spawned = Host.Find(pool.pooledPlatform.name + "(Clone)");
            scales[scene.platformGen.platformSelector] = spawned.transform.localScale;
            // Each copy is taken out of play before the next draw, so no copy from an earlier draw
            // stays out.
            spawned.SetActive(false);
        }
        return scales;
    }

    [Fact]
    public void Monster_WalksToTheBabyAndDiesToTheWeapon()
    {
        Run("frames 1", "click glyph");
        GameObject monster = Host.Find("Mob0(Clone)");
        Run("frames 30");
        // After 30 frames the monster stands 5.5 from the origin.
        Assert.Equal(5.5f, Position(monster).magnitude, 3);

        Run("touch Fire1 Mob0(Clone)");
        // Mob0 starts at 2 health, and one Fire1 hit at multiplier 1 takes away 1.
        Assert.Equal(1, monster.GetComponent<MonsterMoveTowards>().healthPoint);
        Run("touch Fire1 Mob0(Clone)", "frames 1");
        Assert.False(monster.activeSelf);
        // The death hides the monster, scores 1, leaves an explosion where it stood and puts
        // healthPoint back to 2.
        Assert.Equal(2, monster.GetComponent<MonsterMoveTowards>().healthPoint);
        Assert.Equal("1", baby.ScoreText.text);
        Assert.Equal(Position(monster), Position(Host.Find("Explosion(Clone)")));
    }

    [Fact]
    public void Monster_TakesTheWeaponsMultiplierTwiceWithDoubleDamage()
    {
        Run("frames 1", "click glyph");
        TakePowerUp(2);
        MonsterMoveTowards monster = Host.Find("Mob0(Clone)").GetComponent<MonsterMoveTowards>();
        Run("touch Fire2 Mob0(Clone)");
        // Pool 2 raises the multiplier to 1.2, so one Fire2 hit leaves 2 - 1.2 = 0.8; after pool 1
        // gives double damage, the next hit takes 1.2 x 2 = 2.4 and leaves 0.8 - 2.4 = -1.6.
        Assert.Equal(.8f, monster.healthPoint, 3);

        TakePowerUp(1);
        Run("touch Fire2 Mob0(Clone)");
        Assert.Equal(-1.6f, monster.healthPoint, 3);
    }

    [Theory]
    [InlineData(1, 0, false)]
    [InlineData(1, 1, true)]
    [InlineData(0, 0, true)]
    public void Explosion_IsGoneAfter1_4sAndSoundsUnlessMuted(int settingSoundToZero, int soundSettings, bool sounds)
    {
        // Only SettingSoundtoZero 1 together with SoundSettings 0 silences the explosion; the
        // other tested pairs give ExplosionSound.
        PlayerPrefs.SetInt("SettingSoundtoZero", settingSoundToZero);
        PlayerPrefs.SetInt("SoundSettings", soundSettings);
        Run("frames 1", "click glyph", "frames 1", "touch Fire1 Mob0(Clone)", "touch Fire1 Mob0(Clone)", "frames 1", "frames 1");
        Assert.Equal(sounds, Host.Find("ExplosionSound") != null);

        // At 60 frames a second, 1.4 seconds is 84 frames: the explosion is still there after 80
        // and gone after 84.
        Run("frames 80");
        Assert.NotNull(Host.Find("Explosion(Clone)"));
        Run("frames 4");
        Assert.Null(Host.Find("Explosion(Clone)"));
    }

    [Fact]
    public void Bomb_ExplodesEveryActiveMonsterForAPointEach()
    {
        Run("frames 1", "click glyph");
        // Pool 8 gives the bomb and pool 6 another monster, beside the first Mob0.
        Spawn(8);
        Spawn(6);
        Run("frames 1", "touch Fire1 Bomb(Clone)", "touch Fire1 Bomb(Clone)", "frames 1");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Monster"));
        // Two hits set off the bomb, and every monster is gone, with the score and the count of
        // explosions both at 3.
        Assert.Equal("3", baby.ScoreText.text);
        Assert.Equal(3, Engine.Objects.Count(o => o.name == "Explosion(Clone)"));
    }
}
