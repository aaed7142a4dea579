/*
 * Drives combat through prop health, damage points, deaths, the break-piece pool, the effect
 * library and the pooled-object cleaner, and checks the state each one leaves behind. Most tests
 * boot a round first, then build props with Combat.Prop so their box colliders sit on layer 13 in
 * the host physics world. Host.Frame steps let deferred work run, such as object destruction or a
 * power-up taking effect. Many assertions read statics such as BouncyPowerupSpawner.propCount and
 * EffectLibrary.effectCount.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DamageTests : GameTest
{
    /// <summary>A hit effect that records the damage it is shown for.</summary>
    public class ShownEffect : DamageEffect
    {
        /// <summary>
        /// Each healthChange is appended in call order, so the whole list can be compared with the
        /// hits that were shown.
        /// </summary>
        public List<int> shown = new List<int>();
        public override void execute(int healthChange) { shown.Add(healthChange); }
    }

    [Fact]
    public void AWeaponSwingBreaksAPropIntoPooledPiecesThatTheDropsCount()
    {
        Combat.Round();
        Transform player = PlayerCharacter.playerTransform;
        // The player's first attack is aimed at the player's "Point" sphere with constant falloff,
        // so the result does not rest on the falloff curve.
        var attack = player.GetComponentInChildren<Weapon>().attacks[0];
        attack.damagePoint = player.Child<SphericalDamagePoint>("Point");
        attack.damagaFallofType = FallofType.Constant;
        // Health 10 sits 0.5 units from the player. PropPiecesDeath lends the Deskleg piece, and
        // BaseProp is what makes the break count towards drops (propCount 1 below).
        var prop = Combat.Prop(player.position + new Vector3(0.5f, 0f, 0f), 10, typeof(PropPiecesDeath), typeof(BaseProp));
        prop.Pieces("Deskleg");

        player.GetComponentInChildren<Weapon>().Attack(0);

        Assert.False(prop.isAlive);
        GameObject piece = Assert.Single(Combat.Lent("Deskleg"));
        Assert.True(Vector3.Distance(prop.transform.position, piece.transform.position) < 0.01f); // the pool is stored far off
        // The lent piece must come out moving, not just appear at rest.
        Assert.NotEqual(Vector3.zero, piece.GetComponent<Rigidbody>().velocity);
        Assert.Equal(1, BouncyPowerupSpawner.propCount);
        // Unity reports a destroyed object as == null only after the frame in which Destroy ran,
        // so one frame has to pass first.
        Host.Frame();
        Assert.True(prop == null);
    }

    [Fact]
    public void AnAttackWithoutADamagePointIsSkippedAndTheNextOneHits()
    {
        Combat.Round();
        Transform player = PlayerCharacter.playerTransform;
        var weapon = player.GetComponentInChildren<Weapon>();
        // Both attacks do 10 damage. Only the second has a damage point, so the first must be
        // passed over without harming the prop.
        weapon.attacks = new[] { new Attack { damage = 10 }, new Attack { damage = 10, damagePoint = player.Child<SphericalDamagePoint>("Point") } };
        var prop = Combat.Prop(player.position + new Vector3(0.5f, 0f, 0f), 10, typeof(CountedDeath));

        weapon.Attack(0);
        Assert.True(prop.isAlive);
        weapon.Attack(1);
        Assert.False(prop.isAlive);
    }

    [Fact]
    public void HealthTakesOneHitAFrameStaysInRangeShowsBigHitsAndDiesOnce()
    {
        Combat.Round();
        var prop = Combat.Prop(Vector3.zero, 10, typeof(CountedDeath), typeof(ShownEffect));
        prop.setDamageEffects(new DamageEffect[] { prop.GetComponent<ShownEffect>() });
        prop.disableOnDeath = true;

        // Health 10 takes -2 and drops to 8. The -3 in the same frame is refused; after a frame
        // the same -3 lands and leaves 5.
        Assert.True(prop.changeHealthBy(-2));
        Assert.False(prop.changeHealthBy(-3));
        Host.Frame();
        Assert.True(prop.changeHealthBy(-3));
        Assert.Equal(5, prop.currentHealth);
        // Only the accepted -3 was shown, recorded as a positive 3; the -2 hit produced no effect
        // call.
        Assert.Equal(new[] { 3 }, prop.GetComponent<ShownEffect>().shown);
        Host.Frame();
        // +30 is accepted but the result is clamped to the maximum of 10.
        Assert.True(prop.changeHealthBy(30));
        Assert.Equal(10, prop.currentHealth);
        Host.Frame();
        prop.isInvulnerable = true;
        Assert.False(prop.changeHealthBy(-10));
        prop.isInvulnerable = false;
        // Invulnerability is off again, but this -10 is still refused: it falls in the same frame
        // as the invulnerable attempt.
        Assert.False(prop.changeHealthBy(-10));
        Host.Frame();
        // -50 from 10 clamps at 0. Because disableOnDeath is set, the prop's object is turned off.
        Assert.True(prop.changeHealthBy(-50));
        Assert.Equal(0, prop.currentHealth);
        Assert.False(prop.gameObject.activeSelf);
        // A second die on an already dead prop must not run its death components again, so the
        // count stays 1.
        prop.die();
        Assert.Equal(1, prop.GetComponent<CountedDeath>().count);

        prop.restore();
        Assert.True(prop.isAlive && prop.gameObject.activeSelf && prop.currentHealth == 10);
    }

    [Fact]
    public void DamageFallsOffTowardsTheEdgeAndSuperSizeDoublesTheReach()
    {
        Combat.Round();
        var point = new GameObject("Point").AddComponent<SphericalDamagePoint>();
        point.transform.localScale = Vector3.one * 4f;
        // RecalculateSectors is called after scaling to 4, so the point picks up the new size
        // before ApplyForces.
        point.RecalculateSectors();
        var near = Combat.Prop(new Vector3(1.5f, 0f, 0f), 100);
        var far = Combat.Prop(new Vector3(3f, 0f, 0f), 100);

        point.ApplyForces(100, FallofType.Soft);
        Assert.Equal(100 - 81, near.currentHealth); // Lerp(100, 25, 1/4)
        // At 3 units the far prop is out of reach at normal size.
        Assert.Equal(100, far.currentHealth);

        SuperSize.StartPowerUp(true);
        // One frame lets SuperSize take effect before the next swing.
        Host.Frame();
        point.ApplyForces(100, FallofType.Hard);
        Assert.False(near.isAlive);
        Assert.Equal(100 - 90, far.currentHealth); // Lerp(100, 75, 6.25/16)
    }

    [Fact]
    public void ASwingPushesEachBodyOnceWithItsOwnShareOfTheWeaponsMomentum()
    {
        Combat.Round();
        var sphere = new GameObject("Point").AddComponent<SphericalDamagePoint>().Set("massOfweapon", 2f).Set("velocityOfWeapon", 10f);
        sphere.transform.localScale = Vector3.one * 4f;
        sphere.RecalculateSectors();
        var one = Combat.Prop(new Vector3(-1.5f, 0f, 0f), 100);
        var two = Combat.Prop(new Vector3(1.5f, 0f, 0f), 100);
        var lid = two.Child<BoxCollider>("Lid");
        // A second collider on layer 13, under the same body, gives prop two two colliders to be
        // hit through. Equal speeds for both props then show the body was pushed only once.
        lid.gameObject.layer = 13;
        Physics.HostWorld.Add(lid);
        sphere.ApplyForces(10, FallofType.Constant);
        Assert.Equal(one.GetComponent<Rigidbody>().velocity.magnitude, two.GetComponent<Rigidbody>().velocity.magnitude, 4);

        var box = new GameObject("Box").AddComponent<BoxDamagePoint>().Set("massOfweapon", 2f).Set("velocityOfWeapon", 10f);
        // The box is placed 100 units off so the sphere's props are out of its way.
        box.transform.position = new Vector3(100f, 0f, 0f);
        var body = Combat.Prop(new Vector3(101f, 0f, 0f), 100).GetComponent<Rigidbody>();
        box.ApplyForces(10, FallofType.Constant);
        // 20/3 is momentum 20 over a combined mass of 3, weapon 2 plus body 1, applied over one
        // fixed step on z.
        Assert.Equal(20f / 3f * Time.fixedDeltaTime, body.velocity.z, 4); // momentum 2 * 10 shared with a body of mass 1
    }

    [Fact]
    public void AHoeImpactThatHitsNothingStillGoesAway()
    {
        Combat.Round();
        var impact = new GameObject("HoeImpact").AddComponent<HoeImpact>();
        // With nothing to hit, the impact must still remove itself within 2.7 seconds.
        Host.RunSeconds(2.7f);
        Assert.True(impact == null);
    }

    [Fact]
    public void BreakPoolLendsPiecesInARingAndLowQualityUsesAThird()
    {
        Combat.Round();
        // Eleven borrows of one piece: ten come back distinct and the eleventh is the first again,
        // so the pool hands its ten pieces out in a ring.
        var lent = Enumerable.Range(0, 11).Select(i => PropBreakPool.borrow("break_gear_big", Vector3.one * i, Quaternion.identity)).ToList();
        Assert.Equal(10, lent.Distinct().Count());
        Assert.Same(lent[0], lent[10]);
        // A name the pool has no pieces for gives null.
        Assert.Null(PropBreakPool.borrow("Unknown", Vector3.zero, Quaternion.identity));

        GameQuality.isUsingLowQuality = true;
        var low = Enumerable.Range(0, 8).Select(i => PropBreakPool.borrow("break_gear_big", Vector3.zero, Quaternion.identity));
        // With low quality the ring shrinks to 1 + 10 / 3, which in integer division is 4 distinct
        // pieces over 8 borrows.
        Assert.Equal(1 + 10 / 3, low.Distinct().Count());
        var prop = Combat.Prop(Vector3.zero, 1, typeof(PropPiecesDeath));
        prop.Pieces("Deskleg", "Monitor_Frame", "chair_piece");
        prop.die();
        Assert.Single(Combat.Lent("Deskleg"));
        Assert.Single(Combat.Lent("Monitor_Frame"));
        // Of the three names given, chair_piece gets no lent piece; the other two get exactly one
        // each.
        Assert.Empty(Combat.Lent("chair_piece"));
    }

    [Fact]
    public void DeathEffectsComeFromTheLibraryWhichRefusesPastItsCount()
    {
        // The effect prefab has to be registered before the round boots.
        Scene.Prefab("Effects/Effectlibrary/MonitorEffect");
        Combat.Round();
        var death = new GameObject("Monitor").AddComponent<ExplosionDeath>();
        death.transform.position = Vector3.one;
        EffectLibrary.maxCount = 1;

        // A visual-only death shows no effect.
        death.die(true);
        Assert.Equal(0, EffectLibrary.effectCount);
        death.die();
        death.die();
        death.die();
        var shown = Object.FindObjectsOfType<EffectLimiter>();
        // Three deaths with maxCount 1 leave two EffectLimiter objects, the second placed at the
        // death's position.
        Assert.Equal(2, shown.Length);
        Assert.True(Vector3.one == shown[1].transform.position);
        // Passing true gets an object even at the cap, which raises effectCount to 2.
        Assert.NotNull(EffectLibrary.getObject("MonitorEffect", Vector3.zero, true));
        Assert.Equal(2, EffectLibrary.effectCount);

        Object.Destroy(shown[0].gameObject);
        Host.Frame();
        // Destroying one effect drops the count after a frame, and a normal request succeeds
        // again.
        Assert.Equal(1, EffectLibrary.effectCount);
        Assert.NotNull(EffectLibrary.getObject("MonitorEffect", Vector3.zero));
    }

    [Fact]
    public void ACleanerStartedBeforeAnythingIsPooledLetsAReloadThroughAndStillReturnsHiddenPieces()
    {
        ValvorioGame game = Scene.Menu(GameState.preGameState);
        // The cleaner starts on the pre-game menu, before anything has been pooled.
        new GameObject("Cleaner").AddComponent<PooledObjectCleaner>();
        Host.Frame();
        ValvorioGame.goToState(GameState.optionsState, true, true);
        // The options state is still reached with the cleaner present.
        Assert.Same(GameState.optionsState, game.currentState);

        var piece = new GameObject("Piece");
        piece.transform.Child<MeshRenderer>("Mesh").enabled = false;
        PooledObjectCleaner.Add(piece);
        Host.Frame();
        // A piece whose mesh renderer is off is deactivated by the cleaner one frame after being
        // added.
        Assert.False(piece.activeSelf);
    }

    [Fact]
    public void ALibraryAndACleanerMadeAgainAfterTheRoundsObjectsAreGoneWorkOnTheirOwnPoolsOnly()
    {
        Combat.Round();
        // The round's GameModule and BreakPool are destroyed, and a frame passes, before new
        // instances are made.
        Object.Destroy(GameModule.instance.gameObject);
        Object.Destroy(GameObject.Find("BreakPool"));
        Host.Frame();

        var library = new GameObject("Effects").AddComponent<EffectLibrary>();
        EffectLibrary.emitPooled("Nuke", Vector3.one);
        // The new library must lend its own pooled effect, activated at the emitted position.
        Assert.Contains(library.GetComponentsInChildren<PooledEffectObject>(), e => e.gameObject.activeSelf && e.transform.position == Vector3.one);

        new GameObject("Cleaner").AddComponent<PooledObjectCleaner>();
        GameObject[] pieces = Enumerable.Range(0, 5).Select(i => new GameObject("Piece")).ToArray();
        foreach (GameObject piece in pieces)
        {
            piece.transform.Child<MeshRenderer>("Mesh").enabled = false;
            PooledObjectCleaner.Add(piece);
        }
        Host.Frame();
        // The new cleaner deactivates all five hidden pieces in a single frame.
        Assert.All(pieces, piece => Assert.False(piece.activeSelf));
    }
}
