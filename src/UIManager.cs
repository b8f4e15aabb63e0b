/*
 * Writes HUD values into UI Text fields and, for each gun index, shows either that gun's ammo text
 * or its reload slider. The ammo text and slider arrays share the same gun indexes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {
	[SerializeField] private Text[] textAmmo 
;
	[SerializeField] private Text textNumberGenade;
	[SerializeField] private Text textHealth;
	[SerializeField] private Text textScore;
	[SerializeField] private Text textScoreOver;
	public Slider[] sliderReloadAmmo;

	// Use this for initialization
	void Start () {
		
	}
	// Update is called once per frame
	void Update () {
	}
	public void SetTextAmmo(string _text ,int indexGun)
	{
		textAmmo[indexGun].text = _text;
	}
	public void SetValueReload(int indexGun , float val)
	{
		sliderReloadAmmo [indexGun].value = val;
		// When the slider reaches 1, the ammo text comes back and the reload display ends.
		if (sliderReloadAmmo [indexGun].value == 1) {
			DoneReloadGun (indexGun);
		}
	}
	public void BeginReloadGun(int index)
	{
		sliderReloadAmmo [index].gameObject.SetActive (true);
		textAmmo [index].gameObject.SetActive (false);
	}
	public void DoneReloadGun(int index)
	{
		sliderReloadAmmo [index].gameObject.SetActive (false);
		textAmmo [index].gameObject.SetActive (true);
	}
	public void SetTextGenade(int _num)
	{
		// Concatenating with an empty string turns the number into text.
		textNumberGenade.text = _num + "" ;
	}
	public void SetTextHealth(int _heal)
	{
		textHealth.text = _heal + "";
	}
	public void SetTextScore(int _score)
	{
		textScore.text = _score + "";
		// The same score also fills the game-over text.
		textScoreOver.text = "Your Score: " + _score ;
	}
}
