/*
 * Drives enemy behaviour through whole rounds. Enemy builds an enemy prefab from components and
 * links them to each other by field name. Round registers that prefab for a movement type, starts
 * a combat round and puts the player on layer 10. Spawn instantiates a loaded prefab at an offset
 * from the player. Tests then advance time through Host and assert on alert counts, health,
 * positions, materials, sounds and the game state. Spawn reads the static player field, which only
 * Round sets, so every test that spawns calls Round first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    /// <summary>
    /// Written by Round from PlayerCharacter.playerTransform. Spawn places enemies relative to its
    /// position.
    /// </summary>
    static Transform player;

    /// <summary>An enemy prefab wired as the game's: body, health, movement, alert and, for chasers, an attack.</summary>
    static GameObject Enemy(string path, System.Type movement)
    {
        // Each Set below writes one private reference by field name, so each name must match a
        // field of that component. The components are linked only through these calls.
        GameObject go = Scene.Prefab(path, typeof(CharacterController), typeof(BaseEnemy), typeof(EnemyHealth), movement, typeof(EnemyAlert));
        go.layer = 14;
        var body = go.GetComponent<CharacterController>();
        body.HostSetGrounded(true);
        var health = go.GetComponent<EnemyHealth>();
        go.GetComponent<BaseEnemy>().Set("controller", body).Set("healthComponent", health).Set("enemyAlert", go.GetComponent<EnemyAlert>());
        // The non-generic GetComponent is used because the movement type is only known at run
        // time.
        go.GetComponent(movement).Set("health", health).Set("enemy", go.GetComponent<BaseEnemy>()).Set("enemyController", body);
        go.GetComponent<EnemyAlert>().Set("health", health);
        // Explosive enemies get no EnemyAttack. The explosive test wires an EnemyExplosion
        // instead, and its death is reported as BombBot rather than the BullBot set here.
        if (movement != typeof(ExplosiveEnemyMovement))
            go.AddComponent<EnemyAttack>().Set("health", health).Set("caster", go.AddComponent<SphereCaster>()).Set("damageOriginToReport", ValvorioAnalytics.CauseOfDeath.BullBot);
        return go;
    }

    /// <summary>A round with Enemy/Enemy of that movement; the player is on the layer enemies hit (10), in the physics world if hittable.</summary>
    static void Round(System.Type movement, bool hittable = true)
    {
        // A null movement skips building Enemy/Enemy. The explosive and turret tests pass null
        // because they assemble their own prefab before calling Round.
        if (movement != null) Enemy("Enemy/Enemy", movement);
        Combat.Round();
        player = PlayerCharacter.playerTransform;
        player.gameObject.layer = 10;
        // Tests that pass false assert nothing about a catch. The first test passes true and
        // expects a catch to move the game to endGameWaitState.
        if (hittable) Physics.HostWorld.Add(player.GetComponent<CharacterController>());
    }

    /// <summary>
    /// The prefab is placed at the player's position plus (x, 0, z). For example, Spawn(0, -12)
    /// puts an enemy 12 units from the player on the negative z side, level with the player.
    /// </summary>
    static EnemyHealth Spawn(float x, float z, string path = "Enemy/Enemy")
    {
        return ((GameObject)Object.Instantiate(Resources.Load(path), player.position + new Vector3(x, 0f, z), Quaternion.identity)).GetComponent<EnemyHealth>();
    }

    [Fact]
    public void EnemiesFromTheWeightedBagChaseThePlayerAndACatchEndsTheRound()
    {
        Round(typeof(DefaultMovement));

        // Five draws from EnemySpawner, all 6 units from the player on the negative z side. The
        // next assert expects exactly two Enemy, two Enemy2 and one ExplosiveEnemy from these
        // five.
        for (int i = 0; i < 5; i++) EnemySpawner.spawnEnemy(player.position - new Vector3(0f, 0f, 6f));
        var names = Object.FindObjectsOfType<GameObject>().Select(g => g.name).ToList();
        // Instances are counted by the (Clone) suffix on their names. The counts come out in the
        // order of the names array and are compared with {2, 2, 1}.
        Assert.Equal(new[] { 2, 2, 1 }, new[] { "Enemy", "Enemy2", "ExplosiveEnemy" }.Select(n => names.Count(m => m == n + "(Clone)")));
        var enemy = Object.FindObjectOfType<BaseEnemy>().transform;
        // At 0.6 s two enemies are alerting and no catch has happened yet, because the state is
        // still playGameState.
        Host.RunSeconds(0.6f);
        Assert.Equal(2, EnemyAlert.alertingCount);
        Assert.Same(GameState.playGameState, ValvorioGame.Instance.currentState);

        Host.RunSeconds(1.5f);
        // After 2.1 s in total, the first BaseEnemy found is within 2 units of the player. The
        // catch has ended the round with BullBot as the cause, the cause EnemyAttack was given in
        // Enemy.
        Assert.True(Vector3.Distance(enemy.position, player.position) < 2f);
        Assert.Same(GameState.endGameWaitState, ValvorioGame.Instance.currentState);
        Assert.Equal(ValvorioAnalytics.CauseOfDeath.BullBot, ValvorioAnalytics.latestCauseOfDeath);
    }

    [Fact]
    public void AHitStunsAnEnemyOutOfItsAlertUntilItHeals()
    {
        Round(typeof(DefaultMovement), false);
        var hit = Spawn(0f, -12f);
        var other = Spawn(4f, -12f);
        int damage = 0;
        // damageTaken reports the signed change in health, so a 40-point hit arrives as -40.
        hit.damageTaken += d => damage = d;
        Host.RunSeconds(0.6f);
        Assert.Equal(2, EnemyAlert.alertingCount);

        // Health goes from 100 to 60 after this hit. One frame later the hit enemy has stopped
        // alerting and only the other still counts.
        hit.changeHealthBy(-40, true);
        Host.Frame();
        Assert.Equal(-40, damage);
        Assert.Equal(60, hit.currentHealth);
        Assert.Equal(1, EnemyAlert.alertingCount);
        // harmed is still true 0.8 s after the hit and false by 1.2 s, so the stun ends somewhere
        // in between. The enemy's alert returns with it.
        Host.RunSeconds(0.8f);
        Assert.True(hit.harmed);
        Host.RunSeconds(0.4f);
        Assert.False(hit.harmed);
        Assert.Equal(2, EnemyAlert.alertingCount);

        // Destroying an alerting enemy lowers alertingCount on the next frame, so the count
        // follows the enemies that are alive.
        Object.Destroy(other.gameObject);
        Host.Frame();
        Assert.Equal(1, EnemyAlert.alertingCount);
    }

    [Fact]
    public void InFrenzyEnemiesStandHarmlessAndDieInOneHitThatCountsAsAKill()
    {
        Round(typeof(DefaultMovement));
        int kills = 0;
        // The event is static, so the handler is subscribed before spawning. It counts each player
        // kill raised in this test.
        EnemyHealth.enemyKilledByPlayerEvent += () => kills++;
        var enemy = Spawn(0f, -3f);
        var other = Spawn(0f, 3f);
        // Frenzy starts before any time passes. Over 2 s the enemy does not move at all, and the
        // round stays in playGameState even though the player is hittable.
        Frenzy.ForceFrenzyEnter();
        Vector3 at = enemy.transform.position;
        Host.RunSeconds(2f);
        Assert.True(at == enemy.transform.position);
        Assert.Same(GameState.playGameState, ValvorioGame.Instance.currentState);

        // A 1-point hit kills in frenzy, and die(true) kills the other enemy. kills still ends at
        // 1, so only the hit adds a kill here.
        enemy.changeHealthBy(-1, true);
        other.die(true);
        Assert.False(enemy.isAlive || other.isAlive);
        Assert.Equal(1, kills);
    }

    [Fact]
    public void ASpeedyEnemyTurnsToFaceThePlayerBeforeItCharges()
    {
        Round(typeof(SpeedyMovement), false);
        var enemy = Spawn(0f, 8f).transform;
        Vector3 at = enemy.position;
        // The enemy starts 8 units from the player. At 1.15 s it has not moved and still faces
        // more than 8 degrees off the player. By 1.75 s it faces within 8 degrees and has closed
        // to under 6 units.
        Host.RunSeconds(1.15f);
        Assert.True(at == enemy.position);
        Assert.True(Vector3.Angle(enemy.forward, player.position - enemy.position) > 8f);
        Host.RunSeconds(0.6f);
        Assert.True(Vector3.Angle(enemy.forward, player.position - enemy.position) < 8f);
        Assert.True(Vector3.Distance(enemy.position, player.position) < 6f);
    }

    [Fact]
    public void AHitExplosiveEnemyBlowsUpAfterItsFuseAndKillsThePlayerInRange()
    {
        // The explosive prefab is built before Round(null), which then only starts the round and
        // leaves this wiring alone.
        GameObject prefab = Enemy("Enemy/ExplosiveEnemy", typeof(ExplosiveEnemyMovement));
        var anim = prefab.AddComponent<ExplosiveEnemyAnimation>();
        // Scale rises linearly from 1 at time 0 to 2 at time 1. The later check that localScale.x
        // is above 1.8 therefore means the animation is near its end.
        anim.scaleCurve = AnimationCurve.Linear(0f, 1f, 1f, 2f);
        var explosion = prefab.transform.Child<EnemyExplosion>("Explosion");
        // The test reads this particle system's emission flag to tell whether the explosion has
        // played.
        var particles = explosion.gameObject.AddComponent<ParticleSystem>();
        var emission = particles.emission;
        emission.enabled = false; // until it explodes
        explosion.Set("enemyHealth", prefab.GetComponent<EnemyHealth>()).Set("explosion", particles).Set("enemyAnim", anim).Set("alert", prefab.GetComponent<EnemyAlert>());
        prefab.GetComponent<ExplosiveEnemyMovement>().Set("enemyExplosion", explosion);
        Scene.Prefab("Effects/Effectlibrary/Explosion3");
        Round(null);
        int kills = 0;
        EnemyHealth.enemyKilledByPlayerEvent += () => kills++;
        var enemy = Spawn(0f, -8f, "Enemy/ExplosiveEnemy");
        // The emission is read again from the spawned instance, because the earlier one belongs to
        // the prefab's particle system.
        emission = enemy.GetComponentInChildren<ParticleSystem>(true).emission;
        Host.RunSeconds(0.6f);
        Assert.Equal(1, EnemyAlert.alertingCount);

        // The fuse timeline after this hit is as follows. At 1.4 s the enemy has swelled past 1.8
        // but emits nothing. At 1.6 s emission is on, the alert is gone and the round continues.
        // By 3.1 s the enemy is destroyed and the round has ended as a BombBot death.
        enemy.changeHealthBy(-10, true);
        Host.RunSeconds(1.4f);
        Assert.False(emission.enabled);
        Assert.True(enemy.transform.localScale.x > 1.8f);
        Host.RunSeconds(0.2f);
        Assert.True(emission.enabled);
        Assert.Equal(0, EnemyAlert.alertingCount);
        Assert.Same(GameState.playGameState, ValvorioGame.Instance.currentState);

        Host.RunSeconds(1.5f);
        // Unity's overloaded == makes a destroyed object compare equal to null, so this checks
        // that the enemy was removed.
        Assert.True(enemy == null);
        // The explosion is not counted as a player kill, even though the player's hit set it off.
        Assert.Equal(0, kills);
        Assert.Same(GameState.endGameWaitState, ValvorioGame.Instance.currentState);
        Assert.Equal(ValvorioAnalytics.CauseOfDeath.BombBot, ValvorioAnalytics.latestCauseOfDeath);
    }

    [Fact]
    public void AnEnemyWithoutMovementStillAlerts()
    {
        // This prefab has no movement component, and BaseEnemy gets only health and alert wired,
        // yet alerting is expected to work.
        GameObject prefab = Scene.Prefab("Enemy/Turret", typeof(CharacterController), typeof(BaseEnemy), typeof(EnemyHealth), typeof(EnemyAlert));
        var health = prefab.GetComponent<EnemyHealth>();
        prefab.GetComponent<BaseEnemy>().Set("healthComponent", health).Set("enemyAlert", prefab.GetComponent<EnemyAlert>());
        prefab.GetComponent<EnemyAlert>().Set("health", health);
        Round(null, false);
        Spawn(0f, -8f, "Enemy/Turret");
        Host.RunSeconds(0.6f);
        Assert.Equal(1, EnemyAlert.alertingCount);
    }

    [Fact]
    public void AnEnemyGetsItsOwnMaterialBackAfterOverlappingStarModeAndFrenzy()
    {
        Round(typeof(DefaultMovement), false);
        var renderer = Spawn(0f, -12f).gameObject.AddComponent<MeshRenderer>();
        // A separate material instance lets reference identity tell the enemy's own material apart
        // from the shared one.
        var own = new Material(Shader.Find("Enemy"));
        renderer.material = own;
        renderer.gameObject.AddComponent<EnemyMaterialSwapper>().targerRenderer = renderer;
        // Frenzy and star mode overlap here. While both are active the renderer uses
        // EnemyTextureAnimation.sharedMaterial. Six seconds later it is back to own.
        Frenzy.ForceFrenzyEnter();
        PowerupStarmode.StartPowerUp();
        Assert.Same(EnemyTextureAnimation.sharedMaterial, renderer.sharedMaterial);

        Host.RunSeconds(6f);
        Assert.Same(own, renderer.sharedMaterial);
    }

    /// <summary>
    /// Counts Play calls instead of playing anything, so the test can check how often the damage
    /// sound fires.
    /// </summary>
    class CountedSound : GameAudioItem
    {
        public int plays;
        public override void Play() { plays++; }
    }

    [Fact]
    public void ExplosiveEnemyHitPlaysItsSoundOnce()
    {
        var audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        var effects = audio.Child<EffectAudioGroup>("Effect");
        var sound = effects.Child<CountedSound>("DamageTaken");
        // The array's length is the id's value, and the sound goes in its last slot. For an id of
        // n, the array has n slots and the sound sits at index n - 1.
        effects.items = new GameAudioItem[(int)AudioID.ExplosiveEnemyDamageTaken];
        effects.items[(int)AudioID.ExplosiveEnemyDamageTaken - 1] = sound;
        effects.load();
        // Pointing m_instance at this object lets AudioManager's lookups reach it without a scene.
        audio.Set("m_instance", audio).Set("audioEffects", effects);

        var parts = new GameObject("Parts");
        // Components added to an inactive GameObject run no enable-time code until it is
        // activated. Only the enemy is activated later, and parts stays inactive.
        parts.SetActive(false);
        var enemy = new GameObject("ExplosiveEnemy");
        enemy.SetActive(false);
        var health = enemy.AddComponent<EnemyHealth>();
        enemy.AddComponent<ExplosiveEnemyMovement>().Set("health", health)
            .Set("enemy", parts.AddComponent<BaseEnemy>()).Set("enemyExplosion", parts.AddComponent<EnemyExplosion>());
        enemy.SetActive(true);

        // This single 1-point hit must play the damage sound exactly once.
        health.changeHealthBy(-1, true);

        Assert.Equal(1, sound.plays);
    }
}
