// The "Level Play" scene, the siege: just the objects, names, tags and inspector values that its scripts
// look up. The Canvas holds the rules, the panels, the level loader, the tutorial and the mini info; the
// cannon crew holds the camera; the prefabs are the parts and humans that DefaultLevels numbers, and the ball.
// The tester and online scenes build this one and add their panels; the maker takes its prefabs.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the siege scene in code: Build makes the Canvas scripts and their panels, then the cannon
/// crew, then the part and human prefabs. LevelMakerScenes.AddSendPanel and AddLikeButton look up
/// the Canvas by name and read panel_Victory and Game_Panel from its UI_Ingame. So Build must run
/// before either of them.
/// </summary>
public static class LevelPlayScene
{
    /// <summary>
    /// Ten names whose index is shared by every per-type list built here: ammo textures, ball type
    /// objects, impact particles and first-touch sounds. For example, index 4 yields "Frost_Ammo",
    /// "Frost_Ball", "Frost_Impact" and "Frost_Touch". Reordering or resizing this array shifts all
    /// of those lists together, and the hard-coded counts of 10 must match its length.
    /// </summary>
    static readonly string[] BallTypes = { "Wood", "Iron", "Spike", "Fire", "Frost", "Acid", "Electric", "Poison", "Explosive", "Fuse" };

    /// <summary>
    /// Its length sets how many tutorial objects Build makes, one per hint, so adding a hint adds
    /// an object.
    /// </summary>
    public static readonly string[] TutorialHints =
    {
        "Osmanlı Topçularına hoşgeldin!",
        "Saldırmadan önce dürbünü kullanarak düşman kalesine göz atmayı unutma!",
        "Topun açısını ayarlamak için parmağını ekranda sürükleyebilirsin!",
        "Atış öncesinde farklı güllelerden istediğini seçebilirin! ",
        "Unutma! Her güllenin bina parçaları ve kale blokları üstünde farklı özellikleri var!",
        "Kuşatma boyunca kalan güllelerini topun arkasında ki gülleleri sayarak öğrenebilirsin.",
        "Her şey hazır olduğunda ateş emrini ver ve düşmanı bozguna uğrat!",
    };

