using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Static pools of spawned objects that SpawnZombie reuses instead of instantiating again.
/// </summary>
public class ReuseGameObject : MonoBehaviour {
	public static List<GameObject> listBulletPlayer;
	public static List<GameObject> listBulletEnemy;
	public static List<GameObject> listGenade;
	public static List<GameObject> listZombieGreen;
	public static List<GameObject> listZombieSolider;
	public static List<GameObject> listZombieMelty;
	/// <summary>
	/// SpawnBoss keeps the first boss of each kind here, so later waves reuse it.
	/// </summary>
	public static GameObject bossGreen;
	public static GameObject bossHires;
	public static GameObject bossSkeleton;

	// Use this for initialization
	void Start () {
		// Pools are recreated in Start, so every scene load starts with empty lists.
		listBulletPlayer = new List<GameObject>();
		listBulletEnemy = new List<GameObject> ();
		listGenade = new List<GameObject> ();
		listZombieGreen = new List<GameObject> ();
		listZombieSolider = new List<GameObject> ();
		listZombieMelty = new List<GameObject> ();
	}
}
