using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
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
        effects.items = new GameAudioItem[(int)AudioID.ExplosiveEnemyDamageTaken];
        effects.items[(int)AudioID.ExplosiveEnemyDamageTaken - 1] = sound;
        effects.load();
        audio.Set("m_instance", audio).Set("audioEffects", effects);

        var parts = new GameObject("Parts");
        parts.SetActive(false);
        var enemy = new GameObject("ExplosiveEnemy");
        enemy.SetActive(false);
        var health = enemy.AddComponent<EnemyHealth>();
        enemy.AddComponent<ExplosiveEnemyMovement>().Set("health", health)
            .Set("enemy", parts.AddComponent<BaseEnemy>()).Set("enemyExplosion", parts.AddComponent<EnemyExplosion>());
        enemy.SetActive(true);

        health.changeHealthBy(-1, true);

        Assert.Equal(1, sound.plays);
    }
}
