using UnityEngine;

public class Cannon_Muzzle : MonoBehaviour
{
    public Light light;
    private float timer;
    public float light_Time = 0.1f, close_Time = 1f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.activeInHierarchy)
        {
            timer += Time.deltaTime;
            if (timer > light_Time)
                light.enabled = false;
            if (timer > close_Time)
            {
                gameObject.SetActive(false);
                light.enabled = true;
                timer = 0f;
            }
        }
    }
}
