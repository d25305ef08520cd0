using UnityEngine;

public class WarningPanel : MonoBehaviour
{
    public float timer;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (this.gameObject.activeSelf)
        {
            timer = timer + Time.deltaTime;
            if (timer > 3)
            {
                this.gameObject.SetActive(false);
                timer = 0;
            }
        }

    }
}
