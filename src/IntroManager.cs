/*
 * Loads the Lobby scene whenever GotoLobbyScene is called.
 */
using UnityEngine;

public class IntroManager : MonoBehaviour {

    public void GotoLobbyScene()
    {
        Application.LoadLevel("Lobby");
    }
}
