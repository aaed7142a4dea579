using UnityEngine;

/// <summary>
/// Fills a shuffle bag with three enemy prefabs loaded from Resources, with 2, 2 and 1 as the
/// second argument to Add. spawnEnemy instantiates whatever the bag returns next at the given point
/// with no rotation. oneTimeInitialization must run before spawnEnemy, since the bag starts null.
/// </summary>
public static class EnemySpawner
{
	public static bool spawnEnemies = false;
	public static int nextEnemyRoom = 0;
	static ShuffleBag<GameObject> enemies = null;


	public static void oneTimeInitialization()
	{
		enemies = new ShuffleBag<GameObject>(20);
		enemies.Add(Resources.Load("Enemy/Enemy") as GameObject, 2);
		enemies.Add(Resources.Load("Enemy/Enemy2") as GameObject, 2);
		enemies.Add(Resources.Load("Enemy/ExplosiveEnemy") as GameObject, 1);
		enemies.shuffleAll();
	}


	public static void setEnemiesAllowed(bool enemiesAllowed)
	{
		spawnEnemies = enemiesAllowed;
	}

	public static void spawnEnemy(Vector3 _point)
	{
		GameObject.Instantiate(enemies.getNext(), _point, Quaternion.identity);
	}
}
