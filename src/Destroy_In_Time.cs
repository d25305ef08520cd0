using UnityEngine;

public class Destroy_In_Time : MonoBehaviour {

	public float time;

	// Use this for initialization
	void Start () {
		Destroy (gameObject, time);
	}
}
