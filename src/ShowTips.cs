/*
 * Plays the attached clip and loads the Tips scene when clicked.
 */
using UnityEngine;

public class ShowTips : MonoBehaviour {

    void OnClick()
    {
        AudioSource a = GetComponent<AudioSource>();
        a.PlayOneShot(a.clip);
        Application.LoadLevel ("Tips");
    }

}
