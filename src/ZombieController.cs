using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Melee zombie that chases the hero. A boss also uses one skill on a cooldown and drops a pickup
/// when it dies.
/// </summary>
public class ZombieController : MonoBehaviour
{
	[SerializeField] private GameObject[] item; // item rơi ra khi boss chết
	[SerializeField] private GameObject[] pointBlinkToTaget; // Điểm teleport của boss.
	[SerializeField] private GameObject[] pointCallZombie; // điểm Spawn zombie
	[SerializeField] private ParticleSystem particleSkill; // Hiệu ứng skill
	[SerializeField] private GameObject zombieCall; // zombie boss gọi
	[SerializeField] int zombieDam; 
	[SerializeField] int timeCoolDownSkill;
	[SerializeField] int indexSkill; // chỉ số skill, boss dùng.
	[SerializeField] int numberHealthAdd;
	[SerializeField] bool isBoss;

	private Transform player;
	private NavMeshAgent nav;
	private Animator m_Animator;
	private ZombieHealth m_EnemyHealth;
	private int timerAttack;
	int layerMask;

	float timeSkill = 0.0f;
	float speed;
	float angular;

	/// <summary>
	/// Re-enables the colliders and the agent that PlayDie turned off, so pooled zombies work again
	/// when reactivated.
	/// </summary>
	void OnEnable()
	{
		nav = GetComponent<NavMeshAgent>();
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
		timerAttack = 1;
		player = GameObject.FindGameObjectWithTag("Player").transform;
		// Overrides the serialized array with every object tagged "blink" in the scene.
		pointBlinkToTaget = GameObject.FindGameObjectsWithTag("blink");
		m_Animator = GetComponent<Animator>();
		m_EnemyHealth = GetComponent<ZombieHealth>();

		speed = nav.speed;
		angular = nav.angularSpeed;

		layerMask = LayerMask.GetMask("enemy");
	}

	void Update()
	{
		if(nav.enabled)
		{
			if(!m_EnemyHealth.isDie)
			{
				nav.SetDestination (player.position);

				// Khi boss sử dụng kỹ năng
				if(isBoss)
				{
					timeSkill += Time.deltaTime;
					// Freezes the agent during the skill animation. UseSkillDone restores it and
					// then applies the skill.
					if(timeSkill >= timeCoolDownSkill && !m_Animator.GetBool("Skill"))
					{
						m_Animator.SetBool("Skill",true);
						nav.speed = 0;
						nav.angularSpeed = 0;
					}
				}
			}
			else
			{
				// PlayDie disables the agent, so the nav.enabled check stops this coroutine from
				// starting more than once.
				StartCoroutine(PlayDie());
			}
		}
	}

	// Thực hiện animation tấn công zombie tấn công
	void OnTriggerStay(Collider col)
	{
		if(col.gameObject.tag == "Player" && !m_EnemyHealth.isDie)
		{
			//stop
			m_Animator.SetBool("Attack", true);

			// DoDamage sets this to 0 at the hit frame of the animation. Damage lands once and
			// then waits for the next hit frame.
			if (timerAttack == 0)
			{
				col.gameObject.GetComponent<HeroHealth>().TakeDame (zombieDam);
				timerAttack = 1;
			}
		}

	}

	// Hero rời khỏi vùng tấn công
	void OnTriggerExit(Collider col)
	{
		if(col.gameObject.tag == "Player")
		{
			nav.enabled = true;
			//running
			m_Animator.SetBool("Attack", false);
			timerAttack = 1;
		}

	}

	// Trả lại tốc độ khi thực hiện kỹ nằng xong
	public void UseSkillDone()
	{
		timeSkill = 0;
		m_Animator.SetBool("Skill",false);
		nav.speed = speed;
		nav.angularSpeed = angular;
		ZombieSkill (indexSkill);
	}

	// Thực hiện hành động chết khi zombie bị bắn
	IEnumerator PlayDie()
	{
		// Random.Range with int arguments excludes the maximum, so this picks death animation 1, 2
		// or 3.
		int index = Random.Range(1, 4);
		m_Animator.SetBool("Attack", false);
	
		//Kích hoạt Die
		m_Animator.SetInteger("Die", index);

		Collider[] cols = gameObject.GetComponents<Collider>();
		foreach(Collider col in cols)
		{
			col.enabled = false;
		}

		nav.enabled = false;

		// Spawn item if boss die
		if(isBoss)
		{
			int i = Random.Range(0, item.Length);
			GameObject itemDrop = Instantiate(item[i], new Vector3(transform.position.x, 1, transform.position.z), item[i].transform.rotation);
			// The dropped pickup disappears after 30 seconds if nobody collects it.
			Destroy(itemDrop, 30f);
		}
		yield return new WaitForSeconds(2f);
		gameObject.SetActive(false);
	}

	// Xử lý các loại skill.
	public void ZombieSkill(int index)
	{
		switch(index)
		{
		case 0: // phục hồi máu.
			SkillHealth(numberHealthAdd);
			break;
		case 1: // gọi zombie xung quanh
			SkillCallZombie();
			break;
		case 2: // dịch chuyển
			SkillBlink();
			break;
		}
	}

	// Phục hồi máu xung quanh
	void SkillHealth(int healAdd)
	{
		particleSkill.Stop();
		particleSkill.Play();
		Collider[] zom = Physics.OverlapSphere(transform.position, 5, layerMask);

		foreach(Collider col in zom)
		{
			ZombieHealth zombie = col.GetComponent<ZombieHealth>();
			// Heals each zombie in range once, even if it has several colliders. This shares the
			// isTakeDame flag with grenade damage.
			if(zombie != null && !zombie.isTakeDame)
			{
				zombie.AddHealth(healAdd);
				zombie.isTakeDame = true;
			}
		}
		foreach(Collider col in zom)
		{
			ZombieHealth zombie = col.GetComponent<ZombieHealth>();
			if(zombie != null && zombie.isTakeDame)
			{
				zombie.isTakeDame = false;
			}
		}
	}

	// Gọi zombie khác
	void SkillCallZombie()
	{
		particleSkill.Stop();
		particleSkill.Play();
		List<Transform> point = new List<Transform>();
		foreach(GameObject _point in pointCallZombie)
		{
			// A spawn point is used only if no collider touches it. Every free point spawns one
			// zombie, and each one is added to the live count.
			if(Physics.OverlapSphere(_point.transform.position, 0.1f).Length == 0)
			{
				point.Add(_point.transform);
			}
		}

		if(point.Count != 0)
		{
			foreach(Transform _point in point)
			{
				SpawnZombie.currentZombie++;
				Instantiate(zombieCall, _point.position, _point.rotation);
			}
		}
	}

	// Dịch chuyển, khác teleport ở chỗ không hiệu ứng.
	void SkillBlink()
	{
		List<Transform> point = new List<Transform>();
		foreach(GameObject _point in pointBlinkToTaget)
		{
			// Teleports to a random free blink point. If no point is free, the boss stays where it
			// is.
			if(Physics.OverlapSphere(_point.transform.position, 0.1f).Length == 0)
			{
				point.Add(_point.transform);
			}
		}

		if(point.Count != 0)
		{
			int i = Random.Range(0, point.Count);
			transform.position = point[i].position;
			transform.LookAt(player);
		}
	}

	// Hàm xử lý gây sát thương tới hero.
	public void DoDamage()
	{
		timerAttack = 0;
	}
}
