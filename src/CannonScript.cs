/*
 * Drives one cannon crew each frame: drag input tilts the barrel within limits, a fire order
 * passes through a stance cycle that the crew animations and Cannoneers_Local_Script advance, and
 * a launch flag spawns and pushes a ball while the camera pans toward the castle. The stance field
 * is shared state. Fire_Cannon moves it from ready to fireOrder and turns fireOrder and launching
 * into waiting. Cannoneers_Local_Script writes launching, loading and ready back into it. Aiming,
 * firing, launching and the camera pan run in that order, and all of them stop while the level is
 * finished or the game is paused.
 */
using UnityEngine;
public class CannonScript : MonoBehaviour
{
    /// <summary>
    /// Firing cycle: ready accepts a new order, fireOrder and launching each last one frame before
    /// becoming waiting, and loading holds while the loader fetches the next ball until the crew
    /// script sets ready.
    /// </summary>
    public enum CannonStance
    {
        ready,
        fireOrder,
        launching,
        loading,
        waiting
    }
    public CannonStance stance;
    /// <summary>
    /// Target end of the camera pan; cam_Look_Timer moves toward 0 for cannon and toward 1 for
    /// castle.
    /// </summary>
    public enum CamLookPoint
    {
        cannon,
        castle
    }
    public float cam_Look_Timer = 1f;
    public CamLookPoint cam_Look_Point;
    public GameObject cam;
    /// <summary>
    /// Mirrors Cannon_Ball.CannonBallType; Instantiate_Cannon_Ball maps each value by name, so a
    /// value added here needs a matching branch there.
    /// </summary>
    public enum CannonBallType
    {
        wood_Ball,
        iron_Ball,
        spike_Ball,
        fire_Ball,
        frost_Ball,
        acid_Ball,
        electric_Ball,
        poison_Ball,
        explosive_Ball,
        explosive_Fuse_Ball
    }
    public CannonBallType cannon_Ball_Type;
    

    public GameObject cannon_Rotate_Pivot;
    public GameObject cannon_Ball_Instantiate_Pivot;
    /// <summary>
    /// x is the lowest and y the highest barrel angle in degrees around z; Rotate_Cannon clamps
    /// cannon_Angle between them.
    /// </summary>
    public Vector2 cannon_Max_Rotate_Value;
    public float cannon_Angle;

    public GameObject soldier_Captain;
    public GameObject soldier_Wheeler;
    public GameObject soldier_Launcher;
    public GameObject soldier_Loader;
    public GameObject ammo;
    public GameObject flag1;
    public GameObject flag2;
    public Material[] flag_Materials;
    /// <summary>
    /// Shared by the loader's run and walk legs; it drives the turn Lerp and is reset to 0 on
    /// arrival at either end.
    /// </summary>
    public float timer;
    /// <summary>
    /// Set by Cannoneers_Local_Script.Launch and consumed once by Launch_Ball on a later Update.
    /// </summary>
    public bool launch;
    public GameObject prefab_Cannon_Ball;
    public GameObject particle_Cannon_Explosion;
    public float cannon_Power;
    public GameObject Instantiated_Cannon_Ball;
    public GameObject canvas;
    /// <summary>
    /// Request flag read once by Fire_Cannon; it is cleared whether or not the shot was accepted,
    /// so requests do not queue.
    /// </summary>
    public bool give_Fire_Order;

    public AudioSource AS_music, AS_fx, AS_fx2;
    public AudioClip[] cannon_Fire_Sounds;
    public AudioClip[] cannoneers_FX_Fire_Order;
    public AudioClip[] cannoneers_FX_Launching;
    public AudioClip[] cannoneers_FX_Loading;
    public AudioClip cannoneers_FX_Rotate_Loop;
    /// <summary>
    /// Pointer positions normalized to -1..1 per axis; Final is the drag offset from the press
    /// point, clamped per axis.
    /// </summary>
    public Vector2 touch_Rotate_First_Pos, touch_Rotate_Current_Pos, touch_Rotate_Final_Pos;
    // Start is called before the first frame update
    void Start()
    {
        canvas = GameObject.FindGameObjectWithTag("Canvas");
        Load_Upgrade_Pref_Values();
        // Unparented so the world position written in Camera_Control is not shifted again by the
        // cannon hierarchy.
        cam.transform.SetParent(null);
        Show_Purchased_Items();
    }

    // Update is called once per frame
    void Update()
    {
        // Early return freezes aiming, firing, launching and the camera pan together.
        if (canvas.GetComponent<UI_Ingame>().pause == true || canvas.GetComponent<Game_Engine>().level_Finished == true)
        {
            return;
        }

        Rotate_Cannon();
        Fire_Cannon();
        Launch_Ball();

        Camera_Control();
    }

