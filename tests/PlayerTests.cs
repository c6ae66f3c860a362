/*
 * Tests Player end to end. Each test writes the same particle file to the temp folder, feeds
 * console lines to Player.Main and compares the output lines from index from on. Simulate clicks
 * load, answers the dialog with the file's path, sets the slider to 10 and switches scenes. The
 * first simulation frame then lands at output index 3.
 */
using System;
using System.Globalization;
using System.IO;
using Xunit;

public class PlayerTests
{
    static readonly string Data = Path.GetTempPath() + "particles.txt", Simulate = $"load\n{Data}\nslider=10\nsimulate\n", Menu = $"path: {Data} | frame rate: ";
    const string First = "(1, 1) d 2 angle 0 | hidden", Second = "(2, 1) d 2 angle 180 | (4, 4) d 1 angle 0", Third = "(3, 1) d 2 angle 0 | hidden";

    static void Check(string input, int from, params string[] expected)
    {
        File.WriteAllText(Data, "2\n1:1,1;0\t0\n1:2,1;3.1415927\t0.5:4,4;0\n1:3,1;0\t0\n");
        StringWriter output = new();
        Console.SetIn(new StringReader(input));
        Console.SetOut(output);
        Player.Main();
        Assert.Equal(expected, output.ToString().Split('\n')[from..(from + expected.Length)]);
    }

    /// <summary>
    /// The camera is at rest here: no axis is given, and size 5 is the value Camera starts with.
    /// </summary>
    static string Frame(string timer, string particles, string icon = "pause") => $"timer: {timer} | icon: {icon} | camera: (0, 0) size 5 | {particles}";

    [Fact]
    public void LoadDialog() => Check($"load\n{Data}\nload\nno such file\n", 1, Menu + 60, "Load simulation data:", Menu + 60);

    [Fact]
    public void SliderAndSimulate() => Check(Simulate + "\n", 2, Menu + 10, Frame("", First), Frame("0.10s", First));

    [Fact]
    public void PlaybackStops() => Check(Simulate + "\n\n\n\n", 6, Frame("0.30s", Third), Frame("0.30s", Third));

    [Fact]
    public void PlayPause() => Check(Simulate + "Space\nplaypause\n", 4, Frame("0.00s", First, "play"), Frame("0.10s", First));

    [Fact]
    public void Steps()
    {
        // Output then uses a decimal comma, as in 0,20s, while Player still parses input with the
        // invariant culture.
        CultureInfo.CurrentCulture = new("de-DE");
        Check(Simulate + "Space\nN\nnext\nB\nprev\nprev\n", 6,
            Frame("0,20s", Third, "play"), Frame("0,10s", Second, "play"), Frame("0,00s", First, "play"), Frame("0,00s", First, "play"));
    }

    [Fact]
    public void ReloadAndBack() => Check(Simulate + "\n\nreload\n\nback\n", 6, Frame("", First), Frame("0.10s", First), "path:  | frame rate: 60");

    [Fact]
    public void Camera() =>
        Check(Simulate + "Horizontal=2, Vertical=-1, Mouse ScrollWheel=-1.5\nR\n", 4, "timer: 0.10s | icon: pause | camera: (2, -1) size 3.5 | " + First, Frame("0.20s", Second));
}
