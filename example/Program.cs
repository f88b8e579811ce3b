// The Unity player's part: boots the scenes, then reads commands from standard input, one a line,
// runs the frames and feeds the input that they ask for, and prints what the screen shows.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public static class Program
{
    /// <summary>
    /// The only key names the key command accepts; 'f8' is also the name that the stub's KeyCode.F8
    /// is looked up under, lower-cased.
    /// </summary>
    static readonly string[] keys = { "space", "f8" };
    static readonly string[] axes = { "Horizontal", "Vertical" };

    public static void Main(string[] args)
    {
        // With the invariant culture, float.Parse expects a dot as the decimal point and Place
        // prints '1.50', whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The optional first argument is the number of lobby players, 2 if absent; a non-number
        // throws outside the try below and ends the program.
        Scenes.Boot(args.Length > 0 ? int.Parse(args[0]) : 2);
        Show();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines whose first word starts with # are skipped without an echo.
            if (w.Length == 0 || w[0].StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            string error;
            try
            {
                // Run throws IndexOutOfRangeException for a missing word and FormatException for a
                // non-number; only these two become 'bad arguments', and any other exception ends
                // the program.
                error = Run(w);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                error = "bad arguments";
            }
            // An error line takes the place of the screen; a successful command prints the screen
            // again unless the game quit during it.
            if (error != null)
            {
                Console.WriteLine("! " + error + ": " + line.Trim());
            }
            else if (!Engine.quit)
            {
                Show();
            }
        }
        Console.WriteLine(Engine.quit ? "the game quit" : "end of input");
    }

    static string Run(string[] w)
    {
        if (w[0] == "click")
        {
            return Click(w);
        }
        // key NAME [N]: the key is held for N frames (1 by default), then released for one more
        // frame, so with 'key space 3' GetKeyDown is true only in the first frame and GetKeyUp
        // only in the fourth.
        if (w[0] == "key" && Array.IndexOf(keys, w[1]) >= 0)
        {
            Input.SetKey(w[1], true);
            Frames(w.Length > 2 ? int.Parse(w[2]) : 1);
            Input.SetKey(w[1], false);
            Frames(1);
            return null;
        }
        // axis NAME VALUE N: the value holds for N frames and is set back to 0 with no extra
        // frame, unlike key; N is required.
        if (w[0] == "axis" && Array.IndexOf(axes, w[1]) >= 0)
        {
            Input.SetAxis(w[1], float.Parse(w[2]));
            Frames(int.Parse(w[3]));
            Input.SetAxis(w[1], 0f);
            return null;
        }
        if (w[0] == "drag")
        {
            Drag(float.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4]), int.Parse(w[5]));
            return null;
        }
        if (w[0] == "wait")
        {
            Frames(int.Parse(w[1]));
            return null;
        }
        if (w[0] == "land")
        {
            // The projectiles' own impact code is not in these files: they are simply removed.
            Engine.Step(() =>
            {
                // Destroy only schedules the removal: the shots disappear at the end of this
                // frame, so its FixedUpdate, Update and LateUpdate still see them.
                foreach (GameObject shot in GameObject.FindGameObjectsWithTag("Projectile"))
                {
                    UnityEngine.Object.Destroy(shot);
                }
            });
            return null;
        }
        if (w[0] == "hit")
        {
            // hit PLACE DAMAGE [kill], where PLACE counts players from 1, as Show prints them.
            return Hit(int.Parse(w[1]), float.Parse(w[2]), w.Length > 3 && w[3] == "kill");
        }
        return "unknown command or name";
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.quit; i++)
        {
            Engine.Step();
        }
    }

    // A UI button: calls the public method of the object's behaviour, as its OnClick would.
    static string Click(string[] w)
    {
        // Only active objects are found; the first behaviour on that object with a public method
        // of that name, taking as many parameters as there are extra words, is the one called.
        GameObject target = GameObject.Find(w[1]);
        foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            MethodInfo m = b.GetType().GetMethod(w[2]);
            if (target != null && b.gameObject == target && m != null && m.GetParameters().Length == w.Length - 3)
            {
                object[] values = null;
                if (w.Length > 3)
                {
                    // Only the first extra word is converted, to the first parameter's type, e.g.
                    // the word 2 for an int parameter becomes 2; a word that cannot be converted
                    // throws FormatException, which is reported as bad arguments.
                    values = new object[] { Convert.ChangeType(w[3], m.GetParameters()[0].ParameterType) };
                }
                Engine.Step(() =>
                {
                    try
                    {
                        // The call runs in the input slot of one frame; an exception from the
                        // method is printed and the command still counts as done.
                        m.Invoke(b, values);
                    }
                    catch (TargetInvocationException e)
                    {
                        Console.Error.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                    }
                });
                return null;
            }
        }
        return "no such object or button";
    }

    // The right mouse button held from one screen point to another over that many frames.
    static void Drag(float x0, float y0, float x1, float y1, int frames)
    {
        Input.SetMouseButton(1, true);
        for (int i = 0; i < frames; i++)
        {
            // t runs evenly from 0 to 1 across the frames: with 3 frames from (0,0) to (100,50),
            // the mouse is at (0,0), (50,25) and (100,50); with 1 frame it jumps to the end point.
            float t = frames == 1 ? 1f : i / (float)(frames - 1);
            Input.mousePosition = new Vector3(x0 + (x1 - x0) * t, y0 + (y1 - y0) * t, 0f);
            Engine.Step();
        }
        Input.SetMouseButton(1, false);
        // One frame with the button up follows, so scripts see the release; with a frame count of
        // 0, no frame sees the button held.
        Engine.Step();
    }

    // What the code that deals damage does: the popup over that player, and with kill the mech destroyed.
    static string Hit(int place, float damage, bool kill)
    {
        TurnTimer turns = Turns();
        // A destroyed mech compares equal to null, so hitting it again gives 'no such player'.
        if (turns == null || place < 1 || place > turns.playerlist.Count || turns.playerlist[place - 1] == null)
        {
            return "no such player";
        }
        GameObject mech = turns.playerlist[place - 1];
        Engine.Step(() =>
        {
            Scenes.popup.create(damage, mech.transform);
            if (kill)
            {
                UnityEngine.Object.Destroy(mech);
            }
        });
        return null;
    }

    static TurnTimer Turns()
    {
        TurnTimer[] found = UnityEngine.Object.FindObjectsOfType<TurnTimer>();
        // While the TurnTimer object is inactive, as Scenes builds it, none is found and null is
        // returned, so Show prints 'starting'.
        return found.Length == 0 ? null : found[0];
    }

    static void Show()
    {
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            string lobby = "";
            foreach (LobyPlayer p in UnityEngine.Object.FindObjectsOfType<LobyPlayer>())
            {
                lobby += " " + p.name + " picks " + p.MechChoice + ",";
            }
            Console.WriteLine("menu |" + lobby + " list [" + string.Join(", ", mainMenu.LobyMechChoice) + "], players "
                + mainMenu.numberOfPlayers + ", map " + mainMenu.mapChoice);
            return;
        }
        TurnTimer turns = Turns();
        if (turns == null)
        {
            Console.WriteLine("game | starting");
            return;
        }
        ui screen = GameObject.FindGameObjectWithTag("PowerBar").GetComponent<ui>();
        // Both map objects are built, so Map1 is printed only when Map2 is inactive or destroyed.
        Console.WriteLine("game | " + (GameObject.Find("Map2") != null ? "Map2" : "Map1")
            + " | time " + turns.TurnTime.text
            + " | angle " + screen.angleDisplay.text + " | last angle " + screen.lastAngleDisplay.text
            + " | power " + screen.slider.value + " of " + screen.slider.maxValue
            + " | last shot " + screen.Lastshotslider.value);
        for (int i = 0; i < turns.playerlist.Count; i++)
        {
            GameObject mech = turns.playerlist[i];
            if (mech == null)
            {
                Console.WriteLine("  player " + (i + 1) + " destroyed");
                continue;
            }
            Console.WriteLine("  player " + (i + 1) + " " + mech.name + " " + Place(mech.transform) + Facing(mech.transform)
                + ", arrow " + (mech.GetComponent<Chartter2dController>().turnArrow.activeSelf ? "shown" : "hidden"));
        }
        foreach (Charter pilot in UnityEngine.Object.FindObjectsOfType<Charter>())
        {
            Console.WriteLine("  pilot " + Place(pilot.transform) + Facing(pilot.transform));
        }
        Console.WriteLine("  camera " + Place(Camera.main.transform));
        foreach (GameObject shot in GameObject.FindGameObjectsWithTag("Projectile"))
        {
            Console.WriteLine("  projectile " + shot.name + " " + Place(shot.transform));
        }
        // Each active TextMeshPro is printed as a popup, which covers the copies made of the popup
        // prefab.
        foreach (TextMeshPro text in UnityEngine.Object.FindObjectsOfType<TextMeshPro>())
        {
            Console.WriteLine("  popup \"" + text.text + "\" " + Place(text.transform));
        }
    }

    static string Facing(Transform t)
    {
        // The object's x axis after rotation decides: unrotated it points right, and turned 180
        // degrees about y its x is -1, so it faces left.
        return (t.rotation * new Vector3(1f, 0f, 0f)).x > 0f ? " facing right" : " facing left";
    }

    static string Place(Transform t)
    {
        Vector3 p = t.position;
        return "at (" + p.x.ToString("0.00") + ", " + p.y.ToString("0.00") + ")";
    }
}
