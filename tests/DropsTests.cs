/*
 * Checks drops from broken props and the pickups they lead to: coins and power-ups spawned on
 * counted prop deaths, what each collectable does when touched, the per-room coin budget and its
 * reserve in CoinManager, and the coin magnet. Pickup builds a collectable laid out like the
 * prefabs. Collect hands it to the player's CoinCollector as a trigger entry, so the collection
 * path runs without any physics contact.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class DropsTests : GameTest
{
    /// <summary>A pickup with its renderer and a trigger box, as the collectable prefabs have it.</summary>
    static CollectableItem Pickup(Type kind, GameObject go = null)
    {
        // When go is given it is normally a prefab registered through Host.NewPrefab, so spawners
        // can load it by name.
        go = go ?? new GameObject(kind.Name);
        go.AddComponent<Rigidbody>();
        go.AddComponent<BoxCollider>().isTrigger = true;
        var item = (CollectableItem)go.AddComponent(kind);
        // Only power-ups get a MeshRenderer, placed in their m_renderer field.
        if (item is PowerUpItem) item.Set("m_renderer", go.AddComponent<MeshRenderer>());
        return item;
    }

    static void Collect(CollectableItem item)
    {
        // A CoinCollector is added to the player only if it has none.
        GameObject player = PlayerCharacter.playerTransform.gameObject;
        (player.GetComponent<CoinCollector>() ?? player.AddComponent<CoinCollector>()).SendMessage("OnTriggerEnter", item.GetComponent<Collider>());
    }

    static int Coins { get { return PlayerGameData.activeInstance.coinWallet.coins; } }

    [Fact]
    public void BrokenPropsDropACoinAndAPowerUpAtTheirCountsAndThePowerUpIsCollected()
    {
        // The coin prefab and all five power-up prefabs are registered before the round boots.
        Pickup(typeof(CollectableBouncyCoin), Host.NewPrefab("CollectableCoin"));
        foreach (var kind in new[] { ("Time", typeof(CollectableBonusTime)), ("ize", typeof(CollectableDoubleSize)), ("Speed", typeof(CollectableDoubleSpeed)),
            ("Disco", typeof(CollectableDisco)), ("StarMode", typeof(CollectableStarmode)) })
            Pickup(kind.Item2, Host.NewPrefab("CollectablePowerUp" + kind.Item1));
        Combat.Round();
        var prop = new GameObject("Prop").AddComponent<BaseProp>();
        // The spawner's next coin and power-up counts are read from its static fields. The loops
        // below rely on the coin coming first.
        int coinAt = (int)Combat.Static<BouncyPowerupSpawner>("nextCoinIn"), powerUpAt = (int)Combat.Static<BouncyPowerupSpawner>("nextIn");

        for (int i = 1; i < coinAt; i++) prop.die();
        Assert.Empty(Object.FindObjectsOfType<CollectableBouncyCoin>());
        // The death numbered coinAt is the first one to drop a coin.
        prop.die();
        Assert.Single(Object.FindObjectsOfType<CollectableBouncyCoin>());
        for (int i = coinAt + 1; i < powerUpAt; i++) prop.die();
        Assert.Empty(Object.FindObjectsOfType<PowerUpItem>());
        prop.die();
        PowerUpItem powerUp = Assert.Single(Object.FindObjectsOfType<PowerUpItem>());
        // The prop sits at the origin, so the power-up appears one unit above it.
        Assert.True(Vector3.up == powerUp.transform.position);
        Assert.InRange(powerUp.GetComponent<Rigidbody>().velocity.magnitude, 28f, 32f);
        Host.RunSeconds(1.6f);
        // After 1.6 seconds the power-up has moved to layer 18.
        Assert.Equal(18, powerUp.gameObject.layer);

        Collect(powerUp);
        Host.Frame();
        Assert.True(powerUp == null);
        // Only one of the five power-ups is in play, so any of them counts as started.
        Assert.True(PowerupFreeze.isTimeFreezed() || SuperSize.isEnabled || PowerupSpeed.isEnabled || Frenzy.isInFrenzy() || PowerupStarmode.isEnabled);
    }

    [Fact]
    public void EachPickupStartsItsPowerUpOrPaysItsCoinsAndGoesAway()
    {
        Combat.Round();
        // The Bolt weapon prefab is registered so the super weapon pickup has something to load.
        Combat.WeaponPrefab(WeaponID.Bolt);
        var checks = new (CollectableItem, Func<bool>)[]
        {
            (Pickup(typeof(CollectableBonusTime)), PowerupFreeze.isTimeFreezed),
            (Pickup(typeof(CollectableDoubleSize)), () => SuperSize.isEnabled),
            (Pickup(typeof(CollectableDoubleSpeed)), () => PowerupSpeed.isEnabled),
            (Pickup(typeof(CollectableDisco)), Frenzy.isInFrenzy),
            (Pickup(typeof(CollectableStarmode)), () => PowerupStarmode.isEnabled),
            (Pickup(typeof(CollectableSuperWeapon)).Set("weaponID", WeaponID.Bolt), () => PowerupSuperWeapon.isEnabled),
            (Pickup(typeof(CollectableLargeCoin)), () => Coins == 1),
            (Pickup(typeof(CollectableBouncyCoin)).Set("coinValue", 5), () => Coins == 6),
        };
        var pooled = Pickup(typeof(CollectableBouncyCoin)).Set("coinValue", 10);
        pooled.gameObject.AddComponent<ReturnToPoolTimed>();
        // One frame lets the new components start before anything is collected.
        Host.Frame();

        foreach (var (item, started) in checks)
        {
            Assert.False(started());
            Collect(item);
            Assert.True(started());
            Host.Frame();
            Assert.True(item == null);
        }
        Collect(pooled);
        Host.Frame();
        // Coins add up from 0: large coin 1, then 5 more to 6, then the pooled 10 to 16.
        Assert.Equal(16, Coins);
        // A collectable with ReturnToPoolTimed is deactivated rather than destroyed.
        Assert.False(pooled.gameObject.activeSelf);
    }

    [Fact]
    public void BrokenPropsGiveEachRoomUpToTenCoinsAndUnusedOnesDrainOnlyOnceTheReserveFloods()
    {
        Combat.Round();
        var breaking = new GameObject("Broken").AddComponent<PropPiecesDeath>().Set("pieces", new DeathPiece[0]);
        Func<Room> enterNext = () =>
        {
            // The highest room number is the newest room, and activate enters it.
            Room next = Object.FindObjectsOfType<Room>().OrderBy(r => r.roomNumber).Last();
            next.activate();
            return next;
        };
        Action<Room, int, int> breakMany = (room, coins, reserve) =>
        {
            // 200 deaths go well past the budget, so each room ends up at its cap.
            for (int i = 0; i < 200; i++) breaking.die();
            Assert.Equal(coins, room.coinsSpawned);
            Assert.Equal(reserve, (int)Combat.Static<CoinManager>("reserve"));
        };

        for (int i = 0; i < 20; i++) breaking.die(true); // a visual-only death (a room cleared away) gives none
        Assert.Equal(0, Room.getLatestRoom().coinsSpawned);
        breaking.transform.position = new Vector3(2f, 0f, 5f);
        breakMany(Room.getLatestRoom(), 10, 0);
        // Each coin the budget allows appears one unit above the broken object.
        Assert.Equal(10, Object.FindObjectsOfType<CollectableBouncyCoin>().Count(c => c.transform.position == new Vector3(2f, 1f, 5f)));
        // This room is entered but nothing is broken in it.
        enterNext();
        // With one room skipped, reserve reads 10 while this room still gets its 10 coins.
        breakMany(enterNext(), 10, 10);
        enterNext();
        // After a second skipped room, reserve reads 0.
        breakMany(enterNext(), 10, 0);
    }

    [Fact]
    public void TheMagnetPullsCoinsInReachOnceAndLetsGoOfHiddenOnes()
    {
        var magnet = new GameObject("Player", typeof(CoinMagnet), typeof(CoinMagnetCoinCast)).GetComponent<CoinMagnet>();
        Func<float, Rigidbody> coin = x =>
        {
            // Coins start on layer 23; a pulled coin changes to layer 18.
            var go = new GameObject("Coin") { layer = 23 };
            go.transform.position = new Vector3(x, 2f, 0f);
            Physics.HostWorld.Add(go.AddComponent<SphereCollider>());
            return go.AddComponent<Rigidbody>();
        };
        Rigidbody near = coin(4f), far = coin(7f);

        Host.RunSeconds(0.5f);
        Assert.Equal(18, near.gameObject.layer);
        Assert.False(near.useGravity);
        // The magnet sits at the origin, so a coin pulled from x = 4 moves towards negative x.
        Assert.True(near.velocity.x < 0f);
        Assert.Equal(23, far.gameObject.layer);
        // At x = 7 the coin is out of reach, so it is left alone with gravity on and no velocity.
        Assert.True(far.useGravity && far.velocity == Vector3.zero);
        Assert.Equal(1, magnet.count);

        near.gameObject.SetActive(false);
        Host.RunFrames(3);
        // Deactivating the pulled coin drops the count within three frames.
        Assert.Equal(0, magnet.count);
    }
}
