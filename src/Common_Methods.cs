/*
 * Clicking the left mouse button casts a 3D ray from the main camera each frame and logs the hit
 * point. The other methods turn touch drags into bounded angles, report async scene load progress
 * to a slider and label, stream a URL video into a RawImage with its sound, and aim the transform
 * at a target. The coroutines run only when started with StartCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public class Common_Methods : MonoBehaviour
{
    /// <summary>
    /// Drag state for Android_Touch_Control: the press position, the current position, the
    /// resulting angles and the angles captured at the press.
    /// </summary>
    Vector3 firstpoint;
    Vector3 secondpoint;
    float xAngle = 0.0f;
    float yAngle = 0.0f;
    float xAngTemp = 0.0f;
    float yAngTemp = 0.0f;

    [Header("Loading_Values")]
    public Slider loading_Slider;
    public Text loading_Progress;

    [Header("Play_Video")]
    public RawImage image;
    public string videoUrl;
    public VideoClip videoToPlay;
    private VideoPlayer videoPlayer;
    private VideoSource videoSource;
    private AudioSource audioSource;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray mouseWorldPos = Camera.main.ScreenPointToRay(Input.mousePosition);

            // Rays reach 1000 units and hit only 3D colliders; the drawn line appears in the Scene
            // view only.
            if (Physics.Raycast(mouseWorldPos, out RaycastHit hit, 1000f))
            {
                Debug.DrawLine(mouseWorldPos.origin, hit.point);
                Debug.Log(hit.point);
            }
        }
    }

    void Android_Touch_Control(GameObject obj)
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                xAngle = 0.0f;
                yAngle = 0.0f;
                firstpoint = Input.GetTouch(0).position;
                xAngTemp = xAngle;
                yAngTemp = yAngle;
            }

            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                secondpoint = Input.GetTouch(0).position;
                // The angle grows by half the drag taken as a fraction of the screen, so a drag
                // across the full width adds 0.5; the ±100 clamp bounds the result.
                yAngle = yAngTemp + (secondpoint.y - firstpoint.y) * 0.5f / Screen.height;
                xAngle = xAngTemp + (secondpoint.x - firstpoint.x) * 0.5f / Screen.width;

                yAngle = Mathf.Clamp(yAngle, -100f, 100f);
                xAngle = Mathf.Clamp(xAngle, -100f, 100f);
            }
        }
    }

    void Android_Touch_Screen_Axis()
    {
        float x = 1f - Input.GetTouch(0).position.x / (Screen.width / 2);
        float y = 1f - Input.GetTouch(0).position.y / (Screen.height / 2);
    }


    IEnumerator Loading_Scene_Process(string lvlName)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(lvlName);
        while (!operation.isDone)
        {
            // Unity reports load progress up to 0.9 until activation, so dividing by 0.9 maps that
            // to 1; progress 0.45 gives 0.5 and shows 50%.
            float progress = operation.progress / .9f;
            int p = Mathf.CeilToInt(progress * 100);
            loading_Slider.value = progress;
            string prog = p.ToString();
            loading_Progress.text = prog + "%";
            yield return null;
        }
    }


    IEnumerator playVideo()
    {

        // With no network the method only logs and ends without adding any components.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("Error. Check internet connection!");
        }
        else
        {
            videoPlayer = gameObject.AddComponent<VideoPlayer>();
            audioSource = gameObject.AddComponent<AudioSource>();

            videoPlayer.playOnAwake = false;
            audioSource.playOnAwake = false;
            audioSource.Pause();

            videoPlayer.source = VideoSource.VideoClip;

            //Set the video source to URL (and not video file)
            videoPlayer.source = VideoSource.Url;

            //Set the video url
            videoPlayer.url = videoUrl;

            //Set Audio Output to AudioSource
            videoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;

            //Assign the Audio from Video to AudioSource to be played
            videoPlayer.EnableAudioTrack(0, true);
            videoPlayer.SetTargetAudioSource(0, audioSource);

            //Set video To Play then prepare Audio to prevent Buffering
            videoPlayer.clip = videoToPlay;
            // Preparing first lets the texture assignment and playback wait until the video is
            // ready; the loop checks once per frame.
            videoPlayer.Prepare();

            //Wait until video is prepared
            while (!videoPlayer.isPrepared)
            {
                yield return null;
            }
            Debug.Log("Done Preparing Video");

            //Assign the Texture from Video to RawImage to be displayed
            image.texture = videoPlayer.texture;

            //Play Video
            videoPlayer.Play();
            
            //Play Sound
            audioSource.Play();
            // Hides the first child once playback starts.
            transform.GetChild(0).gameObject.SetActive(false);

            Debug.Log("Playing Video");
            while (videoPlayer.isPlaying)
            {
                // Logs the whole seconds elapsed every frame until playback stops.
                Debug.LogWarning("Video Time: " + Mathf.FloorToInt((float)videoPlayer.time));
                yield return null;
            }
            Debug.Log("Done Playing Video");
        }
    }

    void SpecificLookRotation(Transform target)
    {
        var relativePos = target.position - transform.position;
        // Multiplying by Euler(0, 0, 0) is the identity, so the transform faces the target with
        // the default up direction.
        var fake_Guide_Rotation = Quaternion.LookRotation(relativePos) * Quaternion.Euler(new Vector3(0, 0, 0));
        transform.rotation = fake_Guide_Rotation;
    }
}
