using UnityEngine;

public class BonusController : MonoBehaviour
{
	GameManager gameManager;
	[SerializeField]private int idItem; // 0. Đạn Pistol , 1. Đạn 21, 2. Lựu đạn, 3. Kit hồi máu

	void Start ()
	{
		gameManager = FindObjectOfType<GameManager>();
	}

	void OnTriggerEnter(Collider col)
	{
		// 0 and 1 add ammo to guns 1 and 2, 2 adds 3 grenades, and 3 heals 40. Anything that
		// enters the trigger consumes the pickup.
		switch(idItem)
		{
		case 0: // Đạn Pistol
			gameManager.AddAmmoGun(1);
			break;
		case 1: // Đạn 21
			gameManager.AddAmmoGun(2);
			break;
		case 2: // lựu đạn
			gameManager.AddGenade(3);
			break;
		case 3: // Kit hồi máu
			HeroHealth heroHealth = col.gameObject.GetComponent<HeroHealth>();
			if(heroHealth != null)
				heroHealth.AddHealth(40);
			break;
		}
		Destroy(gameObject);
	}
}