    /// <summary>
    /// The five scripts all sit on the one Canvas object, so anything that finds "Canvas" reaches
    /// them through GetComponent. Panels are attached to their fields as they are made, and the
    /// cannon and prefabs come last.
    /// </summary>
    public static void Build()
    {
        // Named and tagged "Canvas"; Commands.Screen finds this name to print the UI tree, and the
        // tester and online additions find it the same way.
        GameObject canvas = Make.Obj("Canvas", null, "Canvas");
        canvas.AddComponent<Game_Engine>();
        UI_Ingame ui = canvas.AddComponent<UI_Ingame>();
        LevelMaker maker = canvas.AddComponent<LevelMaker>();
        Tutorial tutorial = canvas.AddComponent<Tutorial>();
        Mini_Info mini = canvas.AddComponent<Mini_Info>();

        // The game panel: level name, ammo type, look button, the no-ball counter, the extra-ball button (found
        // when the reward arrives, after the panel is back) and the options banner, whose music and sound
        // buttons hold their ban icons as child 0
        ui.Game_Panel = Make.Obj("Game_Panel", canvas);
        ui.level_Name_Text = Make.Text("level_Name_Text", ui.Game_Panel, string.Empty);
        ui.UI_Ammo_RawImage = Make.Obj("UI_Ammo_RawImage", ui.Game_Panel).AddComponent<RawImage>();
        ui.UI_Ammo_RawImage.gameObject.AddComponent<Animator>();
        // The ten textures follow BallTypes, and the image starts on index 0, the "Wood_Ammo"
        // texture.
        ui.UI_Ammo_Sprites = Make.Many(10, i => Make.Art<Texture>(BallTypes[i] + "_Ammo"));
        ui.UI_Ammo_RawImage.texture = ui.UI_Ammo_Sprites[0];
        // One flag per ball type, all false as a new bool array starts.
        ui.ammo_Lock_Status = new bool[10];
        // Two sprites; the look button shows index 0 ("Look_Castle") at first.
        ui.UI_Look_Button_Sprites = new[] { Make.Art<Sprite>("Look_Castle"), Make.Art<Sprite>("Look_Cannon") };
        Make.Obj("Button_Look", ui.Game_Panel).AddComponent<Image>().sprite = ui.UI_Look_Button_Sprites[0];
        ui.no_Ammo_Counter = Make.Text("no_Ammo_Counter", ui.Game_Panel, string.Empty);
        Make.Obj("Reward_Button_ExtraCannon[SN]", ui.Game_Panel);
        ui.options_Banner = Make.Obj("options_Banner", ui.Game_Panel);
        ui.UI_Music_Ban_Icon = Make.Obj("UI_Music_Ban_Icon", Make.Obj("Button_Music", ui.options_Banner));
        ui.UI_Sound_Ban_Icon = Make.Obj("UI_Sound_Ban_Icon", Make.Obj("Button_Sound", ui.options_Banner));
        ui.ButtonClick_Normal = Make.Art<AudioClip>("Click");
        ui.ButtonClick_ChangeAmmo = Make.Art<AudioClip>("Click_Ammo");
        ui.ac_Win = Make.Art<AudioClip>("Win");
        ui.ac_Loose = Make.Art<AudioClip>("Loose");

        // Menus and results
        ui.Pause_Panel = Make.Hidden("Pause_Panel", canvas);
        ui.Really_Quit_Panel = Make.Hidden("Really_Quit_Panel", canvas);
        ui.Info_Panel = Make.Hidden("Info_Panel", canvas);
        ui.Result_Panel = Make.Hidden("Result_Panel", canvas);
        // The victory, no-ball and civil-death panels are all children of Result_Panel, and every
        // one of them starts hidden.
        ui.panel_Victory = Make.Hidden("panel_Victory", ui.Result_Panel);
        // Three star objects, Star0 to Star2, each hidden and placed under the victory panel.
        ui.stars = Make.Many(3, i => Make.Hidden("Star" + i, ui.panel_Victory));
        ui.UI_score = Make.Text("UI_score", ui.panel_Victory, "0");
        Make.Obj("Reward_Button_ExtraGold[SN]", ui.panel_Victory);
        ui.panel_No_Ball_Defeat = Make.Hidden("panel_No_Ball_Defeat", ui.Result_Panel);
        ui.panel_Civil_Death = Make.Hidden("panel_Civil_Death", ui.Result_Panel);

        // Tutorial (level 0): one object per hint, the first shown; mini info (story levels)
        tutorial.tutorial_Panel = Make.Hidden("tutorial_Panel", canvas);
        tutorial.tutorial_text = Make.Text("tutorial_text", tutorial.tutorial_Panel, string.Empty);
        tutorial.tutorial_string = TutorialHints;
        // Every hint object is made active with Make.Obj; the loop below then hides all but index
        // 0, so six of seven end inactive.
        tutorial.tutorial_objects = Make.Many(TutorialHints.Length, i => Make.Obj("Tutorial_Object" + i, tutorial.tutorial_Panel));
        for (int i = 1; i < TutorialHints.Length; i++)
        {
            tutorial.tutorial_objects[i].SetActive(false);
        }
        mini.mini_Info = Make.Hidden("mini_Info", canvas);
        // A one-element array holding the single info text.
        mini.text = new[] { Make.Text("mini_Info_Text", mini.mini_Info, string.Empty) };

        // Loading page, for UI_Ingame and LevelMaker alike
        ui.Loading_Panel = Make.LoadingPage("Loading_Panel", canvas, maker);
        ui.loading_Slider = maker.loading_Slider;
        ui.loading_Progress = maker.loading_Progress;
        ui.loading_Info_Text = maker.loading_Info_Text;
        ui.loading_RawImage = maker.loading_RawImage;
        ui.loading_Pages = maker.loading_Pages;

        // The sandbox list, from which Button_PlayOnline plays an online level, and the bottom warning
        Make.SandboxList(canvas, maker);
        Make.WarningBottom(canvas, maker);

        // The crew is made after the Canvas, and the prefabs last, filling the maker that was
        // added above.
        BuildCannon();
        AddPartPrefabs(maker);
    }

