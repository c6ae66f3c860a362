// Stand-in for the SimpleFileBrowser asset's load dialog: reads the path from the console.
using System;
using System.IO;

namespace SimpleFileBrowser;

public static class FileBrowser
{
    /// <summary>
    /// This calls back before returning and ignores folderMode, initialPath and loadButtonText,
    /// unlike the asset's window.
    /// </summary>
    public static void ShowLoadDialog(Action<string> onSuccess, Action onCancel, bool folderMode, string initialPath, string title, string loadButtonText)
    {
        Console.WriteLine(title + ":");
        string path = Console.ReadLine();
        if (File.Exists(path))
            onSuccess(Path.GetFullPath(path));
        else
            onCancel();
    }
}
