using UnityEngine;

/// <summary>
/// Sits on the hero beside HeroController and turns GameManager2's attack buttons into its
/// controls: onFire fires one shot of the current gun, onFire1 throws a grenade. Each flag is
/// cleared once handled.
/// </summary>
public class PlayerCharacterController : MonoBehaviour {

	public bool onFire;
	public bool onFire1;
	private HeroController heroController;

	void Start () {
		heroController = GetComponent<HeroController>();
	}

	void Update () {
		if(onFire)
		{
			onFire = false;
			heroController.ClickImageFire();
			heroController.EndClickFire();
		}
		if(onFire1)
		{
			onFire1 = false;
			heroController.ClickImageThrowGenade();
		}
	}
}
