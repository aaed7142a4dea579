using UnityEngine;
using Xunit;

public class DropsTests : GameTest
{
    [Fact]
    public void BrokenObjectsSpawnCoinsAboveThem()
    {
        Scene.Prefab<CollectableBouncyCoin>("CollectableCoin");
        var hidden = new GameObject("Room");
        hidden.SetActive(false);
        var room = hidden.AddComponent<Room>();
        room.setCoinSpawnMaximumBeforeReserve(10);
        new GameObject("CoinManager").AddComponent<CoinManager>().Set("currentRoom", room);
        var broken = new GameObject("Chair");
        broken.transform.position = new Vector3(2f, 0f, 5f);

        for (int i = 0; i < 100 && room.coinsSpawned == 0; i++) CoinManager.requestCoinSpawn(broken);
        Host.Frame();

        var coin = Object.FindObjectOfType<CollectableBouncyCoin>();
        Assert.NotNull(coin);
        Assert.Equal(new Vector3(2f, 1f, 5f), coin.transform.position);
    }
}
