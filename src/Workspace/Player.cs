/*
 * Runs the scripts one frame per console line. A line's entries set keys, axes or the slider, or
 * click named buttons. Then every object gets Update, a requested scene is loaded and one status
 * line is printed. Load rebuilds GameObject.scene for either scene, wires the script fields, sets
 * show to print that scene's state and sends Start, so it runs once before the loop.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Does the engine's part: builds the scenes and runs a frame a console line.
public static class Player
{
    static MenuScript menu;
    static Func<string> show;

    public static void Main()
    {
        Load("Menu");
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // Input lasts one frame, so an empty line is a frame with nothing held.
            Input.keys.Clear();
            Input.axes.Clear();
            foreach (string word in line.Split(','))
            {
                // Entries are comma-separated and trimmed, so "Horizontal=2, Vertical=-1" sets two
                // axes. A bare name that is not a KeyCode clicks the first object with that name
                // that has a Button, if there is one.
                string[] pair = word.Trim().Split('=');
                if (pair[0] == "slider")
                    menu.onValueChange(float.Parse(pair[1], CultureInfo.InvariantCulture));
                else if (pair.Length > 1)
                    Input.axes[pair[0]] = float.Parse(pair[1], CultureInfo.InvariantCulture);
                else if (Enum.TryParse(pair[0], out KeyCode key))
                    Input.keys.Add(key);
                else
                    GameObject.scene.Find(o => o.name == pair[0])?.GetComponent<Button>()?.onClick.Invoke();
            }
            // Update runs before the switch check, so a LoadScene call during Update gives the new
            // scene's line in this same frame.
            Send("Update");
            if (SceneManager.sceneToLoad is string scene)
                Load(scene);
            Console.WriteLine(show());
        }
    }

    static void Load(string scene)
    {
        SceneManager.sceneToLoad = null;
        GameObject.scene = new();
        if (scene == "Menu")
        {
            MenuScript m = menu = Add<MenuScript>("menu");
            m.loadBtn = Add<Button>("load");
            m.simulateBtn = Add<Button>("simulate");
            m.pathTxt = Add<InputField>("path");
            m.frameTxt = Add<Text>("rate");
            m.frameTxt.text = "60";
            show = () => $"path: {m.pathTxt.text} | frame rate: {m.frameTxt.text}";
        }
        else
        {
            SimulationScript s = Add<SimulationScript>("simulation");
            s.particlePrefab = new GameObject("particle");
            // Removed so the prefab gets no Start or Update and is not listed as a particle; only
            // its copies are listed.
            GameObject.scene.Remove(s.particlePrefab);
            s.nextFrameBtn = Add<Button>("next");
            s.prevFrameBtn = Add<Button>("prev");
            s.playpauseBtn = Add<Button>("playpause");
            s.timerTxt = Add<Text>("timer");
            s.playSprite = new Sprite { name = "play" };
            s.pauseSprite = new Sprite { name = "pause" };
            s.playpauseBtn.gameObject.AddComponent<Image>();
            Image icon = s.playpauseBtn.gameObject.AddComponent<Image>();
            icon.sprite = s.pauseSprite;
            SimulationUI ui = Add<SimulationUI>("ui");
            ui.reloadBtn = Add<Button>("reload");
            ui.backBtn = Add<Button>("back");
            Camera camera = Add<Camera>("camera");
            camera.gameObject.AddComponent<CameraControl>();
            // Lists each object named particle in scene order, for example "(2, 1) d 2 angle 180",
            // or "hidden" if it is inactive; numbers use the current culture.
            show = () => $"timer: {s.timerTxt.text} | icon: {icon.sprite.name} | camera: {Show(camera.transform.position)} size {camera.orthographicSize}"
                + string.Concat(GameObject.scene.Where(o => o.name == "particle").Select(o => " | " + (o.activeSelf ? Show(o.transform.position)
                + $" d {o.transform.localScale.x} angle {o.transform.rotation.eulerAngles.z:0.#}" : "hidden")));
        }
        Send("Start");
    }

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static string Show(Vector3 v) => $"({v.x}, {v.y})";

    static void Send(string method)
    {
        // Iterates a copy, so objects added during Start or Update, such as instantiated
        // particles, miss this message and first get the next one.
        foreach (GameObject o in GameObject.scene.ToArray())
            o.SendMessage(method);
    }
}
