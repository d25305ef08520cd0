/*
 * Gives a physics-driven building block a material, a durability pool and one active status
 * effect, and destroys it with a material-specific particle burst once durability runs out or its
 * scale shrinks below 0.05. Start derives durability, and wood's burn resistance, from the
 * Rigidbody2D mass. Update then advances burning, freezing, rusting, shrinking and electrification
 * each frame, while the collision callbacks push damage and effects onto touching parts and onto
 * objects tagged Human. Other scripts, such as the cannon balls, steer a part only by writing its
 * public durability, burn_Resistance and active_Effect fields, which Update then acts on.
 */
using UnityEngine;

public class Building_Part : MonoBehaviour
{

    public enum MaterialType
    {
        wood
        ,stone
        ,iron
        ,glass
        ,ice
        ,rusted_Iron
    }

    public enum ActiveEffects
    {
        None
        ,Burning
        ,Frozen
        ,Acid
        ,Electrified
        ,Spelled
    }

    /// <summary>
    /// Can change at runtime: freezing turns any other material into ice and acid turns iron into
    /// rusted_Iron, which changes later sounds, particles and which effects still apply.
    /// </summary>
    public MaterialType material_Type;
    public int material_No;
    /// <summary>
    /// Holds one effect at a time; a value written by a collision or a cannon ball replaces the
    /// current one.
    /// </summary>
    public ActiveEffects active_Effect;
    public float durability;
    /// <summary>
    /// Counts down while the part touches burning parts or a fire ball; Update ignites only wood,
    /// and only once this falls below zero.
    /// </summary>
    public float burn_Resistance;
    public GameObject mesh;
    public GameObject burn_Particle;
    public GameObject spell_Particle;
    public GameObject electric_Particle;
    public Material ice_Material;
    public Material rusted_Metal_Material;
    public AudioClip[] wood_Impact_Sound;
    public AudioClip[] stone_Impact_Sound;
    public AudioClip[] iron_Impact_Sound;
    public AudioClip[] glass_Impact_Sound;
    public float electric_Timer;
    /// <summary>
    /// Indexed by material in Destroy_Material: 0 for wood, glass and ice, 1 for stone and rusted
    /// iron, and 2 for iron, so it needs at least three entries.
    /// </summary>
    public GameObject[] destroy_Particles;
    

    // Start is called before the first frame update
    void Start()
    {

        // Durability scales with mass for each material. A wood part of mass 60 gets
        // burn_Resistance 1 and durability 180, while iron of the same mass gets 6000. Ice and
        // rusted iron keep their Inspector values.
        if (material_Type == MaterialType.wood)
        {
            burn_Resistance = GetComponent<Rigidbody2D>().mass / 60f;
            durability = GetComponent<Rigidbody2D>().mass * 3f;

        }
        if (material_Type == MaterialType.stone)
        {
            durability = GetComponent<Rigidbody2D>().mass * 10f;
        }
        if (material_Type == MaterialType.iron)
        {
            durability = GetComponent<Rigidbody2D>().mass * 100f;
        }
        if (material_Type == MaterialType.glass)
        {
            durability = GetComponent<Rigidbody2D>().mass * 1f;
        }
        // Keeps the body awake so OnCollisionStay2D keeps firing for parts that rest against each
        // other, which the spread of fire and electricity relies on.
        GetComponent<Rigidbody2D>().sleepMode = RigidbodySleepMode2D.NeverSleep;


    }

