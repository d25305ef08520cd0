/*
 * Watches a level's state each frame and ends it with one of three results: success, no ammo or a
 * civilian death. Enemy_Script objects change enemy_Count, success_Timer and civil_Death, and
 * Update reads them. Finish_Scene then shows the matching panel. On a success in the offline scene
 * it also saves the stars and next-level unlock in PlayerPrefs and awards gold, which Count_Coin
 * shows as a rising score. The no-ammo ending leaves the level unfinished, so Take_Extra_Ammo can
 * still resume play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class Game_Engine : MonoBehaviour {

	public bool level_Finished;

	[Range (0, 11)]
	public int ammo_Count;

	public Vector2 ammo_Star_Point;

	public LevelResult result;

	public int enemy_Count;

	public bool civil_Death;

	public float success_Timer;

	public int gold;

	public float timer;

	public int extra_Cannonball_Taken;

	public float no_Ammo_Timer = 15f;

	public enum LevelResult {
		success,
		no_Ammo,
		civil_Death
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (!level_Finished) {


			timer = timer + Time.deltaTime;


			// Each soldier or king resets success_Timer when it starts, so the count must stay at
			// zero or below for just over three seconds to win.
			if (enemy_Count <= 0) {
				success_Timer = success_Timer + Time.deltaTime;
				if (success_Timer > 3f) {
					result = LevelResult.success;
					
					Finish_Scene ();
					level_Finished = true;
				}

			}

			if (civil_Death) {
				result = LevelResult.civil_Death;
				
				Finish_Scene ();
				level_Finished = true;
			}

			if (ammo_Count < 1) {
				no_Ammo_Timer = no_Ammo_Timer - Time.deltaTime;
				if (no_Ammo_Timer <= 5f) {
					GetComponent<UI_Ingame> ().no_Ammo_Counter.text = Mathf.RoundToInt (no_Ammo_Timer).ToString ();
				}
				// level_Finished is not set on this path and the countdown keeps going past zero.
				// Checking the result stops Finish_Scene from running again on every frame.
				if (no_Ammo_Timer < 0f && result != LevelResult.no_Ammo) {

					result = LevelResult.no_Ammo;
					
					Finish_Scene ();
				}

				// Space still works after the defeat panel shows, because the level stays
				// unfinished after running out of ammo.
				if (Input.GetKeyDown (KeyCode.Space)) {
					Take_Extra_Ammo (1);
				}
			}
		}
	}

	void Finish_Scene () {

		GetComponent<UI_Ingame> ().Game_Panel.SetActive (false);

		int temp_Star = 0;

		if (result == LevelResult.success) {

			Camera.main.transform.GetChild (0).gameObject.GetComponent<AudioSource> ().mute = true;

			Camera.main.transform.GetChild (1).gameObject.GetComponent<AudioSource> ().PlayOneShot (GetComponent<UI_Ingame> ().ac_Win);

			GetComponent<UI_Ingame> ().Result_Panel.SetActive (true);
			GetComponent<UI_Ingame> ().panel_Victory.SetActive (true);

			// Example with ammo_Star_Point (2, 5): one ball left gives 1 star, three give 2, and
			// five or more give 3.
			if (ammo_Count < ammo_Star_Point.x) {
				temp_Star = 1;
			} else if (ammo_Count >= ammo_Star_Point.x && ammo_Count < ammo_Star_Point.y) {
				temp_Star = 2;
			} else {
				temp_Star = 3;
			}

			for (int i = 0; i < temp_Star; i++) {
				GetComponent<UI_Ingame> ().stars [i].SetActive (true);
			}

			string sceneName = SceneManager.GetActiveScene ().name;

			if (sceneName == "Level Play") {

				int temp_Level_Id = GetComponent<LevelMaker> ().level_No;

				// The saved value is one more than the stars earned. The next level is set to 1
				// only if it reads 0, which is what PlayerPrefs returns for a missing key.
				int temp_Level_Star = temp_Star + 1;

				if (temp_Level_Star > PlayerPrefs.GetInt ("Level_Point" + temp_Level_Id)) {
					PlayerPrefs.SetInt ("Level_Point" + temp_Level_Id, temp_Level_Star);
				}

				if(PlayerPrefs.GetInt ("Level_Point" + (temp_Level_Id+1)) == 0){
					PlayerPrefs.SetInt ("Level_Point" + (temp_Level_Id+1), 1);

				}

				// Example: a timer of 42.3 rounds up to 43 and gives a bonus of 57. With two
				// stars, gold is 100 + 57 = 157. After 100 seconds the bonus is 0.
				int extra_Gold = Mathf.Clamp (100 - Mathf.CeilToInt (timer), 0, 100);

				gold = temp_Star * 50 + extra_Gold;

				PlayerPrefs.SetInt ("Gold", PlayerPrefs.GetInt ("Gold") + gold);

				GameObject.Find ("Monetizing[SN]").GetComponent<Monetizing_System> ().rewarded_Gold = gold;

				StartCoroutine (Count_Coin ());

				StaticField.Event_Victory (temp_Level_Id);

				if (extra_Cannonball_Taken > 0){
					StaticField.Event_Level_Won_With_Ad_Watched_CannonBall(temp_Level_Id);
				}
				else{
					StaticField.Event_Level_Won_Without_Ad_Watched_CannonBall(temp_Level_Id);
				}

				if (temp_Star == 3){
					StaticField.Event_Level_Won_With_3_Star(temp_Level_Id);
				}
				else if (temp_Star == 2){
					StaticField.Event_Level_Won_With_2_Star(temp_Level_Id);
				}
				else if (temp_Star == 1){
					StaticField.Event_Level_Won_With_1_Star(temp_Level_Id);
				}

				GameObject.Find ("Monetizing[SN]").GetComponent<Monetizing_System> ().Show_Interstitial ();

				Debug.Log ("rr");
			
			}

			else if(sceneName == "Level Play Online") {

				GetComponent<LevelMaker >().Increment_Level ("conquered");

				gold = 50;

				PlayerPrefs.SetInt ("Gold", PlayerPrefs.GetInt ("Gold") + gold);

                StartCoroutine (Count_Coin ());

            }

		

		} else {

			if (result == LevelResult.no_Ammo) {

				int temp_Level_Id = GetComponent<LevelMaker> ().level_No;

				GetComponent<UI_Ingame> ().Result_Panel.SetActive (true);
				GetComponent<UI_Ingame> ().panel_No_Ball_Defeat.SetActive (true);

				StaticField.Event_No_CannonBall(temp_Level_Id);

				// Returning here skips the untagging below and keeps the Human tags, since an
				// extra ball can still resume play.
				return;

			} else if (result == LevelResult.civil_Death) {

				Camera.main.transform.GetChild (1).gameObject.GetComponent<AudioSource> ().PlayOneShot (GetComponent<UI_Ingame> ().ac_Loose);

				int temp_Level_Id = GetComponent<LevelMaker> ().level_No;

				GetComponent<UI_Ingame> ().Result_Panel.SetActive (true);

				GetComponent<UI_Ingame> ().panel_Civil_Death.SetActive (true);

				StaticField.Event_Civil_Death(temp_Level_Id);
			}
		}

		GameObject[] go_Array = GameObject.FindGameObjectsWithTag ("Human");
		for (int i = 0; i < go_Array.Length; i++) {
			go_Array [i].tag = "Untagged";
		}
	}

	private void Take_Extra_Ammo (int count) {

        ammo_Count += count;
		// Setting the result back to success lets the no-ammo check in Update end the level again
		// if this ball also runs out.
		result = LevelResult.success;

		GetComponent<UI_Ingame>().Result_Panel.SetActive (false);
		GetComponent<UI_Ingame>().panel_No_Ball_Defeat.SetActive (false);
		GetComponent<UI_Ingame>().Game_Panel.SetActive (true);

		no_Ammo_Timer = 15f;
		GetComponent<UI_Ingame> ().no_Ammo_Counter.text = string.Empty;
	}

	public IEnumerator Count_Coin(){

		// Raises the score text by one about every 0.01 seconds until it reaches gold. The text
		// must parse as an integer.
		while (gold > int.Parse(GetComponent<UI_Ingame> ().UI_score.text)) {

			GetComponent<UI_Ingame> ().UI_score.text = (int.Parse (GetComponent<UI_Ingame> ().UI_score.text) + 1).ToString ();

			yield return new WaitForSeconds (0.01f);
		}



	}
}
