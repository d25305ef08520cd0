using UnityEngine;

public class Cannon_Posion_Area : MonoBehaviour
{
    public float damage_Per_Second = 10f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.tag == "Human")
        {
            collision.GetComponent<Enemy_Script>().health -= damage_Per_Second * Time.deltaTime;
        }
    }
}
