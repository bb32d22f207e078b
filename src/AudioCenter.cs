/*
 * Maps each Sounds value to the clip at the same index of the sounds array and plays it through
 * NGUITools.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioCenter : MonoBehaviour {
	public enum Sounds
	{
		Bomb_Fall = 0,
		Hit_By_Bomb = 1,
		Bomb_Explodes = 2,
		Plane_Explodes = 3,
		Shoot = 4,
		Wave = 5,
		GameOver = 6,
		Zeppelin = 7,
		Bonus = 8,
		ZeppelinHit = 9,
		Button_Click = 10
	}

	public static Dictionary<int, AudioClip> soundIdToClip;
	public AudioClip[] sounds;
	
	void Awake()
	{
		soundIdToClip = new Dictionary<int, AudioClip>();
		// Keys are array positions, so the order of the sounds array must match the enum values; a
		// missing index throws when played.
		for(int i = 0;i < sounds.Length;i++)
		{
			soundIdToClip.Add(i,sounds[i]);
		}
	}
	
	public static void PlaySound(Sounds sound)
	{
		NGUITools.PlaySound(soundIdToClip[(int)sound]);
	}
	
	public static AudioSource PlaySoundWithSource(Sounds sound)
	{
		return NGUITools.PlaySound(soundIdToClip[(int)sound]);
	}
	
	public static void StopSound(Sounds sound)
	{
	}



}
