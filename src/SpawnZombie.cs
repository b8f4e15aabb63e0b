/*
 * Runs the zombie waves. Whenever the shared count currentZombie is at or below zero during play,
 * Update starts a new wave of one boss and a group of normal zombies, picked either at random or
 * as one of three fixed pairs. Spawn waits three seconds, then places the boss and fills the wave
 * up to maxZombiePerWave. Instances are kept in ReuseGameObject and reactivated on later waves
 * instead of being created again. Spawn points are used in turn, and each one moves to the back of
 * the list after use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class SpawnZombie : MonoBehaviour {
	[SerializeField] private GameManager gameManager;
	[SerializeField] private List<Transform> listPointSpawn;
	[SerializeField] private int maxZombiePerWave;
	[SerializeField] private GameObject[] zombieBoss;
	[SerializeField] private GameObject[] zombieNomal;
	[SerializeField] private bool isUseCombo;
	[SerializeField] private GameObject[] comboZombie1;
	[SerializeField] private GameObject[] comboZombie2;
	[SerializeField] private GameObject[] comboZombie3;
	/// <summary>
	/// Update reads this count to decide when to start the next wave.
	/// </summary>
	public static int currentZombie;
	private int wave;

	// Use this for initialization
	void Start () {
		wave = 0;
		currentZombie = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (currentZombie <= 0 && gameManager.isStartGame) {
			if (isUseCombo) {
				CreateZombieCombo ();
			} else {
				CreateZombieRandom ();
			}
		} 
	}
	void CreateZombieRandom()
	{
		int index_boss = 0;
		int index_nomal = 0;
		index_boss = Random.Range (0, zombieBoss.Length);
		index_nomal = Random.Range (0, zombieNomal.Length);
		StartCoroutine (Spawn (zombieBoss [index_boss], zombieNomal [index_nomal]));
	}
	void CreateZombieCombo()
	{
		int index_combo = 0;
		// Each combo array holds the boss at index 0 and the normal zombie at index 1.
		index_combo = Random.Range (0, 3);
		switch(index_combo)
		{
			case 0 :
				StartCoroutine (Spawn (comboZombie1 [0], comboZombie1[1]));
				break;
			case 1 :
				StartCoroutine (Spawn (comboZombie2 [0], comboZombie2[1]));
				break;
			case 2 :
				StartCoroutine (Spawn (comboZombie3 [0], comboZombie3[1]));
				break;
		}
	}
	IEnumerator Spawn(GameObject zombieBoss , GameObject zombieChild)
	{
		
		// Setting the count to 1 before the wait counts the boss, and it stops Update from
		// starting more waves during the three seconds.
		currentZombie = 1;
    yield return new WaitForSeconds(3);
		// Prefab names decide which ReuseGameObject slot holds the instance. A name that matches
		// none of these spawns nothing for that part.
		if (zombieBoss.name == "Boss_Zombie_Green") 
		{
			SpawnBoss (ref ReuseGameObject.bossGreen, zombieBoss);
		} 
		else if (zombieBoss.name == "Boss_Zombie_Hires") 
		{
			SpawnBoss (ref ReuseGameObject.bossHires, zombieBoss);
		}
		else if (zombieBoss.name == "Boss_Zombie_Skeleton") 
		{
            SpawnBoss (ref ReuseGameObject.bossSkeleton, zombieBoss);
		}

		// child
		if (zombieChild.name == "ZombieGreen") {
			SpawnChild (ReuseGameObject.listZombieGreen, zombieChild);
		} else if (zombieChild.name == "ZombieMelty") {
			SpawnChild (ReuseGameObject.listZombieMelty, zombieChild);
		} else if (zombieChild.name == "ZombieSolider") {
			SpawnChild (ReuseGameObject.listZombieSolider, zombieChild);
		}
	}

	void SpawnChild(List<GameObject> listChild, GameObject zombieChild)
	{
		if (listChild.Count == 0) {
			// With the count at 1 after the boss, this creates maxZombiePerWave − 1 zombies. With
			// a maximum of 5, it creates 4 and leaves the count at 5.
			while (currentZombie < maxZombiePerWave) {
				GameObject game = Instantiate (zombieChild, listPointSpawn [0].position, listPointSpawn [0].rotation);
				// Moving the used point to the end rotates through the spawn points, so
				// consecutive zombies appear at different points.
				listPointSpawn.Add (listPointSpawn [0]);
				listPointSpawn.RemoveAt (0);
				currentZombie++;
				listChild.Add (game);
			}
		} else {
			while (currentZombie < maxZombiePerWave) {
				// Reuse reads the list from index 0, because the count starts at 1. It expects the
				// list to hold maxZombiePerWave − 1 instances from the first wave of this kind.
				listChild[currentZombie - 1].GetComponent<ZombieHealth>().isDie = false;
				listChild[currentZombie - 1].transform.position = listPointSpawn [0].position;
				listChild[currentZombie - 1].transform.rotation = listPointSpawn [0].rotation;
				listChild[currentZombie - 1].SetActive (true);
				listPointSpawn.Add (listPointSpawn [0]);
				listPointSpawn.RemoveAt (0);
				currentZombie++;
			}
		}
	}
	/// <summary>
	/// The first boss of a kind is instantiated and kept in its ReuseGameObject field, which later
	/// waves reuse.
	/// </summary>
	void SpawnBoss(ref GameObject bossReuse , GameObject boss)
	{
		// The ref parameter lets the first instance be written back to the static field.
		if (bossReuse == null) {
			 bossReuse = Instantiate (boss, listPointSpawn [0].position, listPointSpawn [0].rotation);
			listPointSpawn.Add (listPointSpawn [0]);
			listPointSpawn.RemoveAt (0);
		} else {
			bossReuse.GetComponent<ZombieHealth>().isDie = false;
			bossReuse.transform.position = listPointSpawn [0].position;
			bossReuse.transform.rotation = listPointSpawn [0].rotation;
			bossReuse.SetActive (true);
			listPointSpawn.Add (listPointSpawn [0]);
			listPointSpawn.RemoveAt (0);
		}
	}
}
