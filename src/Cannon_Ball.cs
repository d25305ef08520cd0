/*
 * Drives a fired cannon ball whose behaviour depends on cannon_Ball_Type. Start shows the matching
 * visual, OnCollisionEnter2D applies impact damage or a status effect to Building_Part or
 * Enemy_Script targets, and Update runs the timed states set by collisions or by Start. Damage
 * follows a kinetic-energy form, half of mass times squared relative speed, scaled by a per-type
 * factor. Impact visuals are children that are detached before the ball is destroyed, so they keep
 * playing, and Play_First_Touch_Sound lets each ball make at most one impact sound. Several types
 * destroy the ball on first contact, while poison and fuse balls wait for a five-second timer.
 */
using UnityEngine;

public class Cannon_Ball : MonoBehaviour
{
    public enum CannonBallType
    {
        wood_Ball
        , iron_Ball
        ,spike_Ball
        ,fire_Ball
        ,frost_Ball
        ,acid_Ball
        ,electric_Ball
        ,poison_Ball
        ,explosive_Ball
        ,explosive_Fuse_Ball
    }
    public CannonBallType cannon_Ball_Type;
    /// <summary>
    /// Indexed in CannonBallType order, from 0 for wood_Ball to 9 for explosive_Fuse_Ball, so its
    /// entries must follow the enum.
    /// </summary>
    public GameObject[] cannon_Ball_Type_Objects;
    /// <summary>
    /// Uses the same indexing as the type objects. Only entries 3, 6, 8 and 9 are read, each a
    /// child that is detached on impact.
    /// </summary>
    public GameObject[] impact_Particles;
    /// <summary>
    /// Makes the poison and explosive balls react only to their first collision.
    /// </summary>
    public bool detonated;
    public bool poison_Active;
    public GameObject poison_Effect_Area;
    /// <summary>
    /// Seconds since the poison was released; the area stays shown until this passes five.
    /// </summary>
    float poison_Effect_Timer;

    public bool explosion_Active;
    /// <summary>
    /// Starts counting from Start, which arms the fuse ball; the ball explodes once this passes
    /// five seconds.
    /// </summary>
    public float explosion_Fuse_Timer;
    public bool explosion_Fuse_Active;

    /// <summary>
    /// Wood, iron and spike balls apply this as 1 plus the factor, so 0 means plain kinetic damage.
    /// The fire ball applies fire_Ball_Damage_Factor unchanged.
    /// </summary>
    public int wood_Ball_Damage_Factor;
    public int iron_Ball_Damage_Factor;
    public int spike_Ball_Damage_Factor;
    public int fire_Ball_Damage_Factor;
    public int explosive_Range_Factor;
    public int explosive_Damage_Factor;
    public int fire_Burn_Speed_Factor;
    public int poison_Damage_Factor;
    public int poison_Duration_Factor;

    /// <summary>
    /// Indexed by CannonBallType like the type objects; entry 9 also serves as the fuse explosion
    /// sound.
    /// </summary>
    public AudioClip[] first_Touch_Material_Sounds;
    public AudioClip[] first_Touch_Human_Sounds;
    public bool first_Touch_Sound_Played;

    /// <summary>
    /// An empty object parented to the hit structure's root at the spike's point of impact; a
    /// pinned ball follows it.
    /// </summary>
    public GameObject pin_Object;
    public bool isPinned;

