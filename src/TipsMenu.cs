using UnityEngine;

/// <summary>
/// Tips scene controller; BackToMenu returns to the Menu scene.
/// </summary>
public class TipsMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void BackToMenu()
    {
        AudioSource a = GetComponent<AudioSource>();
        a.PlayOneShot(a.clip);
        Application.LoadLevel ("Menu");
    }

}
