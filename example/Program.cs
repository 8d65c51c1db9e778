// The host's part: loads the scene, runs its frames and takes the player's input as typed
// commands, printing after each what the screen would show.
using System;
using System.Globalization;
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Program
{
    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scene.Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                Run(line);
                Console.WriteLine(State());
            }
        }
    }

    public static void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w[0])
        {
            case "move":
                // Frames takes the seconds first, so the third word is passed first: move 0 0.5 1
                // holds the stick at (0, 0.5) for 50 frames.
                Frames(Number(w[3]), Number(w[1]), Number(w[2]));
                break;
            case "wait":
                Frames(Number(w[1]), 0, 0);
                break;
            case "key":
                // Only R, Space and T parse. The key is down for this one frame only, because
                // RunFrame clears the pressed keys at its end.
                Input.Press(Enum.Parse<KeyCode>(w[1]));
                Application.RunFrame();
                break;
            case "click":
                // The click reaches the first handler component on the reload object. A level load
                // that the click requests happens in the frame after it, because loads run only at
                // the end of RunFrame.
                Scene.reloadButton.GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData());
                Application.RunFrame();
                break;
            case "new":
                // The new object's behaviour receives Start in the frame that follows, since
                // RunFrame starts every behaviour that has not yet started.
                new GameObject("menu").AddComponent<clearprocess>();
                Application.RunFrame();
                break;
            default:
                Console.WriteLine("commands: move X Y SECONDS, wait SECONDS, key R|Space|T, click reload, new");
                break;
        }
    }

    /// <summary>
    /// Text that is not a number throws FormatException.
    /// </summary>
    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    // The joystick is held only while its object is shown.
    static void Frames(float seconds, float x, float y)
    {
        // The frame count is the seconds divided by the 0.02 s step, then rounded: wait 7.1 gives
        // 355 frames, wait 0.02 gives one, and under half a step gives none.
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
        {
            // This is checked each frame, so steering stops mid-command as soon as something hides
            // the joystick.
            CnInputManager.SetAxis("Horizontal", Scene.joystick.activeSelf ? x : 0);
            CnInputManager.SetAxis("Vertical", Scene.joystick.activeSelf ? y : 0);
            Application.RunFrame();
        }
        // SetAxis keeps a value until it is overwritten, so without this the last stick position
        // would carry into later key and click frames.
        CnInputManager.SetAxis("Horizontal", 0);
        CnInputManager.SetAxis("Vertical", 0);
    }

    /// <summary>
    /// Gives the names of the shown objects among those passed, in argument order, or an empty
    /// string when none is shown.
    /// </summary>
    static string Shown(params GameObject[] objects)
    {
        return string.Join(" ", objects.Where(g => g.activeSelf).Select(g => g.name));
    }

    static string State()
    {
        playercontrol player = Scene.raven.GetComponent<playercontrol>();
        Vector3 p = Scene.raven.transform.position, c = Scene.camera.transform.position;
        // Blood is the alpha of the blood image. Bird reads flew once a Fly parameter has ever
        // been set, since the Animator's parameters are never removed.
        return string.Format("time {0:0.00}  raven ({1:0.00}, {2:0.00}, {3:0.00})  health {4:0.0}  light {5:0.0}  blood {6:0.00}  heartbeat {7}\n",
                Time.time, p.x, p.y, p.z, player.currenthealth, player.light.GetComponent<Light>().range,
                player.bloodhud.GetComponent<UnityEngine.UI.Image>().color.a, player.heart.isPlaying ? "on" : "off")
            + "items: " + string.Join(", ", Scene.items.Where(g => g.activeSelf).Select(g => string.Format("{0} ({1}, {2})", g.name, g.transform.position.x, g.transform.position.y)))
            + "\ndialog: " + Shown(Scene.dialogs) + "  sister: " + Scene.sisterHud.text + "  items HUD: " + Scene.itemHud.text
            + "\nshown: " + Shown(Scene.ending, Scene.ending2, Scene.endingmask, Scene.joystick, Scene.enemy, Scene.enemymanager, Scene.reloadUI)
            + string.Format("\nmusic {0}  bird {1}  camera ({2:0.00}, {3:0.00}, {4:0.00})  {5}",
                Scene.music.clip.name, Scene.bird.GetComponent<Animator>().parameters.ContainsKey("Fly") ? "flew" : "sits", c.x, c.y, c.z,
                Time.timeScale == 0 ? "paused" : "running");
    }
}
