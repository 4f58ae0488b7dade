using UnityEngine;

/// <summary>
/// The game's main object, made on first use; it holds the player's data.
/// </summary>
public class Main
{
    static Main sington;

    readonly UserData userData = new UserData();

    public static Main Sington()
    {
        if (sington == null)
        {
            sington = new Main();
        }
        return sington;
    }

    public UserData GetUserData()
    {
        return userData;
    }
}

/// <summary>
/// The player's data, kept in PlayerPrefs.
/// </summary>
public class UserData
{
    public int money
    {
        get { return PlayerPrefs.GetInt("money"); }
        set { PlayerPrefs.SetInt("money", value); }
    }
}
