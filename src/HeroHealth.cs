using UnityEngine;
using UnityEngine.UI;

public class HeroHealth : MonoBehaviour
{
	[SerializeField] private GameManager gameManager;
	[SerializeField] private int maxHealth;

	private int currentHealth;
	public bool isDie;
	// Use this for initialization
	void Start ()
	{
		isDie = false;
		currentHealth = maxHealth;
		gameManager.SetTextHealth(currentHealth);
	}

	void Update()
	{

	}

	// Giảm máu của hero khi bị đánh.
	public void TakeDame(int _dam)
	{
		// Clamped as AddHealth does, so health never goes below 0.
		currentHealth -= _dam;
		currentHealth = Mathf.Clamp(currentHealth, 0, maxHealth);
		gameManager.SetTextHealth(currentHealth);

		// The isDie check makes GameOver run only once. Setting timeScale to 0 pauses the whole
		// game.
		if(currentHealth <= 0 && !isDie)
		{
			isDie = true;
			gameManager.GameOver();
			Time.timeScale = 0.0f;
		}
	}

	// Cộng máu của hero.
	public void AddHealth(int _heal)
	{
		currentHealth += _heal;
		currentHealth = Mathf.Clamp(currentHealth, 0, maxHealth);
		gameManager.SetTextHealth(currentHealth);
	}
}