    // Update is called once per frame
    void Update()
    {
        // Only wood can catch fire. Once burning it loses 30 durability per second, so the 180 of
        // a mass-60 plank lasts six seconds.
        if(material_Type == MaterialType.wood)
        {
            if (active_Effect == ActiveEffects.Burning)
            {
                durability -= Time.deltaTime * 30f;

            }
            else if (burn_Resistance < 0)
            {
                burn_Particle.SetActive(true);
                active_Effect = ActiveEffects.Burning;
            }
        }

        // Runs once, because setting material_Type to ice makes this test fail on later frames
        // while active_Effect stays Frozen. The part takes the ice look, denser colliders,
        // durability equal to its mass and a very large burn resistance.
        if (active_Effect == ActiveEffects.Frozen && material_Type != MaterialType.ice)
        {
            for(int i = 0; i < mesh.transform.childCount; i++)
            {
                mesh.transform.GetChild(i).gameObject.GetComponent<MeshRenderer>().material = ice_Material;
            }
            if(GetComponent<BoxCollider2D>())
                GetComponent<BoxCollider2D>().density = 10f;
            if (GetComponent<CircleCollider2D>())
                GetComponent<CircleCollider2D>().density = 10f;
            if (GetComponent<PolygonCollider2D>())
                GetComponent<PolygonCollider2D>().density = 10f;
            durability = GetComponent<Rigidbody2D>().mass * 1f;
            burn_Resistance = 100000f;
            material_Type = MaterialType.ice;
            spell_Particle.SetActive(false);
            burn_Particle.SetActive(false);
        }

        // Acid only acts on iron. The part keeps its current durability, turns into rusted_Iron,
        // and the effect is cleared.
        if (active_Effect == ActiveEffects.Acid && material_Type == MaterialType.iron)
        { 
            for (int i = 0; i < mesh.transform.childCount; i++)
            {
                mesh.transform.GetChild(i).gameObject.GetComponent<MeshRenderer>().material = rusted_Metal_Material;
            }
            material_Type = MaterialType.rusted_Iron;
            spell_Particle.SetActive(false);
            burn_Particle.SetActive(false);
            active_Effect = ActiveEffects.None;
        }

        // Shrinks the part by 10 percent of its current size per second, so a unit scale falls
        // below the 0.05 limit after roughly 30 seconds.
        if(active_Effect == ActiveEffects.Spelled)
        {
            spell_Particle.SetActive(true);
            transform.localScale -= (transform.localScale * Time.deltaTime * .1f);

        }

        // Electrified lasts only on iron. After more than one second the particle is hidden and
        // the effect and timer reset, although a touching electrified part can set the effect
        // again.
        if (material_Type == MaterialType.iron)
        {
            if(active_Effect == ActiveEffects.Electrified)
            {
                electric_Timer += Time.deltaTime;
                electric_Particle.SetActive(true);
                if (electric_Timer > 1f)
                {
                    electric_Particle.SetActive(false);
                    active_Effect = ActiveEffects.None;
                    electric_Timer = 0;
                }
            }
        }

        if(transform.localScale.x < .05f)
        {
            Destroy_Material();
        }

        if(durability <= 0f)
        {
            Destroy_Material();
        }
    }

    /// <summary>
    /// Runs every physics step while the bodies touch, so the amounts below are rates per second.
    /// Burning parts lower a touching wood part's burn resistance by one per second and shrink
    /// touching ice, and electrified parts pass the effect to touching iron. Objects tagged
    /// Building_Material must carry a Building_Part.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Building_Material")
        {
            if(active_Effect == ActiveEffects.Burning)
            {
                if (collision.gameObject.GetComponent<Building_Part>().material_Type == MaterialType.wood)
                {
                    collision.gameObject.GetComponent<Building_Part>().burn_Resistance -= Time.deltaTime * 1f;
                }
                if (collision.gameObject.GetComponent<Building_Part>().material_Type == MaterialType.ice)
                {
                    collision.gameObject.transform.localScale -= (collision.gameObject.transform.localScale * Time.deltaTime * .1f);
                }
            }
            if (active_Effect == ActiveEffects.Electrified)
            {
                if (collision.gameObject.GetComponent<Building_Part>().material_Type == MaterialType.iron)
                {
                    collision.gameObject.GetComponent<Building_Part>().active_Effect = ActiveEffects.Electrified;
                }
                
            }

        }