    public float damage_Factor = 1f;
    // Start is called before the first frame update
    void Start()
    {
        // Switches on only the visual of the chosen type. The fuse ball also arms its timer here,
        // so its five seconds count from spawn, not from impact.
        if(cannon_Ball_Type == CannonBallType.wood_Ball)
        {
            cannon_Ball_Type_Objects[0].SetActive(true);
        }
        if (cannon_Ball_Type == CannonBallType.iron_Ball)
        {
            cannon_Ball_Type_Objects[1].SetActive(true);
        }
        if (cannon_Ball_Type == CannonBallType.spike_Ball)
        {
            cannon_Ball_Type_Objects[2].SetActive(true);
        }
        if (cannon_Ball_Type == CannonBallType.fire_Ball)
        {
            cannon_Ball_Type_Objects[3].SetActive(true);
        }
        if (cannon_Ball_Type == CannonBallType.frost_Ball)
        {
            cannon_Ball_Type_Objects[4].SetActive(true);
        }
        if (cannon_Ball_Type == CannonBallType.acid_Ball)
        {
            cannon_Ball_Type_Objects[5].SetActive(true);
        }
        if (cannon_Ball_Type == CannonBallType.electric_Ball)
        {
            cannon_Ball_Type_Objects[6].SetActive(true);
        }
        if (cannon_Ball_Type == CannonBallType.poison_Ball)
        {
            cannon_Ball_Type_Objects[7].SetActive(true);
        }
        if (cannon_Ball_Type == CannonBallType.explosive_Ball)
        {
            cannon_Ball_Type_Objects[8].SetActive(true);
        }
        if (cannon_Ball_Type == CannonBallType.explosive_Fuse_Ball)
        {
            cannon_Ball_Type_Objects[9].SetActive(true);
            explosion_Fuse_Active = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A pinned spike ball copies its pin each frame, so it moves with the structure it is
        // stuck in. If the pin is gone, for example because the structure's root was destroyed,
        // the ball is destroyed too.
        if (isPinned)
        {
            if(pin_Object == null)
            {
                Destroy(gameObject);
            }
            else
            {
                transform.position = pin_Object.transform.position;
                transform.rotation = pin_Object.transform.rotation;
            }
        }
        // Poison lasts five seconds after the first hit. Destroy only takes effect after the
        // current frame's updates, so the following SetParent(null) still runs, and the poison
        // area stays in the scene after the ball is gone.
        if (poison_Active)
        {
            poison_Effect_Timer += Time.deltaTime;
            if(poison_Effect_Timer > 5f)
            {
                Destroy(gameObject);
                poison_Effect_Area.transform.SetParent(null);
            }
            else
            {
                poison_Effect_Area.SetActive(true);
            }
        }

        // Fires once the timer passes five seconds, whether or not the ball has hit anything. The
        // explosion particle is detached before the ball is destroyed, so it keeps playing.
        if (explosion_Fuse_Active)
        {
            if(explosion_Fuse_Timer > 5f)
            {
                if(impact_Particles[9] != null)
                {
                    Camera.main.transform.GetChild(1).GetComponent<AudioSource>().PlayOneShot(first_Touch_Material_Sounds[9]);
                    impact_Particles[9].transform.SetParent(null);
                    impact_Particles[9].gameObject.SetActive(true);
                }
                Destroy(gameObject);
            }
            else
            {
                explosion_Fuse_Timer += Time.deltaTime;
            }
        }


    }

    /// <summary>
    /// Called each physics step while the ball touches something, but only the fire ball acts here.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (cannon_Ball_Type == CannonBallType.wood_Ball)
        {

        }
        if (cannon_Ball_Type == CannonBallType.iron_Ball)
        {

        }
        if (cannon_Ball_Type == CannonBallType.spike_Ball)
        {

        }
        if (cannon_Ball_Type == CannonBallType.fire_Ball)
        {
            try
            {
                // Lowers burn resistance by 1 plus the factor per second. With factor 2, a mass-60
                // wood part, which starts at 1, ignites after about a third of a second. Targets
                // without a Building_Part, such as humans, throw a null reference that the empty
                // catch swallows.
                collision.gameObject.GetComponent<Building_Part>().burn_Resistance -= (1 + fire_Burn_Speed_Factor) * Time.deltaTime;
            }
            catch
            {

            }
           

        }
        if (cannon_Ball_Type == CannonBallType.frost_Ball)
        {

        }
        if (cannon_Ball_Type == CannonBallType.acid_Ball)
        {

        }
        if (cannon_Ball_Type == CannonBallType.electric_Ball)
        {

        }
        if (cannon_Ball_Type == CannonBallType.poison_Ball)
        {

        }
        if (cannon_Ball_Type == CannonBallType.explosive_Ball)
        {

        }

    }

