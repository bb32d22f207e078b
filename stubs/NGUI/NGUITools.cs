// Stand-in for NGUI's UICamera, UIButtonMessage and NGUITools: the main camera, a button that
// forwards its click to a method of another object, and the effects volume with PlaySound.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static Camera mainCamera { get { return Camera.main; } }
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		target.SendMessage(functionName);
	}
}

public static class NGUITools
{
	static AudioSource source;

	public static float soundVolume { get; set; } = 1;

	// Plays the clip at the effects volume; at 0 nothing plays and no source is given back.
	public static AudioSource PlaySound(AudioClip clip)
	{
		if (clip == null || soundVolume < 0.01f)
			return null;
		if (source == null)
		{
			GameObject go = new GameObject("NGUI Sound");
			Object.DontDestroyOnLoad(go);
			source = go.AddComponent<AudioSource>();
		}
		source.volume = soundVolume;
		source.PlayOneShot(clip);
		return source;
	}
}