        // Objects tagged Human must carry an Enemy_Script. Fire drains 20 health per second, and
        // electricity sets health to -1 outright.
        if (collision.gameObject.tag == "Human")
        {
            if(active_Effect == ActiveEffects.Burning)
            {
                collision.gameObject.GetComponent<Enemy_Script>().health -= (20f * Time.deltaTime);
            }
            if (active_Effect == ActiveEffects.Electrified)
            {
                collision.gameObject.GetComponent<Enemy_Script>().health = -1f;
            }
        }

    }
    /// <summary>
    /// Damages the other part, not this one, by a quarter of half the relative speed times this
    /// part's own mass. At relative speed 10 and mass 4 the damage is 5, too little for the impact
    /// sound, which needs more than 10.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Building_Material")
        {
            float speed = (GetComponent<Rigidbody2D>().velocity - collision.gameObject.GetComponent<Rigidbody2D>().velocity).magnitude;
            float mass = GetComponent<Rigidbody2D>().mass;
            float damage = ((speed * mass) * .5f) * .25f;
            Debug.Log("Speed: " + speed + " | " + collision.gameObject.name + "Recieved Damage: " + damage);

            collision.gameObject.GetComponent<Building_Part>().durability -= damage;
            if (damage > 10f)
            {
                Sound_Play_Material_Impact();
            }
        }
        if(collision.gameObject.tag == "Human")
        {
            float speed = (GetComponent<Rigidbody2D>().velocity - collision.gameObject.GetComponent<Rigidbody2D>().velocity).magnitude;
            float mass = GetComponent<Rigidbody2D>().mass;
            // For the same hit, humans take four times the damage a part would.
            float damage = ((speed * mass) * .5f) * 1f;

            collision.gameObject.GetComponent<Enemy_Script>().health -= damage;
        }

    }

    /// <summary>
    /// Plays the clip for this part's material through the AudioSource on the main camera's second
    /// child, and ice reuses the glass clips. Integer Random.Range excludes its upper bound, so any
    /// clip can be picked, but each array must hold at least one.
    /// </summary>
    private void Sound_Play_Material_Impact()
    {
        if(material_Type == MaterialType.wood)
        {
            Camera.main.transform.GetChild(1).gameObject.GetComponent<AudioSource>().PlayOneShot(wood_Impact_Sound[Random.Range(0, wood_Impact_Sound.Length)]);
        }
        if(material_Type == MaterialType.stone)
        {
            Camera.main.transform.GetChild(1).gameObject.GetComponent<AudioSource>().PlayOneShot(stone_Impact_Sound[Random.Range(0, stone_Impact_Sound.Length)]);
        }
        if (material_Type == MaterialType.iron || material_Type == MaterialType.rusted_Iron)
        {
            Camera.main.transform.GetChild(1).gameObject.GetComponent<AudioSource>().PlayOneShot(iron_Impact_Sound[Random.Range(0, iron_Impact_Sound.Length)]);
        }
        if (material_Type == MaterialType.glass)
        {
            Camera.main.transform.GetChild(1).gameObject.GetComponent<AudioSource>().PlayOneShot(glass_Impact_Sound[Random.Range(0, glass_Impact_Sound.Length)]);
        }
        if (material_Type == MaterialType.ice)
        {
            Camera.main.transform.GetChild(1).gameObject.GetComponent<AudioSource>().PlayOneShot(glass_Impact_Sound[Random.Range(0, glass_Impact_Sound.Length)]);
        }
    }

    private void Destroy_Material()
    {
        if(material_Type == MaterialType.wood)
        {
            Instantiate(destroy_Particles[0], transform.position, Quaternion.identity);
        }
        if (material_Type == MaterialType.stone || material_Type == MaterialType.rusted_Iron)
        {
            Instantiate(destroy_Particles[1], transform.position, Quaternion.identity);
        }
        if (material_Type == MaterialType.iron)
        {
            Instantiate(destroy_Particles[2], transform.position, Quaternion.identity);
        }
        if (material_Type == MaterialType.glass)
        {
            Instantiate(destroy_Particles[0], transform.position, Quaternion.identity);
        }
        if (material_Type == MaterialType.ice)
        {
            Instantiate(destroy_Particles[0], transform.position, Quaternion.identity);
        }
        // The particle prefab is a separate instance, so it stays after the part itself is
        // destroyed.
        Destroy(gameObject);


    }




}
