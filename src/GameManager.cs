using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// Owns per-gun ammo, grenade count, score and the start, play, game-over and help panels. The
/// per-gun arrays are indexed by the same gun index, and gun 0 is treated as having unlimited
/// reserve.
/// </summary>
public class GameManager : MonoBehaviour {
	[SerializeField] private UIManager uiManager;
	[SerializeField] private GameObject panelGamePlay;
	[SerializeField] private GameObject panelGameOver;
	[SerializeField] private GameObject panelGameStart;
	[SerializeField] private GameObject panelHelp;
	[SerializeField] private RadarSystem radar;
	[SerializeField] private float[] timeReload;
	public float[] timeCoolDownGun;
	public int[] currentAmmoGun;
	public int[] maxAmmoGun;
	public int[] baseAmmoGun;
	public bool[] reloadAmmo;
	public int numberGenade;
	public bool isStartGame;
	public bool isHelp;
	private int score;
	// Use this for initialization
	void Awake () {
		isStartGame = false;
		isHelp = false;
		panelGameOver.SetActive (false);
		panelGamePlay.SetActive (false);
		panelGameStart.SetActive (true);
	}
	void Start () {
		MasterCenter_IOS.Instance.ShowBanner ();
		// Caps the frame rate at 60 so the game does not run at the platform default.
		Application.targetFrameRate = 60;
		score = 0;
		SetTextScore (score);
		// Fills every ammo label once, so currentAmmoGun must be no longer than the UI text array.
		for(int i = 0; i < currentAmmoGun.Length; i++)
		{
			SetTextAmmoGun (i);
		}
		SetTextNumberGenade ();
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Escape toggles pause by flipping the time scale between 0 and 1.
			Time.timeScale = Time.timeScale == 0 ? 1 : 0;
		}
	}
	/// <summary>
	/// Function add ammo after enemy die
	/// </summary>
	#region Controller Ammo,Genade System
	public void AddAmmoGun(int indexGun)
	{
		if (indexGun == 1) {
			maxAmmoGun [1] = maxAmmoGun [1] + 8;
			SetTextAmmoGun (indexGun);
		}else if(indexGun == 2)
		{
			maxAmmoGun [2] = maxAmmoGun [2] + 30;
			SetTextAmmoGun (indexGun);
		}
		// A magazine at 0 here means the earlier reload was skipped for lack of reserve, so new
		// reserve restarts it.
		if (currentAmmoGun [indexGun] == 0 && !reloadAmmo [indexGun]) {
			StartCoroutine (IEbeginReloadAmmo (indexGun));
		}
	}
	/// <summary>
	/// Function decrese ammo after player fire
	/// </summary>
	public void DecreaseAmmoGun(int index)
	{
		if (currentAmmoGun [index] > 0) {
			currentAmmoGun [index]--;
			SetTextAmmoGun (index);
		}
			
		if (currentAmmoGun [index] == 0) 
		{
			if (index == 0 || maxAmmoGun [index] > 0)
				StartCoroutine (IEbeginReloadAmmo (index));
		}
	}
	/// <summary>
	/// Fills the reload slider in 0.25 s steps until it reaches 1. For example, with timeReload 2
	/// the step is 0.125, so it takes 8 steps, about 2 s. It then refills the magazine from the
	/// reserve, with no more than the reserve holds.
	/// </summary>
	IEnumerator IEbeginReloadAmmo(int indexGun)
	{
		float valuePerTime = 0.25f / timeReload [indexGun]; 
		uiManager.BeginReloadGun (indexGun);
		reloadAmmo [indexGun] = true;
		while (reloadAmmo[indexGun]) {
			
			uiManager.sliderReloadAmmo [indexGun].value = uiManager.sliderReloadAmmo [indexGun].value + valuePerTime;
			uiManager.SetValueReload (indexGun , uiManager.sliderReloadAmmo [indexGun].value);
			// This relies on the slider clamping its value to 1, since the float sum may never
			// land exactly on 1.
			if (uiManager.sliderReloadAmmo [indexGun].value == 1) {
				reloadAmmo [indexGun] = false;
				uiManager.sliderReloadAmmo [indexGun].value = 0;
				uiManager.DoneReloadGun (indexGun);
				// The magazine takes what the reserve holds, up to baseAmmo, so the reserve never
				// goes below zero. Gun 0 reloads without one.
				int refill = indexGun == 0 ? baseAmmoGun [indexGun] : Mathf.Min (baseAmmoGun [indexGun], maxAmmoGun [indexGun]);
				currentAmmoGun [indexGun] = refill;
				if (indexGun != 0)
					maxAmmoGun [indexGun] = maxAmmoGun [indexGun] - refill;
				SetTextAmmoGun (indexGun);
			}
			yield return new WaitForSeconds (0.25f);
		}
	}
	public void SetTextAmmoGun(int indexGun)
	{
		// Gun 0 shows "---" for the reserve because it reloads without one.
		if (indexGun == 0) {
			uiManager.SetTextAmmo (currentAmmoGun [indexGun] + "/---" , indexGun);
		} else {
			uiManager.SetTextAmmo (currentAmmoGun [indexGun] + "/" + maxAmmoGun [indexGun], indexGun);
		}

	}
	public void SetTextNumberGenade()
	{
		uiManager.SetTextGenade (numberGenade);
	}
	public void AddGenade(int _num)
	{
		numberGenade = numberGenade + _num;
		SetTextNumberGenade ();
	}
	public void DecreaseGenade()
	{
		numberGenade-- ;
		SetTextNumberGenade ();
	}
	#endregion
	#region Controller Health,Score
	public void SetTextHealth(int _heal)
	{
		uiManager.SetTextHealth (_heal);
	}
	public void AddScore()
	{
		score++;
		SetTextScore (score);
	}
	public void SetTextScore(int _score)
	{
		uiManager.SetTextScore (_score);
	}
	#endregion
	#region Controller Next Scene
	/// <summary>
	/// Shows a full-screen ad and hides the banner, then stops spawning and the radar, and
	/// publishes the score to the leaderboard.
	/// </summary>
	public void GameOver()
	{
		MasterCenter_IOS.Instance.ShowAdmobAds ();
		MasterCenter_IOS.Instance.HideBanner ();
		MasterCenter_IOS.Instance.Leaderboard_Publish (score);
		isStartGame = false;
		panelGamePlay.SetActive (false);
		panelGameOver.SetActive (true);
		radar.enabled = false;
	}
	public void StartGame()
	{
		MasterCenter_IOS.Instance.HideBanner ();
		isStartGame = true;
		panelGameStart.SetActive (false);
		panelGamePlay.SetActive (true);
		radar.enabled = true;
	} 
	public void Replay()
	{
		// Resets the time scale first, since it survives the scene reload and the game might
		// otherwise stay paused.
		Time.timeScale = 1;
		SceneManager.LoadScene (0);
	}
	public void ClickMoreGames()
	{
		MasterCenter_IOS.Instance.ShowMoreGames ();
	}
	public void ClickFb()
	{
		MasterCenter_IOS.Instance.ShareFacebook ();
	}
	public void ClickTwitter()
	{
		MasterCenter_IOS.Instance.ShareTwitter ();
	}
	public void ClickIntag()
	{
		MasterCenter_IOS.Instance.ShareInstagram ();
	}
	public void ClickLeader()
	{
		MasterCenter_IOS.Instance.Leaderboard_ShowLeaderboard ();
	}
	/// <summary>
	/// Toggles help. An ad is shown only on opening, and the game is paused while help is open.
	/// </summary>
	public void ClickHelp()
	{
		if (!isHelp) {
			MasterCenter_IOS.Instance.ShowAdmobAds ();
		}
		isHelp = !isHelp;
		panelHelp.SetActive (isHelp);
		panelGamePlay.SetActive (!isHelp);
		Time.timeScale = isHelp ? 0 : 1;
	}
	public void ClickRateGame()
	{
		MasterCenter_IOS.Instance.RateApp ();
	}
	#endregion
}
