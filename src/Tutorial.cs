/*
 * Steps a tutorial panel through pages: each page pairs a translated hint string with one
 * GameObject that is shown alone, and the panel hides once the page index reaches the number of
 * strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    public GameObject tutorial_Panel;
    public string[] tutorial_string;

    public GameObject[] tutorial_objects;

    /// <summary>
    /// Index into both tutorial_string and tutorial_objects, so tutorial_objects needs an entry for
    /// every page below tutorial_string.Length.
    /// </summary>
    public int tutorialPage = 0;

    public Text tutorial_text;

    // Use this for initialization
    void Start()
    {
        // tutorial_string must hold at least one entry; otherwise this index is out of range.
        tutorial_text.text = MultiLanguage.Translate(tutorial_string[tutorialPage], false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// With 3 strings on page 2, the page becomes 3, which equals the length, so the panel is
    /// hidden instead of showing a page.
    /// </summary>
    public void Button_Tutorial_Next()
    {
        if (tutorialPage < tutorial_string.Length)
        {
            tutorialPage++;
        }
        if (tutorialPage == tutorial_string.Length)
        {
            tutorial_Panel.SetActive(false);
        }
        else
        {
            foreach (GameObject g in tutorial_objects)
            {
                g.SetActive(false);
            }
            tutorial_objects[tutorialPage].SetActive(true);

            tutorial_text.text = MultiLanguage.Translate(tutorial_string[tutorialPage], false);
        }
    }

    public void Button_Close_Tutorial()
    {
        tutorial_Panel.SetActive(false);
    }

}
