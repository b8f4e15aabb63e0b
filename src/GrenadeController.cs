using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GrenadeController : MonoBehaviour
{
	[SerializeField] private GameObject boomEffect;
	[SerializeField] private float dameBoom;

	private AudioSource audioSource;
	private int layerMask;
	private bool isBoom;

	void OnEnable()
	{
		// Reset on every enable, because pooled grenades are reactivated rather than created.
		isBoom = false;
	}

	// Use this for initialization
	void Start ()
	{
		audioSource = GetComponent<AudioSource>();
		layerMask = LayerMask.GetMask("enemy");
	}

	void Update()
	{

	}

	// Xử lý sự kiện lựu đạn chạm vào mặt đất
	public void OnCollisionEnter(Collision col)
	{
		// Only the first collision explodes. Later bounces do nothing.
		if(!isBoom)
		{
			isBoom = true;
			Instantiate(boomEffect, transform.position, transform.rotation);
			AreaDamageEnemies(transform.position, 5f, dameBoom);
			StartCoroutine(PlaySound());
		}
	}

	// Phát sound lựu đạn phát nổ
	IEnumerator PlaySound()
	{
		audioSource.Play();
		// The grenade goes back to the pool only after the sound finishes, because disabling it
		// earlier would cut the audio.
		yield return new WaitForSeconds(audioSource.clip.length);
		ReuseGameObject.listGenade.Add(gameObject);
		gameObject.SetActive(false);
	}

	// Kiểm tra tất cả các zombie trong phạm vị tác dụng
	void AreaDamageEnemies (Vector3 location, float radius, float damage)
	{
		Collider[] enemies = Physics.OverlapSphere (location, radius, layerMask);
		foreach (Collider nearbyObject in enemies) 
		{
			ZombieHealth zombie = nearbyObject.GetComponent<ZombieHealth> ();
			// isTakeDame keeps a zombie with several colliders from taking damage more than once.
			// The second loop clears it.
			if (zombie != null && !zombie.isTakeDame )
			{
				// Falls off with the distance from the blast. Example: radius 5, distance 2.5 gives
				// 100 - 70 * 0.5 = 65.
				float distance = Vector3.Distance(location, zombie.transform.position);
				// Each zombie's damage is its own; at the very centre it takes the full damage.
				float dame = damage;
				if(distance != 0)
				{
					dame = 100 - 70 * (distance / radius);
				}

				zombie.TakeDame(Mathf.RoundToInt(dame));
				zombie.isTakeDame = true;
			}

		}
		foreach (Collider nearbyObject in enemies) 
		{
			ZombieHealth zombie = nearbyObject.GetComponent<ZombieHealth> ();
			if (zombie != null && zombie.isTakeDame)
			{
				zombie.isTakeDame = false;
			}
		}
	}
}
