/*
 * Exit dialog: Yes quits the application, No removes the dialog, and ShowMoreGame opens the
 * more-games view first.
 */
using UnityEngine;
using WelbeVel.Common;
using WelbeVel.MoreGames;

public class ExitGame : MonoBehaviour {
    void Start () {
    }

    public void Yes () {
        Application.Quit ();
        Debug.Log ("Application.Quit ();");
	}

	public void No (){
        Destroy (gameObject);
	}

	public void ShowMoreGame(){
        MoreGamesManager.GetInstance().Show();
        Destroy (gameObject);
	}
}