    /// <summary>
    /// Each branch checks the ball's own type, then the tag of what it hit. Building_Material
    /// objects must carry a Building_Part and Human objects an Enemy_Script, and both need a
    /// Rigidbody2D for the relative speed.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (cannon_Ball_Type == CannonBallType.wood_Ball)
        {
            if (collision.gameObject.tag == "Building_Material")
            {
                float sqr_Speed = (GetComponent<Rigidbody2D>().velocity - collision.gameObject.GetComponent<Rigidbody2D>().velocity).sqrMagnitude;
                float mass = GetComponent<Rigidbody2D>().mass;
                // Half of mass times squared relative speed, times 1 plus the factor. Relative
                // speed 10, mass 2 and factor 1 give 100 * 2 * 0.5 * 2 = 200.
                float damage = (((sqr_Speed * mass) * .5f) * (1 + wood_Ball_Damage_Factor));

                collision.gameObject.GetComponent<Building_Part>().durability -= damage;
                Play_First_Touch_Sound(collision.gameObject.tag, damage);
            }
            if (collision.gameObject.tag == "Human")
            {
                float sqr_Speed = (GetComponent<Rigidbody2D>().velocity - collision.gameObject.GetComponent<Rigidbody2D>().velocity).sqrMagnitude;
                float mass = GetComponent<Rigidbody2D>().mass;
                float damage = (((sqr_Speed * mass) * .5f) * (1 + wood_Ball_Damage_Factor));

                collision.gameObject.GetComponent<Enemy_Script>().health -= damage;
                Play_First_Touch_Sound(collision.gameObject.tag, damage);
            }


        }
        if (cannon_Ball_Type == CannonBallType.iron_Ball)
        {

            if (collision.gameObject.tag == "Building_Material")
            {
                float sqr_Speed = (GetComponent<Rigidbody2D>().velocity - collision.gameObject.GetComponent<Rigidbody2D>().velocity).sqrMagnitude;
                float mass = GetComponent<Rigidbody2D>().mass;
                float damage = (((sqr_Speed * mass) * .5f) * (1 + iron_Ball_Damage_Factor));

                collision.gameObject.GetComponent<Building_Part>().durability -= damage;
                Play_First_Touch_Sound(collision.gameObject.tag, damage);
            }
            if (collision.gameObject.tag == "Human")
            {
                float sqr_Speed = (GetComponent<Rigidbody2D>().velocity - collision.gameObject.GetComponent<Rigidbody2D>().velocity).sqrMagnitude;
                float mass = GetComponent<Rigidbody2D>().mass;
                float damage = (((sqr_Speed * mass) * .5f) * (1 + iron_Ball_Damage_Factor));

                collision.gameObject.GetComponent<Enemy_Script>().health -= damage;
                Play_First_Touch_Sound(collision.gameObject.tag, damage);
            }
        }
        if (cannon_Ball_Type == CannonBallType.spike_Ball)
        {
            // Once pinned the spike ignores further contacts; its physics is also switched off
            // below, so none should arrive.
            if (isPinned)
            {
                return;
            }

            // Passes 1000 so the sound threshold of 10 is always cleared, whatever the impact
            // speed.
            Play_First_Touch_Sound(collision.gameObject.tag, 1000f);

            if (collision.gameObject.tag == "Building_Material")
            {
                float sqr_Speed = (GetComponent<Rigidbody2D>().velocity - collision.gameObject.GetComponent<Rigidbody2D>().velocity).sqrMagnitude;
                float mass = GetComponent<Rigidbody2D>().mass;
                float damage = (((sqr_Speed * mass) * .5f) * (1 + spike_Ball_Damage_Factor));

                collision.gameObject.GetComponent<Building_Part>().durability -= damage;
                // Parenting the pin to the hit object's root makes it follow the whole structure,
                // not just the struck part.
                pin_Object = new GameObject();
                pin_Object.transform.SetParent(collision.gameObject.transform.root);
                pin_Object.transform.position = transform.position;
                pin_Object.transform.rotation = transform.rotation;
                isPinned = true;
            }
            if (collision.gameObject.tag == "Human")
            {
                // Humans are killed outright and the spike disappears with them.
                collision.gameObject.GetComponent<Enemy_Script>().health -= 10000f;
                Destroy(gameObject);
            }

            // After any hit, stops the ball and takes it out of the physics simulation, leaving
            // Update to carry it along with the pin.
            GetComponent<Rigidbody2D>().angularVelocity = 0;
            GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            GetComponent<Rigidbody2D>().isKinematic = true;
            GetComponent<Rigidbody2D>().simulated = false;
        }

