/*
 * Drives the hero from a joystick and from fire and grenade buttons. It moves and turns the
 * Rigidbody, fires the current gun and throws grenades. Ammo, reload flags, cooldowns and grenade
 * counts live in the GameManager, indexed by indexCurrentGun (0 gunPistol, 1 gun21, 2 gunAk).
 * timeFire works as a cooldown: zero means ready, Fire makes it non-zero, and Update advances it
 * until it reaches the gun's cooldown. Bullets and grenades come from the ReuseGameObject pools
 * when those hold any, otherwise they are instantiated. While Throw_Grenade is set, both movement
 * and firing pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroController : MonoBehaviour
{
	[SerializeField] private JoystickLeft joystickLeft;
	[SerializeField] private GameManager gameManager;
	[SerializeField] private float speedHero;
	[SerializeField] private GameObject bullet;
	[SerializeField] private GameObject genade;
	/// <summary>
	/// Indexed by SpawnBullet's direction argument; gun 1 uses entries 0 to 2, the other guns only
	/// entry 1.
	/// </summary>
	[SerializeField] private Transform[] fireDirection;
	[SerializeField] private Transform[] firePointPistol;
	[SerializeField] private Transform[] firePoint21;
	[SerializeField] private Transform[] firePointAk;
	[SerializeField] private GameObject[] gunPistol;
	[SerializeField] private GameObject[] lightGunPistol;
	[SerializeField] private GameObject gun21;
	[SerializeField] private GameObject lightGun21;
	[SerializeField] private GameObject gunAk;
	[SerializeField] private GameObject lightGunAk;
	[SerializeField] private GameObject pointThrowGenade;
	/// <summary>
	/// Damage per bullet, indexed by indexCurrentGun like the GameManager arrays.
	/// </summary>
	[SerializeField] private int[] dameGun;
	[SerializeField] private AudioClip[] audioFire;
	[SerializeField] private AudioClip[] audioOverAmmo;

	/// <summary>
	/// Last facing while moving; it aims grenade throws and restores facing after one.
	/// </summary>
	private Vector3 move;
	private Rigidbody mRigidbody;
	private Animator animHero;
	private AudioSource audioSource;
	private int indexPistol;
	private int currentHealth;
	private float timeFire = 0;
	/// <summary>
	/// Keeps the empty-gun sound coroutine from being started again each frame while fire is held.
	/// </summary>
	private bool isplaySoundOverAmmo = false;
	public int indexCurrentGun;

	HeroHealth heroHealth;
	/// <summary>
	/// Static, so every HeroController shares it; true while the fire button is held.
	/// </summary>
	public static bool isDuringFire;

	void Start ()
	{
		indexCurrentGun = 0;
		// Default grenade direction before the hero has moved.
		move = transform.forward;
		isDuringFire = false;
		heroHealth = GetComponent<HeroHealth>();
		audioSource = GetComponent<AudioSource>();
		animHero = GetComponent<Animator>();
		mRigidbody = GetComponent<Rigidbody>();
	}

	// Update is called once per frame
	void Update ()
	{
		if(!heroHealth.isDie)
		{
			if(!animHero.GetBool("Throw_Grenade"))
			{
				MoveCharacter(joystickLeft.inputDirection);
			}
			// Drops the fire animation once the gun is reloading or empty, even while the button
			// is held.
			if(gameManager.reloadAmmo[indexCurrentGun] || gameManager.currentAmmoGun[indexCurrentGun] <= 0)
			{
				animHero.SetBool("Fire", false);
			}
			// Example with a cooldown of 0.2 and 0.05 s frames: Fire leaves 0.05, the next three
			// frames reach 0.2 and reset it, and the frame after fires again.
			if(timeFire != 0)
			{
				timeFire += Time.deltaTime;
				if(timeFire >= gameManager.timeCoolDownGun[indexCurrentGun])
				{
					timeFire = 0;
				}
			}
			else if(isDuringFire && !animHero.GetBool("Throw_Grenade"))
			{
				if(!gameManager.reloadAmmo[indexCurrentGun] && gameManager.currentAmmoGun[indexCurrentGun] > 0)
				{
					animHero.SetBool("Fire", true);
					Fire();
				}
				else if(gameManager.maxAmmoGun[indexCurrentGun] <= 0 && !isplaySoundOverAmmo && indexCurrentGun != 0)
				{
					// Runs only when maxAmmoGun for this gun is 0 or below, and never for gun 0.
					StartCoroutine(IEPlaySoundOverAmmo());
				}
			}
		}
		else
		{
			animHero.SetBool("Die",true);
		}
	}
		
    // Di chuyển nhân vật.
	public void MoveCharacter(Vector3 directionMove)
	{
		if(directionMove != Vector3.zero)
		{
			if(animHero.GetBool("Fire"))
			{
				// Firing while moving halves the step, so the hero walks at half speed.
				directionMove = directionMove / 2;
			}
			Quaternion newRotation = Quaternion.LookRotation(directionMove);
			// Slerp clamps its factor at 1, so any frame of 0.05 s or longer turns the hero fully
			// to the input.
			transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, Time.deltaTime * 20);

			mRigidbody.MovePosition(transform.position + directionMove * speedHero * Time.deltaTime);
			move = transform.forward;
			animHero.SetFloat("Speed", 1);
			animHero.SetFloat("Back_Forward", 1);
		}
		else
		{
			animHero.SetFloat("Speed", 0);
			animHero.SetFloat("Back_Forward", 0);
		}
	}
		
	// Xử lý sự kiện chuyển súng
	public void ChangeGun(int indexGun)
	{
		// Hides the old gun, then shows the new one; an index outside 0 to 2 shows no gun.
		switch(indexCurrentGun)
		{
		case 0:
			gunPistol[0].SetActive(false);
			gunPistol[1].SetActive(false);
			break;
		case 1:
			gun21.SetActive(false);
			break;
		case 2:
			gunAk.SetActive(false);
			break;
		}

		indexCurrentGun = indexGun;
		animHero.SetFloat("IndexGun", indexGun);

		switch(indexCurrentGun)
		{
		case 0:
			gunPistol[0].SetActive(true);
			gunPistol[1].SetActive(true);
			break;
		case 1:
			gun21.SetActive(true);
			break;
		case 2:
			gunAk.SetActive(true);
			break;
		}
	}

	// Xử lý sự kiện khi ấn bắn
	public void ClickImageFire()
	{
		// Set before the checks so that Update keeps trying to fire while the button is held, for
		// example after a reload ends.
		isDuringFire = true;
		if(!animHero.GetBool("Throw_Grenade"))
		{
			if(!gameManager.reloadAmmo[indexCurrentGun])
			{
				if(gameManager.currentAmmoGun[indexCurrentGun] > 0)
				{
					animHero.SetBool("Fire", true);
					// Fires at once only when no cooldown is running; otherwise Update fires when
					// timeFire returns to 0.
					if(timeFire == 0)
						Fire();
				}
			}
		}
	}

	// Xử lý sự kiện khi kết thúc bắn
	public void EndClickFire()
	{
		animHero.SetBool("Fire", false);
		isDuringFire = false;
		isplaySoundOverAmmo = false;
	}

	// Bắn đạn.
	void Fire()
	{
		// Any non-zero timeFire blocks further shots until Update resets it.
		timeFire += Time.deltaTime;
		gameManager.DecreaseAmmoGun(indexCurrentGun);
		audioSource.Stop();
		audioSource.clip = audioFire[indexCurrentGun];
		audioSource.Play();

		switch(indexCurrentGun)
		{
		case 0:
			// Alternates the two pistols: indexPistol 0, 1, 0, ... picks the fire point and the
			// muzzle light.
			indexPistol = indexPistol % 2;
			SpawnBullet(firePointPistol[indexPistol], 1 , lightGunPistol[indexPistol],true);
			indexPistol++;
			break;
		case 1:
			// Three bullets leave one point along directions 0, 1 and 2, and the muzzle lights
			// only once.
			SpawnBullet(firePoint21[0],0, lightGun21 ,true);
			SpawnBullet(firePoint21[0],1, lightGun21 ,false);
			SpawnBullet(firePoint21[0],2, lightGun21 ,false);
			break;
		case 2:
			SpawnBullet(firePointAk[0], 1, lightGunAk , true);
			break;
		}
	}

	// Cho phát ra âm thanh khi dùng hết đạn.
	IEnumerator IEPlaySoundOverAmmo()
	{
		// Repeats every 0.2 s until EndClickFire clears isDuringFire, which also clears
		// isplaySoundOverAmmo.
		while(isDuringFire)
		{
			isplaySoundOverAmmo = true;
			audioSource.Stop();
			audioSource.clip = audioOverAmmo[indexCurrentGun];
			audioSource.Play();
			yield return new WaitForSeconds(0.2f);
		}
	}

	// Spawn bullet
	void SpawnBullet(Transform positionSpawn, int indexDirec, GameObject _light, bool showLight)
	{
		// Reuses the first pooled bullet, resets its damage and pose, and removes it from the pool
		// so it is not handed out twice.
		if(ReuseGameObject.listBulletPlayer.Count != 0)
		{
			ReuseGameObject.listBulletPlayer[0].SetActive(true);
			ReuseGameObject.listBulletPlayer[0].GetComponent<BulletController>().dame = dameGun[indexCurrentGun];
			ReuseGameObject.listBulletPlayer[0].transform.position = positionSpawn.position;
			ReuseGameObject.listBulletPlayer[0].transform.rotation = fireDirection[indexDirec].transform.rotation;

			ReuseGameObject.listBulletPlayer.RemoveAt(0);
		}
		else
		{
			GameObject spawnPrefab = Instantiate(bullet, positionSpawn.position, fireDirection[indexDirec].transform.rotation);
			spawnPrefab.GetComponent<BulletController>().dame = dameGun[indexCurrentGun];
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

	// Xử lý sự kiện khi ấn ném lừu đạn
	public void ClickImageThrowGenade()
	{
		if(gameManager.numberGenade > 0)
		{
			animHero.SetBool("Throw_Grenade", true);
		}
	}

	// Xử lý sự kiện khi bắt đầu ném lựu đạn.
	public void DoThrowGenade()
	{
		if(ReuseGameObject.listGenade.Count != 0)
		{
			ReuseGameObject.listGenade[0].SetActive(true);
			ReuseGameObject.listGenade[0].transform.position = pointThrowGenade.transform.position;
			ReuseGameObject.listGenade[0].transform.rotation = transform.rotation;
			// Five along the last facing plus five up; a facing of (0,0,1) gives (0,5,5).
			ReuseGameObject.listGenade[0].GetComponent<Rigidbody>().velocity = move * 5 + new Vector3(0,5,0);
			ReuseGameObject.listGenade.RemoveAt(0);
		}
		else
		{
			GameObject spawnPrefab = Instantiate(genade, pointThrowGenade.transform.position, transform.rotation);
			spawnPrefab.GetComponent<Rigidbody>().velocity = move * 5 + new Vector3(0,5,0);
		}
		// The count drops on every throw, pooled or new; ClickImageThrowGenade only checks that it
		// is above 0.
		gameManager.DecreaseGenade();
	}

	// Xử lý sự kiện khi kết thúc ném lựu đạn.
	public void EndThrowGenade()
	{
		animHero.SetBool("Throw_Grenade", false);
		// Restores the facing that MoveCharacter last stored.
		transform.forward = move;
	}



}