    /// <summary>The part and human prefabs of LevelMaker's lists, numbered as DefaultLevels uses them.</summary>
    public static void AddPartPrefabs(LevelMaker maker)
    {
        // One array of three particle prefabs is made here and the same array object is stored in
        // every part's destroy_Particles.
        GameObject[] particles = { Particle("Wood_Particle"), Particle("Stone_Particle"), Particle("Iron_Particle") };
        // Each array index equals the material_No passed to Part, so a level's "Wood#1" gets
        // prefab_Wood[1], whose part number is also 1. Masses differ per prefab: Wood0 50, Wood1
        // 30, Stone0 30, Stone1 20, Iron0 30.
        maker.prefab_Wood = new[] { Part("Wood0", Building_Part.MaterialType.wood, 0, 50, particles), Part("Wood1", Building_Part.MaterialType.wood, 1, 30, particles) };
        maker.prefab_Stone = new[] { Part("Stone0", Building_Part.MaterialType.stone, 0, 30, particles), Part("Stone1", Building_Part.MaterialType.stone, 1, 20, particles) };
        maker.prefab_Iron = new[] { Part("Iron0", Building_Part.MaterialType.iron, 0, 30, particles) };
        // Soldier sits at index 0 and King at index 1 of the enemy list, each with its number
        // equal to its index; Civil has a list of its own with one entry.
        maker.prefab_Enemy = new[] { Human("Soldier0", Enemy_Script.EnemyType.soldier, 0), Human("King0", Enemy_Script.EnemyType.king, 1) };
        maker.prefab_Civil = new[] { Human("Civil0", Enemy_Script.EnemyType.civil, 0) };
    }

