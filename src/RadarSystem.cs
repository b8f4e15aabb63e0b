using UnityEngine;

/// <summary>
/// While enabled, draws a blip for each enemy body within range of the hero, placed by its offset
/// from the hero inside a small square on the screen.
/// </summary>
public class RadarSystem : MonoBehaviour {

	public Texture2D blip;
	public float range = 30;
	public Vector2 center = new Vector2(880, 80);
	public float size = 120;

	void OnGUI () {
		GameObject hero = GameObject.FindGameObjectWithTag("Player");
		if(hero == null)
			return;
		foreach(Collider col in Physics.OverlapSphere(hero.transform.position, range, LayerMask.GetMask("enemy")))
		{
			// A zombie's reach is a trigger beside its body; only the body shows.
			if(col.isTrigger)
				continue;
			Vector3 offset = col.transform.position - hero.transform.position;
			float x = center.x + offset.x / range * size / 2;
			float y = center.y - offset.z / range * size / 2;
			GUI.DrawTexture(new Rect(x - 3, y - 3, 6, 6), blip);
		}
	}
}
