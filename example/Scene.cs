// The host's part: builds in code the scene that the Unity editor would hold, and registers it as
// the level that Application.LoadLevel reloads.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The static fields point to the objects from the latest Build. After a reload they refer to the
/// new objects, while references taken earlier still hold the old ones.
/// </summary>
public static class Scene
{
    public static GameObject raven, joystick, endingmask, ending, ending2, enemy, enemymanager, bird, reloadButton, reloadUI, camera;
    public static GameObject[] items, dialogs;
    public static Text sisterHud, itemHud;
    public static AudioSource music;

    /// <summary>
    /// The two tables pair by index: item i is named names[i] and placed at (places[i, 0],
    /// places[i, 1]). For example, food sits at (4, 0) and the final zone, index 9, at (8, 4).
    /// </summary>
    static readonly string[] names = { "food", "wings", "tail feather", "feather", "pink feather", "eyelids", "yawn", "toy", "eyes", "final zone" };
    static readonly int[,] places = { { 4, 0 }, { 4, 4 }, { 0, 4 }, { -4, 4 }, { -4, 0 }, { -4, -4 }, { 0, -4 }, { 4, -4 }, { 8, -4 }, { 8, 4 } };

    public static void Load()
    {
        // This must be set before Application.Load, which calls sceneLoader; reloads requested
        // later through Application.LoadLevel call Build again.
        Application.sceneLoader = Build;
        Application.Load();
    }

    static GameObject Make(string name, bool active = true)
    {
        // The constructor adds the object to the scene list, which Application.Load clears before
        // each build.
        GameObject g = new GameObject(name);
        g.SetActive(active);
        return g;
    }

    static void Build()
    {
        // Creation order is the order in which behaviours receive Start and Update, so the raven's
        // components run before those of the items.
        raven = Make("raven");
        raven.tag = "Player";
        // The raven's radius of 0.5 against an item's radius of 1 means an item is entered once
        // the two centres are closer than 1.5.
        raven.AddComponent<Collider2D>().radius = 0.5f;
        raven.AddComponent<Animator>();
        raven.AddComponent<perspective>();
        playercontrol player = raven.AddComponent<playercontrol>();
        player.walkingspeed = 3;
        player.runingspeed = 6;
        player.maxhealth = 100;
        player.light = Make("light");
        player.light.AddComponent<Light>().range = 60;
        player.footsteps = Make("footsteps", false);
        player.footsteps.AddComponent<Animator>();
        player.bloodhud = Make("blood");
        player.bloodhud.AddComponent<Image>();
        player.bloodhud.AddComponent<Animator>();
        player.heart = Make("heart").AddComponent<AudioSource>();
        player.joystick = joystick = Make("joystick");
        player.endingmask = endingmask = Make("endingmask", false);
        player.manager = Make("objectmanager", false);

        GameObject dialog = Make("dialog");
        dialogmanager dialogmanager = dialog.AddComponent<dialogmanager>();
        // The same array goes to the dialog manager and to Scene.dialogs before it is filled, so
        // both see the objects the loop adds; items below works the same way.
        dialogmanager.dialogs = dialogs = new GameObject[10];
        ending = Make("ending", false);
        ending2 = Make("ending2", false);
        enemymanager = Make("enemymanager");
        enemy = Make("enemy");
        player.manager.AddComponent<objectmanager>().items = items = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // Dialogs and items start hidden. Hidden objects get no Start, Update or trigger
            // messages, so an item's trigger is inert until the item is shown.
            dialogs[i] = Make(names[i] + " dialog", false);
            items[i] = Make(names[i], false);
            items[i].transform.position = new Vector3(places[i, 0], places[i, 1], 0);
            items[i].AddComponent<Collider2D>().radius = 1;
            ItemTrigger trigger = items[i].AddComponent<ItemTrigger>();
            trigger.index = i;
            trigger.dialog = dialog;
            // Each item has its own sound detector, shown from the start, and its own find sound,
            // hidden at first.
            trigger.sounddetector = Make(names[i] + " sound detector");
            trigger.sounddetector.AddComponent<AudioSource>();
            trigger.sound_find = Make(names[i] + " find sound", false);
            trigger.objectmanager = player.manager;
            trigger.blood = player.bloodhud;
            trigger.ending = ending;
            trigger.ending2 = ending2;
            trigger.enemy = enemy;
            trigger.JoyObject = joystick;
        }

        GameObject egg = Make("egg_2");
        // Both assignments receive the same Text, so sisterHud reads what SisterProgressHud
        // writes.
        sisterHud = egg.AddComponent<SisterProgressHud>().txt = egg.AddComponent<Text>();
        egg.AddComponent<Animator>();
        GameObject hud = Make("itemhud");
        ItemProgressHud progress = hud.AddComponent<ItemProgressHud>();
        itemHud = progress.txt = hud.AddComponent<Text>();
        hud.AddComponent<Animator>();
        // The report's music is this HUD source: it plays theme from the start, and progress.clips
        // holds farewell.
        music = progress.audios = hud.AddComponent<AudioSource>();
        music.clip = new AudioClip { name = "theme" };
        music.Play();
        progress.clips = new AudioClip { name = "farewell" };

        bird = Make("bird");
        // With radius 1, the bird is touched when the raven comes within 1.5 units of (2, -2).
        bird.transform.position = new Vector3(2, -2, 0);
        bird.AddComponent<raven>();
        bird.AddComponent<AudioSource>();
        bird.AddComponent<Animator>();
        bird.AddComponent<Collider2D>().radius = 1;

        presentation keys = Make("presentation").AddComponent<presentation>();
        keys.ending = ending;
        keys.JoyObject = joystick;
        reloadButton = Make("reload");
        reloadButton.AddComponent<reload>().reloadUI = reloadUI = Make("reloadUI", false);

        camera = Make("camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        // The stub Camera maps a 16 by 10 unit view centred on the camera's x and y.
        camera.AddComponent<smoothcamera>().target = raven.transform;
    }
}
