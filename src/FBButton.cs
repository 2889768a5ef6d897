/*
 * Two button handlers that open fixed external addresses with Application.OpenURL.
 */
using UnityEngine;

public class FBButton : MonoBehaviour {

    public void PressButton()
    {
        Application.OpenURL("https://www.facebook.com/example-game-page/");
    }

    public void Rate()
    {
        Application.OpenURL("market://details?id=com.example.game");
    }
}
