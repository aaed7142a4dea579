using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    /// <summary>An enemy prefab as the game's have it: body, health, movement, alert and (for a chaser) attack, wired as serialized.</summary>
    static GameObject EnemyPrefab(string path, System.Type movement)
    {
        GameObject go = Scene.Prefab(path, typeof(CharacterController), typeof(BaseEnemy), typeof(EnemyHealth), movement, typeof(EnemyAlert));
        go.layer = 14;
        go.GetComponent<CharacterController>().HostSetGrounded(true);
        var health = go.GetComponent<EnemyHealth>();
        go.GetComponent<BaseEnemy>().Set("controller", go.GetComponent<CharacterController>()).Set("healthComponent", health).Set("enemyAlert", go.GetComponent<EnemyAlert>());
        go.GetComponent(movement).Set("health", health).Set("enemy", go.GetComponent<BaseEnemy>()).Set("enemyController", go.GetComponent<CharacterController>());
        go.GetComponent<EnemyAlert>().Set("health", health);
        if (movement != typeof(ExplosiveEnemyMovement))
            go.AddComponent<EnemyAttack>().Set("health", health).Set("caster", go.AddComponent<SphereCaster>()).Set("damageOriginToReport", ValvorioAnalytics.CauseOfDeath.BullBot);
        return go;
    }

    static Transform player;

    /// <summary>Boots into a round with the player on the layer enemies attack (10), in the physics world when it can be hit.</summary>
    static void Round(bool hittable = true)
    {
        Scene.Boot();
        Host.RunFrames(30);
        player = PlayerCharacter.playerTransform;
        player.gameObject.layer = 10;
        if (hittable) Physics.HostWorld.Add(player.GetComponent<CharacterController>());
    }

    static EnemyHealth Spawn(string path, Vector3 offset)
    {
        return ((GameObject)Object.Instantiate(Resources.Load(path), player.position + offset, Quaternion.identity)).GetComponent<EnemyHealth>();
    }

    [Fact]
    public void EnemiesFromTheWeightedBagChaseThePlayerAndACatchEndsTheRound()
    {
        EnemyPrefab("Enemy/Enemy", typeof(DefaultMovement));
        Round();

        for (int i = 0; i < 5; i++) EnemySpawner.spawnEnemy(player.position - new Vector3(0f, 0f, 6f));
        var names = Object.FindObjectsOfType<GameObject>().Select(g => g.name).ToList();
        Assert.Equal(2, names.Count(n => n == "Enemy(Clone)"));
        Assert.Equal(2, names.Count(n => n == "Enemy2(Clone)"));
        Assert.Equal(1, names.Count(n => n == "ExplosiveEnemy(Clone)"));
        var enemy = Object.FindObjectOfType<BaseEnemy>().transform;
        Host.RunSeconds(0.6f);
        Assert.Equal(2, EnemyAlert.alertingCount);
        Assert.Same(GameState.playGameState, ValvorioGame.Instance.currentState);

        Host.RunSeconds(1.5f);
        Assert.True(Vector3.Distance(enemy.position, player.position) < 2f);
        Assert.Same(GameState.endGameWaitState, ValvorioGame.Instance.currentState);
        Assert.Equal(ValvorioAnalytics.CauseOfDeath.BullBot, ValvorioAnalytics.latestCauseOfDeath);
    }

    [Fact]
    public void AHitStunsAnEnemyOutOfItsAlertUntilItHeals()
    {
        EnemyPrefab("Enemy/Enemy", typeof(DefaultMovement));
        Round(false);
        var hit = Spawn("Enemy/Enemy", new Vector3(0f, 0f, -12f));
        var other = Spawn("Enemy/Enemy", new Vector3(4f, 0f, -12f));
        int damage = 0;
        hit.damageTaken += d => damage = d;
        Host.RunSeconds(0.6f);
        Assert.Equal(2, EnemyAlert.alertingCount);

        hit.changeHealthBy(-40, true);
        Host.Frame();
        Assert.Equal(-40, damage);
        Assert.Equal(60, hit.currentHealth);
        Assert.Equal(1, EnemyAlert.alertingCount);
        Host.RunSeconds(0.8f);
        Assert.True(hit.harmed);
        Host.RunSeconds(0.4f);
        Assert.False(hit.harmed);
        Assert.Equal(2, EnemyAlert.alertingCount);

        Object.Destroy(other.gameObject);
        Host.Frame();
        Assert.Equal(1, EnemyAlert.alertingCount);
    }

    [Fact]
    public void InFrenzyEnemiesStandHarmlessAndDieInOneHitThatCountsAsAKill()
    {
        EnemyPrefab("Enemy/Enemy", typeof(DefaultMovement));
        Round();
        int kills = 0;
        EnemyHealth.enemyKilledByPlayerEvent += () => kills++;
        var enemy = Spawn("Enemy/Enemy", new Vector3(0f, 0f, -3f));
        var other = Spawn("Enemy/Enemy", new Vector3(0f, 0f, 3f));
        Frenzy.ForceFrenzyEnter();
        Vector3 at = enemy.transform.position;
        Host.RunSeconds(2f);
        Assert.True(at == enemy.transform.position);
        Assert.Same(GameState.playGameState, ValvorioGame.Instance.currentState);

        enemy.changeHealthBy(-1, true);
        other.die(true);
        Assert.False(enemy.isAlive || other.isAlive);
        Assert.Equal(1, kills);
    }

    [Fact]
    public void ASpeedyEnemyTurnsToFaceThePlayerBeforeItCharges()
    {
        EnemyPrefab("Enemy/Enemy", typeof(SpeedyMovement));
        Round(false);
        var enemy = Spawn("Enemy/Enemy", new Vector3(0f, 0f, 8f)).transform;
        Vector3 at = enemy.position;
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
        GameObject prefab = EnemyPrefab("Enemy/ExplosiveEnemy", typeof(ExplosiveEnemyMovement));
        var anim = prefab.AddComponent<ExplosiveEnemyAnimation>();
        anim.scaleCurve = AnimationCurve.Linear(0f, 1f, 1f, 2f);
        var explosion = prefab.transform.Child<EnemyExplosion>("Explosion");
        var particles = explosion.gameObject.AddComponent<ParticleSystem>();
        var off = particles.emission;
        off.enabled = false;
        explosion.Set("enemyHealth", prefab.GetComponent<EnemyHealth>()).Set("explosion", particles).Set("enemyAnim", anim).Set("alert", prefab.GetComponent<EnemyAlert>());
        prefab.GetComponent<ExplosiveEnemyMovement>().Set("enemyExplosion", explosion);
        Scene.Prefab("Effects/Effectlibrary/Explosion3");
        Round();
        int kills = 0;
        EnemyHealth.enemyKilledByPlayerEvent += () => kills++;
        var enemy = Spawn("Enemy/ExplosiveEnemy", new Vector3(0f, 0f, -8f));
        var emission = enemy.GetComponentInChildren<ParticleSystem>(true).emission;
        Host.RunSeconds(0.6f);
        Assert.Equal(1, EnemyAlert.alertingCount);

        enemy.changeHealthBy(-10, true);
        Host.RunSeconds(1.4f);
        Assert.False(emission.enabled);
        Assert.True(enemy.transform.localScale.x > 1.8f);
        Host.RunSeconds(0.2f);
        Assert.True(emission.enabled);
        Assert.Equal(0, EnemyAlert.alertingCount);
        Assert.Same(GameState.playGameState, ValvorioGame.Instance.currentState);

        Host.RunSeconds(1.5f);
        Assert.True(enemy == null);
        Assert.Equal(0, kills);
        Assert.Same(GameState.endGameWaitState, ValvorioGame.Instance.currentState);
        Assert.Equal(ValvorioAnalytics.CauseOfDeath.BombBot, ValvorioAnalytics.latestCauseOfDeath);
    }
}
