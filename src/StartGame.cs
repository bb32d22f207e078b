/*
 * Plays the attached click clip and loads the Game scene when clicked.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {

    void OnClick()
    {
        AudioSource a = GetComponent<AudioSource>();
        a.PlayOneShot(a.clip);
        Application.LoadLevel ("Game");
    }

}
