/*
 * Each frame picks Objectman[1] when Random.Range(0,10) returns 9, and Objectman[0] otherwise. It
 * spawns the chosen prefab at a random spot within radius of the spawner, but only if fewer than
 * enemyCount objects share that prefab's tag and timeSpawn seconds have passed since the last
 * spawn.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour {
	
	public GameObject[] Objectman;
	public int radius;
	private float timetemp;
	public float timeSpawn=3f;

	public int enemyCount=10;

	// Use this for initialization
	void Start() {
		timetemp = Time.time;
	}
	
	// Update is called once per frame
	void Update() {
		int index=0;
		if(Random.Range(0,10)>8) index=1;

		GameObject[] enemies = GameObject.FindGameObjectsWithTag(Objectman[index].tag);
		if(enemies.Length <enemyCount)
		{
			if(Time.time>timetemp+timeSpawn){
				timetemp = Time.time;
				Instantiate(Objectman[index],	transform.position+new Vector3(Random.Range(-radius,radius),0,Random.Range(-radius,radius)),Quaternion.identity);
			}
		}
	}
}
