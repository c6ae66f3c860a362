/*
 * Plays back a 2D particle simulation from a text file in Unity. The menu lets the user pick a
 * file and a frame rate, stores both in static fields, then loads the Simulation scene. There, the
 * file's first line gives the particle count, and each later line is one frame of tab-separated
 * particle entries. One prefab instance per particle is created once, then moved, scaled, rotated
 * or hidden on each rendered frame. Other components reload or leave the scene and pan, zoom and
 * reset the orthographic camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Globalization;
using SimpleFileBrowser;

/// <summary>
/// Static fields outlive SceneManager.LoadScene, so they carry the chosen path and frame rate from
/// the menu scene into the simulation scene.
/// </summary>
public static class CrossSceneStorage
{
    public static string Path = "";
    public static int FrameRate = 60;
}

public class MenuScript : MonoBehaviour
{
    public Button loadBtn;
    public Button simulateBtn;
    public InputField pathTxt;
    public Text frameTxt;

    private int frameSld = 60;

    void Start()
    {
        loadBtn.onClick.AddListener(loadBtnClick);
        simulateBtn.onClick.AddListener(simulateBtnClick);
    }

    void Update()
    {
        
    }

    void loadBtnClick()
    {

        // The browser calls onSuccess with the chosen path, which only fills the text field. The
        // path is read from that field when simulating.
        FileBrowser.ShowLoadDialog(onSuccess, onCancel, false, null, "Load simulation data", "Load");

    }

    void simulateBtnClick()
    {
        // Whatever the field holds at click time is used, whether it was typed or picked.
        CrossSceneStorage.Path = pathTxt.text;
        CrossSceneStorage.FrameRate = frameSld;
        SceneManager.LoadScene("Simulation");
    }

    void onSuccess(string path)
    {
        pathTxt.text = path;
    }

    void onCancel()
    {

    }

    /// <summary>
    /// Rounds the incoming float to a whole frame rate and shows it; for example, 59.6 becomes 60.
    /// </summary>
    public void onValueChange(float newvalue)
    {
        frameSld = Mathf.RoundToInt(newvalue);
        frameTxt.text = frameSld.ToString();
    }

}

public class SimulationScript : MonoBehaviour
{
    private string[] simulationData;
    private int frame;
    private int particleNumber;
    private int frameNumber;
    private GameObject[] particles;
    private bool playing = true;
    public GameObject particlePrefab;

    public Button nextFrameBtn;
    public Button prevFrameBtn;
    public Button playpauseBtn;
    public Text timerTxt;

    public Sprite playSprite;
    public Sprite pauseSprite;

    
    void Start()
    {
        // The rendered frame rate also sets playback speed, since Update draws one data line per
        // rendered frame while playing.
        Application.targetFrameRate = CrossSceneStorage.FrameRate;

        simulationData = GetText(CrossSceneStorage.Path).Split('\n');
        frameNumber = simulationData.Length - 2;
        particleNumber = int.Parse(simulationData[0]);

        particles = new GameObject[particleNumber];

        string[] particleData = simulationData[1].Split('\t');
       
        for (int i=0; i<particleNumber; i++)
        {
            // An entry of exactly "0" marks a particle as absent. It still gets an inactive
            // instance, so indices stay aligned with later frames.
            if (particleData[i] == "0")
            {
                particles[i] = Instantiate(particlePrefab);
                particles[i].SetActive(false);
            }
            else
            {
                // Entries read radius:x,y;angle. For example, 0.5:1.2,3.4;1.57 gives radius 0.5 at
                // (1.2, 3.4), turned about 90 degrees around z, with the angle given in radians.
                string[] pos = (particleData[i].Split(':')[1]).Split(';')[0].Split(',');
                particles[i] = Instantiate(particlePrefab, new Vector3(float.Parse(pos[0], CultureInfo.InvariantCulture), float.Parse(pos[1], CultureInfo.InvariantCulture)), Quaternion.Euler(0, 0, float.Parse(particleData[i].Split(';')[1], CultureInfo.InvariantCulture) * Mathf.Rad2Deg));
                float rad = float.Parse(particleData[i].Split(':')[0], CultureInfo.InvariantCulture);
                // The radius becomes a diameter on x and y; z stays 1.
                particles[i].transform.localScale = new Vector3(2 * rad, 2 * rad, 1);
            }
        }

        frame = 0;

        playpauseBtn.onClick.AddListener(PlayPause);
        nextFrameBtn.onClick.AddListener(NextFrame);
        prevFrameBtn.onClick.AddListener(PreviousFrame);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            PlayPause();
        }

        // Unlike the Space check, GetKey fires on every rendered frame while the key is held,
        // stepping one frame each time even when paused.
        if (Input.GetKey(KeyCode.N))
        {
            NextFrame();
        }
        if (Input.GetKey(KeyCode.B))
        {
            PreviousFrame();
        }

        // Once frame reaches frameNumber nothing is redrawn, so the last drawn frame stays on
        // screen.
        if (frame < frameNumber)
        {
            string[] particleData = simulationData[frame + 1].Split('\t');

            for (int i=0; i<particleNumber; i++)
            {
                if (particleData[i] == "0")
                {
                    particles[i].SetActive(false);
                }
                else
                {
                    particles[i].SetActive(true);
                    string[] pos = (particleData[i].Split(':')[1]).Split(';')[0].Split(',');
                    particles[i].transform.position = new Vector3(float.Parse(pos[0], CultureInfo.InvariantCulture), float.Parse(pos[1], CultureInfo.InvariantCulture));
                    float rad = float.Parse(particleData[i].Split(':')[0], CultureInfo.InvariantCulture);
                    particles[i].transform.localScale = new Vector3(2 * rad, 2 * rad,1);
                    particles[i].transform.rotation = Quaternion.Euler(0, 0, float.Parse(particleData[i].Split(';')[1], CultureInfo.InvariantCulture) * Mathf.Rad2Deg);
                }
            }

            if (playing)
                frame++;

            // Elapsed time is frame divided by frame rate; for example, frame 120 at 60 fps shows
            // 2.00s.
            timerTxt.text = ((1f/CrossSceneStorage.FrameRate) * frame).ToString("0.00") + "s";
        }
    }

    [Obsolete]
    private string GetText(string path) {
        WWW reader = new WWW("file:///" + path.Replace('\\', '/'));
        return reader.text;
    }

    void PlayPause ()
    {
        if (playing)
        {
            playing = false;
            // Takes the second Image found on the button and its children, so that hierarchy must
            // hold at least two.
            playpauseBtn.GetComponentsInChildren<Image>()[1].sprite = playSprite;
        }
        else
        {
            playing = true;
            playpauseBtn.GetComponentsInChildren<Image>()[1].sprite = pauseSprite;
        }
    }

    void NextFrame()
    {
        // There is no upper bound here; past the last frame, Update simply stops drawing.
        frame++;
    }

    void PreviousFrame()
    {
        if (frame > 0)
            frame--;
    }

}

public class SimulationUI : MonoBehaviour
{
    public Button reloadBtn;
    public Button backBtn;

    void Start()
    {
        reloadBtn.onClick.AddListener(reloadSimulation);
        backBtn.onClick.AddListener(loadMenu);
    }

    void Update()
    {
        
    }
    void loadMenu()
    {
        SceneManager.LoadScene("Menu");
    }

    /// <summary>
    /// Reloading reruns SimulationScript.Start, rereading the file with the path and rate still
    /// held in CrossSceneStorage.
    /// </summary>
    void reloadSimulation()
    {
        SceneManager.LoadScene("Simulation");
    }

}

public class CameraControl : MonoBehaviour
{
    public float zoomStep = 1;
    public float movementStep = 1;
    /// <summary>
    /// The starting position and size are captured in Start so the R key can restore them.
    /// </summary>
    float size0;
    Vector3 position0;

    void Start()
    {
        position0 = transform.position;
        size0 = GetComponent<Camera>().orthographicSize;
    }

    void Update()
    {
        // Axis values are applied per rendered frame without Time.deltaTime, so pan and zoom speed
        // follow the frame rate.
        transform.position += Vector3.up * movementStep * Input.GetAxis("Vertical");
        transform.position += Vector3.right * movementStep * Input.GetAxis("Horizontal");
        // Scrolling positively raises orthographicSize, which zooms out; nothing bounds the size.
        GetComponent<Camera>().orthographicSize += zoomStep * Input.GetAxis("Mouse ScrollWheel");
        if (Input.GetKeyDown(KeyCode.R))
        {
            transform.position = position0;
            GetComponent<Camera>().orthographicSize = size0;
        }
    }
}