    void Camera_Control()
    {
        // At 0.6 per second a full pan between the two ends takes about 1.67 seconds; Clamp01
        // stops the timer at either end.
        if (cam_Look_Point == CamLookPoint.cannon)
        {
            cam_Look_Timer -= 0.6f * Time.deltaTime;
        }
        else if(cam_Look_Point == CamLookPoint.castle)
        {
            cam_Look_Timer += 0.6f * Time.deltaTime;
        }

        cam_Look_Timer = Mathf.Clamp01(cam_Look_Timer);

        // Only x is interpolated, from -3.5 to 50; y follows the orthographic size minus one and z
        // stays at -20. Example: timer 0.5 gives x 23.25.
        cam.transform.position = Vector3.Lerp(new Vector3(-3.5f, cam.GetComponent<Camera>().orthographicSize - 1, -20), new Vector3(50, cam.GetComponent<Camera>().orthographicSize - 1, -20), cam_Look_Timer);
    }


    void Rotate_Cannon()
    {
        float KB_Mouse_Percentage = 0;
        if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {

            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    float x, y;
                    // Maps the pixel to -1..1; Screen.width / 2 is integer division. With width
                    // 1920, a touch at x 1440 gives 1440 / 960 - 1 = 0.5.
                    x = Input.GetTouch(0).position.x / (Screen.width / 2) - 1f;
                    y = Input.GetTouch(0).position.y / (Screen.height / 2) - 1f;
                    touch_Rotate_First_Pos = new Vector2(x, y);
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary)
                {
                    float x, y;
                    x = Input.GetTouch(0).position.x / (Screen.width / 2) - 1f;
                    y = Input.GetTouch(0).position.y / (Screen.height / 2) - 1f;

                    touch_Rotate_Current_Pos = new Vector2(x, y);

                    // Only the vertical part of this offset steers the barrel below; dragging half
                    // the screen height upward gives y 1.0.
                    touch_Rotate_Final_Pos = touch_Rotate_Current_Pos - touch_Rotate_First_Pos;
                    touch_Rotate_Final_Pos = new Vector2(Mathf.Clamp(touch_Rotate_Final_Pos.x, -1f, 1f), Mathf.Clamp(touch_Rotate_Final_Pos.y, -1f, 1f));
                }
            }
            else
            {
                // With no touch the drive drops to zero, so the barrel and the wheel sound both
                // stop.
                touch_Rotate_Final_Pos = Vector2.zero;
            }
            KB_Mouse_Percentage = Mathf.Clamp(touch_Rotate_Final_Pos.y, -1f, 1f);

            
        }

        else if(Application.platform == RuntimePlatform.WebGLPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            // Same scheme as touch, using the left mouse button: the press point is stored on the
            // down frame and the offset is recomputed while the button is held.
            if (Input.GetMouseButtonDown(0))
            {
                float x, y;
                x = Input.mousePosition.x / (Screen.width / 2) - 1f;
                y = Input.mousePosition.y / (Screen.height / 2) - 1f;
                touch_Rotate_First_Pos = new Vector2(x, y);
            }
            if (Input.GetMouseButton(0))
            {
                float x, y;
                x = Input.mousePosition.x / (Screen.width / 2) - 1f;
                y = Input.mousePosition.y / (Screen.height / 2) - 1f;

                touch_Rotate_Current_Pos = new Vector2(x, y);

                touch_Rotate_Final_Pos = touch_Rotate_Current_Pos - touch_Rotate_First_Pos;
                touch_Rotate_Final_Pos = new Vector2(Mathf.Clamp(touch_Rotate_Final_Pos.x, -1f, 1f), Mathf.Clamp(touch_Rotate_Final_Pos.y, -1f, 1f));
            }
            else
            {
                touch_Rotate_Final_Pos = Vector2.zero;
            }
            KB_Mouse_Percentage = Mathf.Clamp(touch_Rotate_Final_Pos.y, -1f, 1f);

            
        }
        

        // A nonzero drive plays the wheeler's rotate animation with the inverted value and starts
        // the loop clip only when the fx2 source is idle, so the clip is not restarted every
        // frame.
        if(KB_Mouse_Percentage != 0)
        {
            soldier_Wheeler.GetComponent<Animator>().SetBool("Rotating", true);
            soldier_Wheeler.GetComponent<Animator>().SetFloat("Rotating_Val", -KB_Mouse_Percentage);
            if (!AS_fx2.isPlaying)
            {
                AS_fx2.PlayOneShot(cannoneers_FX_Rotate_Loop);
            }
            
        }
        else
        {
            soldier_Wheeler.GetComponent<Animator>().SetBool("Rotating", false);
            AS_fx2.Stop();
        }

        // Up to 25 degrees per second at full drag; a drag of 0.5 held for one second adds 12.5
        // degrees before the clamp to cannon_Max_Rotate_Value.
        cannon_Angle += KB_Mouse_Percentage * 25 * Time.deltaTime;
        cannon_Angle = Mathf.Clamp(cannon_Angle, cannon_Max_Rotate_Value.x, cannon_Max_Rotate_Value.y);
        cannon_Rotate_Pivot.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, cannon_Angle));
    }


    void Fire_Cannon()
    {
        if(give_Fire_Order == true)
        {
            // An order is accepted only when the camera is not headed to the castle, the crew is
            // ready and ammo remains; ammo is spent when the order is given, not at launch.
            if (cam_Look_Point != CamLookPoint.castle && stance == CannonStance.ready && canvas.GetComponent<Game_Engine>().ammo_Count > 0)
            {
                canvas.GetComponent<Game_Engine>().ammo_Count--;
                stance = CannonStance.fireOrder;
            }
            give_Fire_Order = false;
        }
        
        // Return leg: in the Walk state the loader turns from 90 to 270 degrees over the first
        // second of timer (Lerp clamps t at 1) and walks at one unit per second until within 0.1
        // of (-6, 0, 1.5), then Stance 0 is set.
        if(soldier_Loader.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Walk"))
        {
            var dist = Vector3.Distance(soldier_Loader.transform.position, new Vector3(-6, 0, 1.5f));
            if (dist > 0.1f)
            {
                timer += Time.deltaTime;
                soldier_Loader.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(new Vector3(0, 90f, 0)), Quaternion.Euler(new Vector3(0, 270, 0)), timer);
                // y and z are re-pinned each frame so the turn and the forward step move the
                // loader only along x.
                soldier_Loader.transform.localPosition = new Vector3(soldier_Loader.transform.localPosition.x, 0f, 1.5f);
                soldier_Loader.transform.Translate(Vector3.forward * Time.deltaTime);
                
            }
            else
            {
                timer = 0f;
                soldier_Loader.GetComponent<Animator>().SetInteger("Stance", 0);
            }
            
        }
        
        // fireOrder and launching each set one animator trigger and then park in waiting, so each
        // trigger is set once; the crew script moves the stance on.
        if(stance == CannonStance.fireOrder)
        {
            soldier_Captain.GetComponent<Animator>().SetTrigger("FireOrder");
            stance = CannonStance.waiting;
        }
        if (stance == CannonStance.launching)
        {
            soldier_Launcher.GetComponent<Animator>().SetTrigger("Launch");
            stance = CannonStance.waiting;
        }
        
        if (stance == CannonStance.loading)
        {
            // With no ammo left the stance stays loading, so Fire_Cannon never sees ready again
            // and accepts no further orders.
            if(canvas.GetComponent<Game_Engine>().ammo_Count > 0)
            {

                // Idle goes to Stance 1 to start the run; in Run the loader turns from 270 to 90
                // degrees and moves at two units per second until within 0.1 of (-2, 0, 1.5),
                // where Stance 3 hands over to the grab and place states handled by
                // Cannoneers_Local_Script.GrabPlaceBall.
                if(soldier_Loader.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                {
                    soldier_Loader.GetComponent<Animator>().SetInteger("Stance", 1);
                   
                }
                if(soldier_Loader.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Run"))
                {
                    var dist = Vector3.Distance(soldier_Loader.transform.position, new Vector3(-2, 0, 1.5f));
                    if (dist > 0.1f)
                    {
                        
                        timer += Time.deltaTime;
                        soldier_Loader.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(new Vector3(0, 270f, 0)), Quaternion.Euler(new Vector3(0, 90f, 0)), timer);
                        soldier_Loader.transform.localPosition = new Vector3(soldier_Loader.transform.localPosition.x, 0f, 1.5f);
                        soldier_Loader.transform.Translate(Vector3.forward * 2 * Time.deltaTime);
                    }
                    else
                    {
                        timer = 0f;
                        soldier_Loader.GetComponent<Animator>().SetInteger("Stance", 3);
                    }
                }
            }
            
        }
    }

    void Launch_Ball()
    {
        if(launch == true)
        {
            // Resetting the timer to 0 before switching to castle makes the pan start from the
            // cannon view in this same frame.
            cam_Look_Timer = 0f;
            cam_Look_Point = CamLookPoint.castle;
            Instantiate_Cannon_Ball();
            launch = false;
        }
    }

    void Instantiate_Cannon_Ball()
    {
        // The ball takes the barrel pivot's rotation, so the relative impulse below points along
        // the barrel.
        GameObject clone = Instantiate(prefab_Cannon_Ball, cannon_Ball_Instantiate_Pivot.transform.position, cannon_Rotate_Pivot.transform.rotation);
        Instantiated_Cannon_Ball = clone;
        // Copies this script's ball type into the spawned Cannon_Ball's own enum; the two enums
        // are matched by name, with one branch per value.
        if (cannon_Ball_Type == CannonBallType.iron_Ball)
        {
            clone.GetComponent<Cannon_Ball>().cannon_Ball_Type = Cannon_Ball.CannonBallType.iron_Ball;
        }
        if (cannon_Ball_Type == CannonBallType.wood_Ball)
        {
            clone.GetComponent<Cannon_Ball>().cannon_Ball_Type = Cannon_Ball.CannonBallType.wood_Ball;
        }
        if (cannon_Ball_Type == CannonBallType.spike_Ball)
        {
            clone.GetComponent<Cannon_Ball>().cannon_Ball_Type = Cannon_Ball.CannonBallType.spike_Ball;
        }
        if (cannon_Ball_Type == CannonBallType.fire_Ball)
        {
            clone.GetComponent<Cannon_Ball>().cannon_Ball_Type = Cannon_Ball.CannonBallType.fire_Ball;
        }
        if (cannon_Ball_Type == CannonBallType.frost_Ball)
        {
            clone.GetComponent<Cannon_Ball>().cannon_Ball_Type = Cannon_Ball.CannonBallType.frost_Ball;
        }
        if (cannon_Ball_Type == CannonBallType.acid_Ball)
        {
            clone.GetComponent<Cannon_Ball>().cannon_Ball_Type = Cannon_Ball.CannonBallType.acid_Ball;
        }
        if (cannon_Ball_Type == CannonBallType.electric_Ball)
        {
            clone.GetComponent<Cannon_Ball>().cannon_Ball_Type = Cannon_Ball.CannonBallType.electric_Ball;
        }
        if (cannon_Ball_Type == CannonBallType.poison_Ball)
        {
            clone.GetComponent<Cannon_Ball>().cannon_Ball_Type = Cannon_Ball.CannonBallType.poison_Ball;
        }
        if (cannon_Ball_Type == CannonBallType.explosive_Ball)
        {
            clone.GetComponent<Cannon_Ball>().cannon_Ball_Type = Cannon_Ball.CannonBallType.explosive_Ball;
        }
        if (cannon_Ball_Type == CannonBallType.explosive_Fuse_Ball)
        {
            clone.GetComponent<Cannon_Ball>().cannon_Ball_Type = Cannon_Ball.CannonBallType.explosive_Fuse_Ball;
        }

        // The int overload of Random.Range excludes its upper bound, so any clip index from 0 to
        // Length - 1 can be picked.
        AS_fx.GetComponent<AudioSource>().PlayOneShot(cannon_Fire_Sounds[Random.Range(0, cannon_Fire_Sounds.Length)]);
        // Deactivating and then activating restarts the muzzle effect; Cannon_Muzzle turns itself
        // off after its close time.
        particle_Cannon_Explosion.SetActive(false);
        particle_Cannon_Explosion.SetActive(true);
        // Impulse along the ball's local right, which is the barrel direction, with size
        // cannon_Power.
        clone.GetComponent<Rigidbody2D>().AddRelativeForce(Vector3.right * cannon_Power, ForceMode2D.Impulse);
    }

    void Load_Upgrade_Pref_Values()
    {

    }

    void Show_Cannon_Balls()
    {
        // Enables the first ammo_Count - 1 children of ammo; with 5 shots, children 0 to 3 are
        // shown.
        for(int i=0;i < canvas.GetComponent<Game_Engine>().ammo_Count - 1; i++)
        {
            ammo.transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    void Show_Purchased_Items()
    {
        // For each flag, the first index from 0 to 11 whose PlayerPrefs value is 2 selects that
        // material and ends the scan; GetInt yields 0 for a missing key, so with no match the flag
        // keeps its current material. flag_Materials needs an entry at any matched index.
        for (int i = 0; i < 12; i++)
        {
            if (PlayerPrefs.GetInt("PI_LF_" + i.ToString()) == 2)
            {
                flag1.GetComponent<Renderer>().material = flag_Materials[i];
                break;
            }
        }
        for (int i = 0; i < 12; i++)
        {
            if (PlayerPrefs.GetInt("PI_RF_" + i.ToString()) == 2)
            {
                flag2.GetComponent<Renderer>().material = flag_Materials[i];
                break;
            }
        }
    }
}
