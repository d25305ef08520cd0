/*
 * Runs one character's idle gestures and its death, and reports to the Game_Engine on the object
 * tagged Canvas. Soldiers and kings add one to the engine's enemy count when they start and reset
 * its success timer. On death, a soldier subtracts one, a king sets the count to zero and a
 * civilian raises the engine's civil-death flag, which the engine turns into a level result.
 */
using UnityEngine;

public class Enemy_Script : MonoBehaviour {

	public float health = 100f;
	public enum EnemyType {king, soldier, civil};
	public EnemyType enemy_Type;

	public int material_No;

	public Animator anim;

	public float gesture_Time;

	public float gesture_Timer;

	public GameObject health_Slider;

	public AudioClip[] death_FX_Grunts;

	public GameObject death_Sprite;

	// Use this for initialization
	void Start () {
		// The int overload of Random.Range leaves out the maximum, so gesture delays are whole
		// seconds from 7 to 14.
		gesture_Time = Random.Range (7, 15);
		if(enemy_Type == EnemyType.soldier || enemy_Type == EnemyType.king) {
			GameObject.FindGameObjectWithTag ("Canvas").GetComponent<Game_Engine> ().enemy_Count++;
			GameObject.FindGameObjectWithTag ("Canvas").GetComponent<Game_Engine> ().success_Timer = 0f;
		}
	}
	
	void Update () {
		gesture_Timer = gesture_Timer + Time.deltaTime;
		if(gesture_Timer > gesture_Time) {
			Gesture ();
		}
		if (health <= 0f) {

			// With int arguments this gives 0 or 1, which picks one of two death animations.
			anim.SetFloat ("Death_Val", Random.Range (0, 2));
			anim.SetTrigger ("Death");

			health_Slider.transform.parent.gameObject.SetActive (false);

			GetComponent<CapsuleCollider2D> ().size = new Vector2 (0.5f, 0.5f);
			GetComponent<CapsuleCollider2D> ().offset = new Vector2 (0f, 0.15f);

			Camera.main.transform.GetChild (1).gameObject.GetComponent<AudioSource> ().PlayOneShot (death_FX_Grunts [Random.Range (0, death_FX_Grunts.Length)]);

			if (enemy_Type == EnemyType.civil) {
				GameObject.FindGameObjectWithTag ("Canvas").GetComponent<Game_Engine> ().civil_Death = true;
			} else if (enemy_Type == EnemyType.soldier) {
				GameObject.FindGameObjectWithTag ("Canvas").GetComponent<Game_Engine> ().enemy_Count--;
			} else if (enemy_Type == EnemyType.king) {
				GameObject.FindGameObjectWithTag ("Canvas").GetComponent<Game_Engine> ().enemy_Count = 0;
			}

			death_Sprite.SetActive (true);

			// Disabling the script stops Update, so the death block runs only once. Without this,
			// a soldier would lower the enemy count on every frame.
			GetComponent<Enemy_Script> ().enabled = false;

		}
		health_Slider.transform.localScale = new Vector3 (health/100f, 1f, 1f);
	}

    private void Gesture() {
		anim.SetFloat ("Normal_Gesture_Val",Random.Range(0,6));
		anim.SetFloat ("Provoke_Gesture_Val",Random.Range(0,6));
		if(enemy_Type == EnemyType.civil) {
			anim.SetTrigger ("Normal_Gesture");
		} else {
			// rnd is 0, 1 or 2, and only 0 gives a normal gesture, so soldiers and kings provoke
			// about two times in three.
			int rnd = Random.Range (0, 3);
			if (rnd < 1) {
				anim.SetTrigger ("Normal_Gesture");
			} else {
				anim.SetTrigger ("Provoke_Gesture");
			}
		}
		gesture_Time = Random.Range (7, 15);
		gesture_Timer = 0f;
    }
}
