/*
 * Tracks a zombie's health, shows it as coloured text turned toward the camera, and reports its
 * death. OnEnable refills health, so a reactivated zombie starts at full health. TakeDame clamps
 * health at zero; on reaching zero it adds score and lowers SpawnZombie.currentZombie only once,
 * because isDie guards it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZombieHealth : MonoBehaviour
{
	[SerializeField] private float maxHealth;
	[SerializeField] private TextMesh textHealth;

	private float currentHealth;
	private GameManager gameManager;
	public bool isDie;
	public bool isTakeDame;

	void OnEnable()
	{
		isDie = false;
		currentHealth = maxHealth;
		SetTextHealth();
		gameManager = FindObjectOfType<GameManager>();
	}

	// Use this for initialization
	void Start ()
	{
	}

	void Update()
	{
		textHealth.transform.LookAt(Camera.main.transform);
	}

	// Giảm máu khi zombie bị bắn
	public void TakeDame(int _dam)
	{
		if(!isDie)
		{
			currentHealth -= _dam;
			currentHealth = Mathf.Clamp(currentHealth, 0, maxHealth);
			SetTextHealth();
			// An exact comparison works because the clamp above pins any overkill to 0.
			if(currentHealth == 0)
			{
				gameManager.AddScore();
				SpawnZombie.currentZombie--;
				isDie = true;
			}
		}
	}

	// Cộng máu khi zombie được hồi máu.
	public void AddHealth(int _heal)
	{
		currentHealth += _heal;
		currentHealth = Mathf.Clamp(currentHealth, 0, maxHealth);
		SetTextHealth();
	}

	// Hiển thị máu trên đầu zombie.
	public void SetTextHealth()
	{
		textHealth.text = currentHealth + string.Empty;

		// Float ratio: with a maximum of 80, a value of 64 or more is green, 24 (0.3) is yellow,
		// and 23 is red.
		if(currentHealth / maxHealth >= 0.8f)
		{
			textHealth.color = Color.green;
		}
		else if(currentHealth / maxHealth >= 0.3f)
		{
			textHealth.color = Color.yellow;
		}
		else
		{
			textHealth.color = Color.red;
		}
	}


}