    /// <summary>The crew at the origin: cannon, four soldiers, the balls behind it, flags, muzzle flash and the camera.</summary>
    static void BuildCannon()
    {
        // Named and tagged "Cannoneers"; the crew's scripts get this root as their cannon, and the
        // camera, pivots, ammo and flags hang under it.
        GameObject cannoneers = Make.Obj("Cannoneers", null, "Cannoneers");
        CannonScript cannon = cannoneers.AddComponent<CannonScript>();
        // SetParent with worldPositionStays false keeps (50, 5, -20) as the camera's local
        // position, so it stays relative to the crew root.
        cannon.cam = Make.MainCamera(new Vector3(50, 5, -20), 6);
        cannon.cam.transform.SetParent(cannoneers.transform, false);
        cannon.cam_Look_Point = CannonScript.CamLookPoint.castle;
        cannon.cannon_Rotate_Pivot = Make.Obj("Cannon_Rotate_Pivot", cannoneers);
        cannon.cannon_Rotate_Pivot.transform.localPosition = new Vector3(-1, 1, 0);
        cannon.cannon_Ball_Instantiate_Pivot = Make.Obj("Cannon_Ball_Pivot", cannon.cannon_Rotate_Pivot);
        // The ball pivot lies 2 units along the rotate pivot's local x. With no rotation that puts
        // it at (1, 1, 0) under the crew, and it turns with the pivot.
        cannon.cannon_Ball_Instantiate_Pivot.transform.localPosition = new Vector3(2, 0, 0);
        cannon.cannon_Max_Rotate_Value = new Vector2(-5, 40);
        cannon.cannon_Power = 22;

        cannon.particle_Cannon_Explosion = Make.Hidden("Muzzle_Flash", cannon.cannon_Ball_Instantiate_Pivot);
        // The flash starts hidden; its Light sits on the same object and is handed to
        // Cannon_Muzzle.
        cannon.particle_Cannon_Explosion.AddComponent<Cannon_Muzzle>().light = cannon.particle_Cannon_Explosion.AddComponent<Light>();

        // Each soldier is made by the same helper with its own role and local offset; only the
        // loader is then turned, 270 degrees about y.
        cannon.soldier_Captain = Soldier("Captain", Cannoneers_Local_Script.Role.captain, cannoneers, new Vector3(-3, 0, 0));
        cannon.soldier_Wheeler = Soldier("Wheeler", Cannoneers_Local_Script.Role.wheeler, cannoneers, new Vector3(-1, 0, -1));
        cannon.soldier_Launcher = Soldier("Launcher", Cannoneers_Local_Script.Role.launcher, cannoneers, new Vector3(-2, 0, -1.5f));
        cannon.soldier_Loader = Soldier("Loader", Cannoneers_Local_Script.Role.loader, cannoneers, new Vector3(-6, 0, 1.5f));
        cannon.soldier_Loader.transform.localRotation = Quaternion.Euler(0, 270, 0);
        Cannoneers_Local_Script wheeler = cannon.soldier_Wheeler.GetComponent<Cannoneers_Local_Script>();
        // The wheeler alone gets a LineRenderer and two hand objects. The wheel pivot is a child
        // of the crew root, not of the wheeler, and it also carries the second audio source.
        cannon.soldier_Wheeler.AddComponent<LineRenderer>();
        wheeler.wheeler_Left_Hand = Make.Obj("Left_Hand", cannon.soldier_Wheeler);
        wheeler.wheeler_Right_Hand = Make.Obj("Right_Hand", cannon.soldier_Wheeler);
        wheeler.wheel_Line_Renderer_Pivot = Make.Obj("Wheel_Pivot", cannoneers);
        // The loader's carried ball exists from the start but is hidden.
        cannon.soldier_Loader.GetComponent<Cannoneers_Local_Script>().carrying_Cannon_Ball = Make.Hidden("Carried_Ball", cannon.soldier_Loader);

        cannon.ammo = Make.Obj("ammo", cannoneers);
        // Eleven hidden objects, Ammo0 to Ammo10, under cannon.ammo. The returned array is
        // dropped, so they are reached only as children of that object.
        Make.Many(11, i => Make.Hidden("Ammo" + i, cannon.ammo));
        cannon.flag1 = Make.Obj("Flag1", cannoneers);
        cannon.flag2 = Make.Obj("Flag2", cannoneers);
        cannon.flag1.AddComponent<MeshRenderer>();
        cannon.flag2.AddComponent<MeshRenderer>();
        // Twelve materials, Flag0 to Flag11, for the two flag renderers.
        cannon.flag_Materials = Make.Many(12, i => Make.Art<Material>("Flag" + i));

        // The two audio sources sit on different objects: one on the rotate pivot and one on the
        // wheel pivot.
        cannon.AS_fx = cannon.cannon_Rotate_Pivot.AddComponent<AudioSource>();
        cannon.AS_fx2 = wheeler.wheel_Line_Renderer_Pivot.AddComponent<AudioSource>();
        cannon.cannon_Fire_Sounds = new[] { Make.Art<AudioClip>("Cannon_Fire") };
        cannon.cannoneers_FX_Rotate_Loop = Make.Art<AudioClip>("Wheel_Loop");
        cannon.prefab_Cannon_Ball = Ball();
    }

    /// <summary>
    /// Places a crew member at a local offset under the root, with an Animator and a
    /// Cannoneers_Local_Script that holds its role and the root.
    /// </summary>
    static GameObject Soldier(string name, Cannoneers_Local_Script.Role role, GameObject cannoneers, Vector3 position)
    {
        GameObject soldier = Make.Obj(name, cannoneers);
        soldier.transform.localPosition = position;
        soldier.AddComponent<Animator>();
        Cannoneers_Local_Script script = soldier.AddComponent<Cannoneers_Local_Script>();
        script.role = role;
        script.cannon = cannoneers;
        return soldier;
    }

