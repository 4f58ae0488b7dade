// The start. It does the host's part, which Unity does for the game: it names the levels, loads
// level 0 (the splash) and runs frames until the mode menu is up.
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Levels.AddAll();
        Application.LoadLevel(0);
        for (int frame = 0; frame < 600 && Application.loadedLevelName != "Cover"; frame++)
        {
            Host.Frame();
        }
        Host.Run(1f);
        Debug.Log("Level reached: " + Application.loadedLevelName);
        Debug.Log("Menu says: " + Object.FindObjectOfType<Cover>().describleText.text);
    }
}
