/*
 * Controls a ranged zombie that walks its NavMeshAgent toward the player. It shoots when the
 * player is within distanceShoot and a barrier-layer ray toward them hits nothing: it stops, faces
 * the player and fires a pooled or new bullet. timerAttack is a cooldown: zero means ready, Fire
 * makes it non-zero, and Update counts it up to timeCoolDownAttack before it returns to zero;
 * ResetAttack clears it early. On death it picks a random die animation, disables its colliders
 * and agent, and deactivates two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombieSoliderController : MonoBehaviour
{
	[SerializeField] private GameObject bulletEnemy;
	[SerializeField] private GameObject pointFireBullet;
	[SerializeField] private GameObject lightGun;
	[SerializeField] private GameObject fireDirection;
	[SerializeField] int zombieDam;
	[SerializeField] float timeCoolDownAttack;
	[SerializeField] float distanceShoot;

	private Transform player;
	private NavMeshAgent nav;
	private Animator m_Animator;
	private ZombieHealth m_EnemyHealth;
	float timerAttack;
	float speed;
	Vector3 directionShoot;
	Ray shootRay;
	RaycastHit shootHit;
	int barrierMask;

	void OnEnable()
	{
		nav = GetComponent<NavMeshAgent>();
		// Re-enables the colliders and agent that PlayDie turned off, so a reactivated zombie can
		// move and be hit again.
		Collider[] cols = gameObject.GetComponents<Collider>();
		foreach(Collider col in cols)
		{
			col.enabled = true;
		}
		nav.enabled = true;
	}

	// Use this for initialization
	void Start ()
	{
		player = GameObject.FindGameObjectWithTag("Player").transform;
		m_Animator = GetComponent<Animator>();
		m_EnemyHealth = GetComponent<ZombieHealth>();
		// Walking speed, saved so it can be restored after Fire sets nav.speed to 0.
		speed = nav.speed;
		barrierMask = LayerMask.GetMask("barrier");
	}

	void Update()
	{
		if(!m_EnemyHealth.isDie)
		{
			if(timerAttack != 0)
			{
				timerAttack += Time.deltaTime;
				if(timerAttack >= timeCoolDownAttack)
				{
					timerAttack = 0;
				}
			}

			if(nav.enabled)
			{
				nav.SetDestination (player.position);
			}
		}
		// PlayDie disables the agent, so the nav.enabled check starts it only once.
		else if(nav.enabled)
		{
			StartCoroutine(PlayDie());
		}
	}

	void FixedUpdate()
	{
		// The range check measures from the body; the ray starts at the muzzle but points from the
		// body toward the player.
		if(!m_EnemyHealth.isDie && (player.position - transform.position).magnitude <= distanceShoot)
		{
			shootRay.origin = pointFireBullet.transform.position;
			shootRay.direction = player.position - transform.position;
			// Any barrier along the ray within distanceShoot blocks the shot and resumes walking.
			if(Physics.Raycast (shootRay, out shootHit, distanceShoot, barrierMask))
			{
				nav.speed = speed;
				m_Animator.SetBool("Attack",false);
			}
			else
			{
				Fire();
			}
		}
		else
		{
			nav.speed = speed;
			m_Animator.SetBool("Attack",false);
		}
	}

	void Fire()
	{
		if(timerAttack == 0)
		{
			nav.speed = 0;
			m_Animator.SetBool("Attack",true);
			transform.LookAt(player);
			SpawnBullet(pointFireBullet.transform, player.position - transform.position, lightGun, true);
			// Starts the cooldown; with timeCoolDownAttack 1 the zombie fires about once per
			// second while the player is in sight.
			timerAttack += Time.deltaTime;
		}
	}

	void SpawnBullet(Transform positionSpawn, Vector3 direc, GameObject _light, bool showLight)
	{
		// Takes the first pooled enemy bullet and removes it from the pool; if the pool is empty,
		// a new bullet is instantiated.
		if(ReuseGameObject.listBulletEnemy.Count != 0)
		{
			ReuseGameObject.listBulletEnemy[0].SetActive(true);
			ReuseGameObject.listBulletEnemy[0].GetComponent<BulletController>().dame = zombieDam;
			ReuseGameObject.listBulletEnemy[0].transform.position = positionSpawn.position;
			ReuseGameObject.listBulletEnemy[0].transform.rotation = fireDirection.transform.rotation;

			ReuseGameObject.listBulletEnemy.RemoveAt(0);
		}
		else
		{
			GameObject spawnPrefab = Instantiate(bulletEnemy, positionSpawn.position, fireDirection.transform.rotation);
			spawnPrefab.GetComponent<BulletController>().dame = zombieDam;
		}

		if(showLight)
		{
			StartCoroutine(ShowLightWhenFire(_light));
		}

	}

	IEnumerator ShowLightWhenFire(GameObject light)
	{
		light.SetActive(true);
		yield return new WaitForSeconds(0.05f);
		light.SetActive(false);
	}

	public void ResetAttack()
	{
		timerAttack = 0;
	}

	IEnumerator PlayDie()
	{
		// The integer Random.Range excludes its upper bound, so Die is 1 or 2.
		int index = Random.Range(1, 3);
		m_Animator.SetBool("Attack", false);
	
		//Kích hoạt Die
		m_Animator.SetInteger("Die", index);

		Collider[] cols = gameObject.GetComponents<Collider>();
		foreach(Collider col in cols)
		{
			col.enabled = false;
		}
		// With the agent disabled, Update does not start this coroutine again.
		nav.enabled = false;

		yield return new WaitForSeconds(2f);
		gameObject.SetActive(false);
	}


}
