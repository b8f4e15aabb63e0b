using UnityEngine;

public class BulletController : MonoBehaviour {


	[SerializeField] GameObject hitParticles;
	[SerializeField] private float speed;
	public int dame;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.up * speed * Time.deltaTime);
	}

	void OnCollisionEnter(Collision col)
	{
		// Layer 11 is ground. Hitting it deactivates the bullet and returns it to its pool.
		if(col.gameObject.layer != 11) // not ground
		{
			// Layer 12 marks hero bullets, which go back to the player pool. Any other layer is
			// treated as an enemy bullet.
			if(gameObject.layer == 12) // bullet hero
			{
				ReuseGameObject.listBulletPlayer.Add(gameObject);
				col.gameObject.GetComponent<ZombieHealth>().TakeDame(dame);
			}
			else // bullet enemy
			{
				ReuseGameObject.listBulletEnemy.Add(gameObject);
				col.gameObject.GetComponent<HeroHealth>().TakeDame(dame);
			}
			Instantiate(hitParticles, transform.position, Quaternion.Euler(0, 90, 0));
		}
		else if(gameObject.layer == 12)
			ReuseGameObject.listBulletPlayer.Add(gameObject);
		else
			ReuseGameObject.listBulletEnemy.Add(gameObject);

		gameObject.SetActive(false);
	}


}
