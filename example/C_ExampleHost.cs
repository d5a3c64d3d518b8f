/*
 * Runs the game from text commands. The constructor resets static state, builds a C_ExampleScene
 * and runs one frame; then f_Play reads commands line by line and f_Command turns each one into
 * pointer input or waiting. Every pointer change goes through f_Mouse, which sets the mouse and
 * advances exactly one frame of STEP seconds, so taps, drags and waits are all counted in frames.
 * Printed lines are kept in ml_lines and echoed to m_out when it is set. Engine events and scene
 * changes are printed as they happen, each command is followed by a status line, and play stops
 * once YManager.m_exitRequested is set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part: gives the game fresh state, builds the scene, starts C_Core as Unity would,
/// runs frames at a fixed step in simulated time and plays a player's taps, drags and waits,
/// printing what happens.
/// </summary>
public class C_ExampleHost
{
    /// <summary>
    /// Length of one simulated frame in seconds; f_Wait and f_Drag turn seconds into frame counts
    /// with it, so 0.5 s is 30 frames.
    /// </summary>
    public const float STEP = 1f / 60f;

    public C_ExampleScene mc_Scene;
    /// <summary>
    /// Every printed line, kept whether or not m_out is set, so a caller can inspect the whole run
    /// afterwards.
    /// </summary>
    public readonly List<string> ml_lines = new List<string>();
    /// <summary>
    /// Optional echo target; when it is null, lines are only collected.
    /// </summary>
    public TextWriter m_out;
    /// <summary>
    /// Scene last reported; it is compared after each frame so that each change is printed once.
    /// </summary>
    C_Enums.SceneType me_lastScene;

    /// <summary>
    /// Order matters here: statics, logs and SDK records are cleared before the scene is built, so
    /// new objects start from zeroed game state. The fixed seed makes random choices repeat between
    /// runs that use the same seed.
    /// </summary>
    public C_ExampleHost(TextWriter output = null, int seed = 1)
    {
        m_out = output;
        f_FreshStatics();
        PlayerLoop.Reset();
        Debug.ms_log.Clear();
        SdkCalls.ms_calls.Clear();
        YManager.m_exitRequested = false;
        YPurchaseBridge.m_answerPaid = false;
        UnityEngine.Random.InitState(seed);
        // The handlers print through ms_current rather than capturing this, so they reach the host
        // built most recently even when an earlier host registered them.
        ms_current = this;
        // While ms_hooked is true, the handlers are not added again; adding them twice would print
        // every event twice.
        if (!ms_hooked)
        {
            ms_hooked = true;
            AudioSource.Played += a => ms_current.f_Print("sound: " + (a.clip ? a.clip.name : "(none)"));
            SdkCalls.Called += c => ms_current.f_Print("sdk: " + c);
            ParticleSystem.Played += p => ms_current.f_Print("particles: " + p.name);
            Animator.Changed += (a, what) => ms_current.f_Print("animator: " + a.name + " " + what);
            Debug.Logged += l => ms_current.f_Print("log: " + l);
        }
        mc_Scene = new C_ExampleScene();
        // One frame lets the components start up before the current scene is read.
        f_Frames(1);
        me_lastScene = f_Scenes().f_GetCurrentMainScene();
        f_Print("scene: " + me_lastScene);
    }

    static C_ExampleHost ms_current;
    static bool ms_hooked;

    /// <summary>Unity gives each launch fresh static fields; the game's own statics are set back here.</summary>
    static void f_FreshStatics()
    {
        // Only types in the game's assembly are visited, and const and readonly fields are
        // skipped, so a readonly collection keeps its contents.
        foreach (Type t in typeof(C_Core).Assembly.GetTypes())
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.IsLiteral || f.IsInitOnly) continue;
                object v = f.GetValue(null);
                // Arrays become new arrays of the same length with default elements, so a static
                // int[3] holding 4,5,6 becomes 0,0,0. Non-null objects that have a parameterless
                // constructor and are not UnityEngine.Object become new instances. Everything else
                // becomes zero or null, and a null field stays null even when its type could be
                // constructed.
                if (v is Array) f.SetValue(null, Array.CreateInstance(f.FieldType.GetElementType(), ((Array)v).Length));
                else if (v != null && !f.FieldType.IsValueType && f.FieldType.GetConstructor(Type.EmptyTypes) != null && !typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)) f.SetValue(null, Activator.CreateInstance(f.FieldType));
                else f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
        }
    }

    public void f_Print(string line)
    {
        ml_lines.Add(line);
        if (m_out != null) m_out.WriteLine(line);
    }

    public C_GameScenes f_Scenes() { return mc_Scene.mc_GameScenes; }

    public void f_Frames(int count)
    {
        // The loop also ends early once the game asks to exit, so the remaining frames are
        // skipped.
        for (int i = 0; i < count && !YManager.m_exitRequested; i++)
        {
            PlayerLoop.Step(STEP);
            // Scene changes are checked only after C_Core.mc_this has been set.
            if (C_Core.mc_this != null && f_Scenes().f_GetCurrentMainScene() != me_lastScene)
            {
                me_lastScene = f_Scenes().f_GetCurrentMainScene();
                f_Print("scene: " + me_lastScene);
            }
        }
    }

    /// <summary>
    /// Rounds to the nearest whole frame count, with at least one frame: 0.5 s gives 30 frames, and
    /// 0.001 s still runs one.
    /// </summary>
    public void f_Wait(float seconds) { f_Frames(Math.Max(1, (int)Math.Round(seconds / STEP))); }

    public static GameObject f_Find(string name)
    {
        GameObject obj = GameObject.Find(name);
        // The ArgumentException is reported by f_Play as an error line, and play then continues.
        if (obj == null) throw new ArgumentException("no active object named " + name);
        return obj;
    }

    /// <summary>Where a finger touches an object: its collider's centre, else its position.</summary>
    public static Vector3 f_Point(GameObject obj)
    {
        Collider2D coll = obj.GetComponent<Collider2D>();
        return coll != null ? coll.bounds.center : obj.transform.position;
    }

    void f_Mouse(bool held, Vector3 world)
    {
        // Each pointer state gets exactly one frame, so input code sees every press and release;
        // the world point is turned into screen coordinates through Camera.main.
        Input.SetMouse(held, Camera.main.WorldToScreenPoint(world));
        f_Frames(1);
    }

    public void f_Tap(string name)
    {
        // A tap takes two frames: pressed, then released at the same point.
        Vector3 p = f_Point(f_Find(name));
        f_Mouse(true, p);
        f_Mouse(false, p);
    }

    /// <summary>Press on one object, carry it onto another, keep it there, then let go.</summary>
    public void f_Drag(string from, string to, float holdSeconds)
    {
        GameObject carried = f_Find(from);
        Vector3 start = f_Point(carried);
        Vector3 end = f_Point(f_Find(to));
        // One press frame, then twelve frames moving in a straight line; step 6 is halfway between
        // the two centres.
        f_Mouse(true, start);
        for (int i = 1; i <= 12; i++) f_Mouse(true, Vector3.Lerp(start, end, i / 12f));
        // As a finger would, it corrects for where the carried thing sits under it.
        Vector3 offset = end - f_Point(carried);
        // offset is how far the carried object stopped short of the target, and moving the finger
        // that far past end brings the object onto it. For example, end (1.2,0) with the object at
        // (1.0,0) gives offset (0.2,0) and finger (1.4,0). Depth stays at end's z.
        Vector3 finger = end + new Vector3(offset.x, offset.y, 0);
        f_Mouse(true, finger);
        // The hold has no minimum: 0 seconds adds no frames, so a drag takes 1+12+1+hold+1 frames
        // in all.
        int frames = (int)Math.Round(holdSeconds / STEP);
        for (int i = 0; i < frames; i++) f_Mouse(true, finger);
        f_Mouse(false, finger);
    }

    public string f_Status()
    {
        C_GameScenes scenes = f_Scenes();
        C_Scene scene = scenes.f_GetScene(scenes.f_GetCurrentMainScene());
        // The office reports its mission stage; other scenes report their step, or - when the step
        // is null.
        string stage = scene is C_SceneOffice ? ((C_SceneOffice)scene).f_GetMissionStage().ToString() : scene.f_GetStep() == null ? "-" : scene.f_GetStep().ToString();
        C_Animal animal = scenes.f_GetCurrentAnimalObject();
        C_UIPanel panel = mc_Scene.mc_UIPanel;
        float progress = ((C_UIProgressBar)panel.f_GetElement(C_Enums.UIElement.ProgressBar)).f_GetCurrentValue();
        int tasks = ((C_UITablet)panel.f_GetElement(C_Enums.UIElement.Tablet)).f_GetNumberOfCompletedTasks();
        // Chairs are listed by key. A negative value prints - for an empty chair; any other value
        // is named as a C_Enums.Animal, giving for example Lion,-,-.
        string chairs = string.Join(",", scenes.f_GetAnimalsOnChairs().OrderBy(kv => kv.Key).Select(kv => kv.Value < 0 ? "-" : ((C_Enums.Animal)kv.Value).ToString()));
        // Invariant culture keeps the decimal point fixed, so progress prints as 0.50 whatever the
        // machine's locale.
        return string.Format(CultureInfo.InvariantCulture, "status: scene={0} stage={1} animal={2} step={3} progress={4:0.00} tasks={5} cured={6} chairs={7}",
            scenes.f_GetCurrentMainScene(), stage, scenes.f_GetCurrentAnimalEnum(), animal != null ? animal.f_GetCurrentInstrumentStep().ToString() : "-",
            progress, tasks, scenes.f_GetCuredAnimals().Count, chairs);
    }

    /// <summary>One command: tap NAME | drag FROM TO [SECONDS] | wait SECONDS | seed N. Blank lines and # comments do nothing.</summary>
    public void f_Command(string line)
    {
        // A null separator splits on any whitespace, and empty entries are dropped, so extra
        // spaces do not shift the arguments.
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        f_Print("> " + line.Trim());
        switch (w[0])
        {
            case "tap": f_Tap(w[1]); break;
            // The hold time is optional and defaults to no extra frames. Numbers are parsed with
            // invariant culture, so 0.5 parses and 0,5 does not.
            case "drag": f_Drag(w[1], w[2], w.Length > 3 ? float.Parse(w[3], CultureInfo.InvariantCulture) : 0f); break;
            case "wait": f_Wait(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
            // Reseeding lets a script repeat the same random sequence from this point on.
            case "seed": UnityEngine.Random.InitState(int.Parse(w[1], CultureInfo.InvariantCulture)); break;
            default: throw new ArgumentException("unknown command: " + w[0]);
        }
        f_Print(f_Status());
    }

    public void f_Play(TextReader commands)
    {
        string line;
        // Reading stops at the end of input, or as soon as the game asks to exit, even part way
        // through a script.
        while (!YManager.m_exitRequested && (line = commands.ReadLine()) != null)
        {
            // Only ArgumentException is caught here, which covers unknown commands and object
            // names that are not found; play then goes on with the next line.
            try { f_Command(line); }
            catch (ArgumentException e) { f_Print("error: " + e.Message); }
        }
        if (YManager.m_exitRequested) f_Print("exit: the game asked to quit");
    }
}
