using UnityEngine;
using UnityEngine.UI;

public class VersionTyper : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        GetComponent<Text>().text = "S " + Application.version;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
