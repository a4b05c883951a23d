/*
 * Builds three of the level's small components by hand on bare objects inside a loaded LevelOne
 * and checks each in turn. The first is a spawner that makes one object per wave. The second is a
 * slowdown pickup that shows a black hole at the origin until it goes away along with the pickup.
 * The third is a piece of junk that is removed soon after touching the terrain.
 */
using UnityEngine;
using Xunit;

public class ComponentTests : GameTest
{
    [Fact]
    public void PlacedComponentsSpawnOncePerWaveShowTheBlackHoleAndLand()
    {
        Load("LevelOne");
        BaseObject spawner = new GameObject("spawner").AddComponent<BaseObject>();
        spawner.spawnPoints = new[] { new GameObject("left").transform, new GameObject("right").transform };
        spawner.spawnPoints[1].position = new Vector3(2f, 6f, 0f);
        spawner.objectPrefab = new GameObject("junk");
        spawner.setTimeToSpawn(Time.time);
        spawner.spawnRate();
        // A second call at the same moment adds nothing, and a call 1.05 s later adds the second
        // junk.
        spawner.spawnRate();
        Assert.Equal(1, Count("junk"));
        Wait(1.05f);
        spawner.spawnRate();
        Assert.Equal(2, Count("junk"));

        GameObject pickup = new GameObject("slowdown");
        pickup.AddComponent<SpriteRenderer>();
        pickup.AddComponent<Collider2D>().isTrigger = true;
        slowdownPowerups slowdown = pickup.AddComponent<slowdownPowerups>();
        slowdown.slowDown = new GameObject("blackHole");
        slowdown.burger = slowdown.bigBurger = new GameObject("burgerModel");
        Commands.Hit("slowdown", "Player");
        Assert.Equal(Vector3.zero, Active("blackHole(Clone)").transform.position);
        Wait(15.05f);
        Assert.Equal(0, Count("blackHole"));
        Assert.False(pickup);
        Assert.Contains("IM HEREEE", Printed);

        GameObject junk = new GameObject("testU");
        junk.AddComponent<Collider2D>();
        junk.AddComponent<testU>();
        Commands.Hit("testU", "Terrain");
        Wait(0.05f);
        Assert.False(junk);
    }
}
