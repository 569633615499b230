/*
 * Checks the power-ups: the drift toward the baby, PUx2's ten seconds of double damage, the tiers
 * that pools 2 and 3 step through, and a power-up shot by the weapon.
 */
using UnityEngine;
using Xunit;

public class PowerUpTests : Play
{
    [Fact]
    public void PowerUp_DriftsToTheBabyAndPUx2GivesTenSecondsOfDoubleDamage()
    {
        Run("frames 1", "click glyph");
        GameObject powerUp = Spawn(1);
        powerUp.transform.position = new Vector3(4, 0, 0);
        Run("frames 60");
        // From x 4 it moves 0.5 in 60 frames, half a unit a second.
        Assert.Equal(3.5f, Position(powerUp).x, 3);

        Run("touch PUx2(Clone) Player", "frames 1");
        Assert.False(powerUp.activeSelf);
        Assert.True(baby.doubleDmg);
        Assert.NotNull(Host.Find("Fire1Shield"));
        Run("frames 600");
        Assert.False(baby.doubleDmg);
        Assert.Null(Host.Find("Fire1Shield"));
    }

    [Fact]
    public void PowerUp_UpAndDownMoveOneTierHeldAtTheEnds()
    {
        Run("frames 1");
        float[] up = new float[4];
        for (int i = 0; i < 4; i++)
        {
            TakePowerUp(2);
            up[i] = baby.dmgMultiplier;
        }
        // Pool 2 steps the multiplier through 1.2, 1.5 and 2, then holds it at 2.
        Assert.Equal(new[] { 1.2f, 1.5f, 2, 2 }, up);

        TakePowerUp(1);
        for (int i = 0; i < 3; i++)
        {
            TakePowerUp(3);
        }
        Assert.True(baby.fire1 && baby.doubleDmg);
        // After pool 1, taking pool 3 five times ends on the stun gun and drops double damage; 600
        // frames later Fire1 is back.
        TakePowerUp(3);
        TakePowerUp(3);
        Assert.True(baby.stunGun && baby.StunGun.activeSelf);
        Assert.False(baby.doubleDmg);

        Run("frames 600");
        Assert.True(baby.fire1 && baby.Fire1.activeSelf);
    }

    [Fact]
    public void PowerUp_ShotByTheWeaponExplodesAndIsGone()
    {
        Run("frames 1", "click glyph", "frames 1");
        GameObject powerUp = Spawn(2);
        Run("touch Fire1 PUupDmg(Clone)", "frames 1");
        Assert.False(powerUp.activeSelf);
        Assert.True(baby.fire1);
        Assert.NotNull(Host.Find("Explosion(Clone)"));
    }
}