    /// <summary>The cannon ball: one object per type, impact particles, sounds and the poison area.</summary>
    static GameObject Ball()
    {
        // The ball has no parent. Its per-type objects and impact particles are all hidden,
        // indexed like BallTypes (index 1 gives "Iron_Ball" and "Iron_Impact"), and the object is
        // turned into a prefab only after everything is attached.
        GameObject go = Make.Obj("Ball");
        go.AddComponent<Rigidbody2D>().mass = 2;
        Cannon_Ball ball = go.AddComponent<Cannon_Ball>();
        ball.cannon_Ball_Type_Objects = Make.Many(10, i => Make.Hidden(BallTypes[i] + "_Ball", go));
        ball.impact_Particles = Make.Many(10, i => Make.Hidden(BallTypes[i] + "_Impact", go));
        ball.poison_Effect_Area = Make.Hidden("Poison_Area", go);
        ball.poison_Effect_Area.AddComponent<Cannon_Posion_Area>();
        ball.iron_Ball_Damage_Factor = 1;
        ball.spike_Ball_Damage_Factor = 2;
        ball.fire_Ball_Damage_Factor = 1;
        ball.fire_Burn_Speed_Factor = 9;
        ball.first_Touch_Material_Sounds = Make.Many(10, i => Make.Art<AudioClip>(BallTypes[i] + "_Touch"));
        ball.first_Touch_Human_Sounds = new[] { Make.Art<AudioClip>("Human_Touch") };
        return Make.Prefab(go);
    }

    /// <summary>
    /// A tagged rigid box whose Building_Part makes Commands.Screen list it with its place and
    /// angle; Commands.Set can give it a velocity through its Rigidbody2D. Its visible mesh is a
    /// child "Mesh" holding a "Mesh0" renderer, and its three effect particles start hidden.
    /// </summary>
    static GameObject Part(string name, Building_Part.MaterialType type, int no, float mass, GameObject[] particles)
    {
        GameObject go = Make.Obj(name, null, "Building_Material");
        go.AddComponent<Rigidbody2D>().mass = mass;
        go.AddComponent<BoxCollider2D>();
        Building_Part part = go.AddComponent<Building_Part>();
        part.material_Type = type;
        part.material_No = no;
        part.mesh = Make.Obj("Mesh", go);
        Make.Obj("Mesh0", part.mesh).AddComponent<MeshRenderer>();
        part.burn_Particle = Make.Hidden("Burn_Particle", go);
        part.spell_Particle = Make.Hidden("Spell_Particle", go);
        part.electric_Particle = Make.Hidden("Electric_Particle", go);
        part.ice_Material = Make.Art<Material>("Ice");
        part.rusted_Metal_Material = Make.Art<Material>("Rusted_Metal");
        part.wood_Impact_Sound = new[] { Make.Art<AudioClip>("Wood_Impact") };
        part.stone_Impact_Sound = new[] { Make.Art<AudioClip>("Stone_Impact") };
        part.iron_Impact_Sound = new[] { Make.Art<AudioClip>("Iron_Impact") };
        part.glass_Impact_Sound = new[] { Make.Art<AudioClip>("Glass_Impact") };
        part.destroy_Particles = particles;
        return Make.Prefab(go);
    }

    /// <summary>
    /// A particle prefab whose Destroy_In_Time is given a time of 2.
    /// </summary>
    static GameObject Particle(string name)
    {
        GameObject go = Make.Obj(name);
        go.AddComponent<Destroy_In_Time>().time = 2;
        return Make.Prefab(go);
    }

    /// <summary>
    /// Tagged "Human" and made for soldier, king and civil alike. Each gets an Enemy_Script, so
    /// Commands.Screen prints health for civilians too. The Rigidbody2D keeps its default mass, and
    /// the health slider object is nested under a "Health_Bar" child.
    /// </summary>
    static GameObject Human(string name, Enemy_Script.EnemyType type, int no)
    {
        GameObject go = Make.Obj(name, null, "Human");
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<CapsuleCollider2D>();
        Enemy_Script enemy = go.AddComponent<Enemy_Script>();
        enemy.enemy_Type = type;
        enemy.material_No = no;
        enemy.anim = go.AddComponent<Animator>();
        enemy.health_Slider = Make.Obj("Health_Slider", Make.Obj("Health_Bar", go));
        enemy.death_Sprite = Make.Hidden("Death_Sprite", go);
        enemy.death_FX_Grunts = new[] { Make.Art<AudioClip>("Grunt") };
        return Make.Prefab(go);
    }
}