        if (cannon_Ball_Type == CannonBallType.fire_Ball)
        {
            if (collision.gameObject.tag == "Building_Material")
            {
                float sqr_Speed = (GetComponent<Rigidbody2D>().velocity - collision.gameObject.GetComponent<Rigidbody2D>().velocity).sqrMagnitude;
                float mass = GetComponent<Rigidbody2D>().mass;
                // Unlike wood and iron, the factor is used without adding 1. A factor of 0 deals
                // no impact damage to parts and, at 0 damage, plays no sound, while humans always
                // take factor 1.
                float damage = (((sqr_Speed * mass) * .5f) * fire_Ball_Damage_Factor);

                collision.gameObject.GetComponent<Building_Part>().durability -= damage;
                Play_First_Touch_Sound(collision.gameObject.tag, damage);
            }
            if (collision.gameObject.tag == "Human")
            {
                float sqr_Speed = (GetComponent<Rigidbody2D>().velocity - collision.gameObject.GetComponent<Rigidbody2D>().velocity).sqrMagnitude;
                float mass = GetComponent<Rigidbody2D>().mass;
                float damage = (((sqr_Speed * mass) * .5f) * 1);

                collision.gameObject.GetComponent<Enemy_Script>().health -= damage;
                Play_First_Touch_Sound(collision.gameObject.tag, damage);
            }
            // The fire particle is switched on and detached on every collision the fire ball
            // makes, not only the first.
            if (impact_Particles[3] != null)
            {
                impact_Particles[3].gameObject.SetActive(true);
                impact_Particles[3].transform.SetParent(null);
            }
        }
        if (cannon_Ball_Type == CannonBallType.frost_Ball)
        {
            if(collision.gameObject.tag == "Building_Material")
            {
                // Only the effect is set here; Building_Part.Update turns the part into ice on its
                // next frame.
                collision.gameObject.GetComponent<Building_Part>().active_Effect = Building_Part.ActiveEffects.Frozen;
            }
            if (collision.gameObject.tag == "Human")
            {
                collision.gameObject.GetComponent<Enemy_Script>().health -= 10000f;
            }
            Play_First_Touch_Sound(collision.gameObject.tag, 1000f);
            Destroy(gameObject);

        }
        if (cannon_Ball_Type == CannonBallType.acid_Ball)
        {
            if (collision.gameObject.tag == "Building_Material")
            {
                // Acid only changes iron; other materials, rusted iron included, stay as they are,
                // and the ball is consumed either way.
                if(collision.gameObject.GetComponent<Building_Part>().material_Type == Building_Part.MaterialType.iron)
                {
                    collision.gameObject.GetComponent<Building_Part>().active_Effect = Building_Part.ActiveEffects.Acid;
                }
            }
            if (collision.gameObject.tag == "Human")
            {
                collision.gameObject.GetComponent<Enemy_Script>().health -= 10000f;
            }
            Play_First_Touch_Sound(collision.gameObject.tag, 1000f);
            Destroy(gameObject);

        }
        if (cannon_Ball_Type == CannonBallType.electric_Ball)
        {
            if (collision.gameObject.tag == "Building_Material")
            {
                if (collision.gameObject.GetComponent<Building_Part>().material_Type == Building_Part.MaterialType.iron)
                {
                    // Only iron parts become electrified, and they then spread the effect to
                    // touching iron parts themselves.
                    collision.gameObject.GetComponent<Building_Part>().active_Effect = Building_Part.ActiveEffects.Electrified;
                }
            }
            if (collision.gameObject.tag == "Human")
            {
                collision.gameObject.GetComponent<Enemy_Script>().health -= 10000f;
            }

            if (impact_Particles[6] != null)
            {
                impact_Particles[6].transform.SetParent(null);
                impact_Particles[6].gameObject.SetActive(true);
            }

            Play_First_Touch_Sound(collision.gameObject.tag, 1000f);
            Destroy(gameObject);

        }
        if (cannon_Ball_Type == CannonBallType.poison_Ball)
        {
            // The first hit arms the poison timer in Update. The ball stays in the scene and may
            // keep colliding, but the sound flag lets only one sound play.
            if (!detonated)
            {
                poison_Active = true;
                detonated = true;
                Play_First_Touch_Sound(collision.gameObject.tag, 1000f);
            }
            Play_First_Touch_Sound(collision.gameObject.tag, 1000f);




        }
        if (cannon_Ball_Type == CannonBallType.explosive_Ball)
        {
            // Impact damage uses factor 1 and is applied on every collision, before the detonation
            // check.
            if (collision.gameObject.tag == "Building_Material")
            {
                float sqr_Speed = (GetComponent<Rigidbody2D>().velocity - collision.gameObject.GetComponent<Rigidbody2D>().velocity).sqrMagnitude;
                float mass = GetComponent<Rigidbody2D>().mass;
                float damage = (((sqr_Speed * mass) * .5f) * 1);

                collision.gameObject.GetComponent<Building_Part>().durability -= damage;
            }
            if (collision.gameObject.tag == "Human")
            {
                float sqr_Speed = (GetComponent<Rigidbody2D>().velocity - collision.gameObject.GetComponent<Rigidbody2D>().velocity).sqrMagnitude;
                float mass = GetComponent<Rigidbody2D>().mass;
                float damage = (((sqr_Speed * mass) * .5f) * 1);

                collision.gameObject.GetComponent<Enemy_Script>().health -= damage;
            }
            // Only the first collision detonates. The sound plays only if the explosion particle
            // exists, and the ball is destroyed either way.
            if (!detonated)
            {
                detonated = true;
                if (impact_Particles[8] != null)
                {
                    Play_First_Touch_Sound(collision.gameObject.tag, 1000f);
                    impact_Particles[8].gameObject.SetActive(true);
                    impact_Particles[8].transform.SetParent(null);
                }
                Destroy(gameObject);

            }
        }
        // On contact the fuse ball only deals impact damage; its explosion comes from the timer in
        // Update.
        if (cannon_Ball_Type == CannonBallType.explosive_Fuse_Ball)
        {

            if (collision.gameObject.tag == "Building_Material")
            {
                float sqr_Speed = (GetComponent<Rigidbody2D>().velocity - collision.gameObject.GetComponent<Rigidbody2D>().velocity).sqrMagnitude;
                float mass = GetComponent<Rigidbody2D>().mass;
                float damage = (((sqr_Speed * mass) * .5f) * 1);

                collision.gameObject.GetComponent<Building_Part>().durability -= damage;
                Play_First_Touch_Sound(collision.gameObject.tag, damage);
            }
            if (collision.gameObject.tag == "Human")
            {
                float sqr_Speed = (GetComponent<Rigidbody2D>().velocity - collision.gameObject.GetComponent<Rigidbody2D>().velocity).sqrMagnitude;
                float mass = GetComponent<Rigidbody2D>().mass;
                float damage = (((sqr_Speed * mass) * .5f) * 1);

                collision.gameObject.GetComponent<Enemy_Script>().health -= damage;
                Play_First_Touch_Sound(collision.gameObject.tag, damage);
            }

        }



    }
    /// <summary>
    /// Plays at most one sound per ball, and only for damage above 10. A hit on a Human adds a
    /// random human clip on top of the clip for the ball type, and every clip goes through the
    /// AudioSource on the main camera's second child.
    /// </summary>
    void Play_First_Touch_Sound(string touched_Object_Tag, float damage)
    {
        if (first_Touch_Sound_Played == false && damage > 10f)
        {
            if (touched_Object_Tag == "Human")
            {
                Camera.main.transform.GetChild(1).GetComponent<AudioSource>().PlayOneShot(first_Touch_Human_Sounds[Random.Range(0, first_Touch_Human_Sounds.Length)]);
            }
            if (touched_Object_Tag == "Building_Material")
            {

            }
            if (cannon_Ball_Type == CannonBallType.wood_Ball)
            {
                Camera.main.transform.GetChild(1).GetComponent<AudioSource>().PlayOneShot(first_Touch_Material_Sounds[0]);
            }
            if (cannon_Ball_Type == CannonBallType.iron_Ball)
            {
                Camera.main.transform.GetChild(1).GetComponent<AudioSource>().PlayOneShot(first_Touch_Material_Sounds[1]);
            }
            if (cannon_Ball_Type == CannonBallType.spike_Ball)
            {
                Camera.main.transform.GetChild(1).GetComponent<AudioSource>().PlayOneShot(first_Touch_Material_Sounds[2]);
            }
            if (cannon_Ball_Type == CannonBallType.fire_Ball)
            {
                Camera.main.transform.GetChild(1).GetComponent<AudioSource>().PlayOneShot(first_Touch_Material_Sounds[3]);
            }
            if (cannon_Ball_Type == CannonBallType.frost_Ball)
            {
                Camera.main.transform.GetChild(1).GetComponent<AudioSource>().PlayOneShot(first_Touch_Material_Sounds[4]);
            }
            if (cannon_Ball_Type == CannonBallType.acid_Ball)
            {
                Camera.main.transform.GetChild(1).GetComponent<AudioSource>().PlayOneShot(first_Touch_Material_Sounds[5]);
            }
            if (cannon_Ball_Type == CannonBallType.electric_Ball)
            {
                Camera.main.transform.GetChild(1).GetComponent<AudioSource>().PlayOneShot(first_Touch_Material_Sounds[6]);
            }
            if (cannon_Ball_Type == CannonBallType.poison_Ball)
            {
                Camera.main.transform.GetChild(1).GetComponent<AudioSource>().PlayOneShot(first_Touch_Material_Sounds[7]);
            }
            if (cannon_Ball_Type == CannonBallType.explosive_Ball)
            {
                Camera.main.transform.GetChild(1).GetComponent<AudioSource>().PlayOneShot(first_Touch_Material_Sounds[8]);
            }
            if (cannon_Ball_Type == CannonBallType.explosive_Fuse_Ball)
            {
                Camera.main.transform.GetChild(1).GetComponent<AudioSource>().PlayOneShot(first_Touch_Material_Sounds[9]);
            }
            first_Touch_Sound_Played = true;
        }
    }
}
