/*
 * Keeps a UI text showing the player's money, re-read from the shared user data every half second.
 * It also opens the shop scene and offers a static helper that groups the integer digits of a
 * number string.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coins : MonoBehaviour {

    public Text text;

    void Start(){
        FreashCoins ();
        // The call above fills the text at once; this repeats it every 0.5 seconds.
        InvokeRepeating ("FreashCoins", 0.01f, 0.5f);
    }

	void FreashCoins(){
        text.text = Main.Sington().GetUserData().money.ToString();
    }

    public void OnShop(){
		ChangeScene.StartChange ("Shop", 2f);
	}

    public static string ToSeparatedNumber(string targetString, int targetSeparatedCount = 3, string targetSeparatedString = ",")
    {
        string resultString = targetString;
        int separatedCount = 0;
        int targetStringDecimalPointIndex = targetString.LastIndexOf(".");
        if (targetStringDecimalPointIndex == -1)
        {
            targetStringDecimalPointIndex = targetString.Length;
        }

        // Walks left from the last "." (or the string end) and inserts before every Nth digit,
        // never at the front; "1234567" gives "1,234,567".
        for (int i = targetStringDecimalPointIndex - 1; i >= 0; --i)
        {
            separatedCount = separatedCount + 1;
            if (separatedCount % targetSeparatedCount == 0 && separatedCount != 0 && i != 0)
            {
                resultString = resultString.Insert(i, targetSeparatedString);
            }
        }
        return resultString;
    }
}
