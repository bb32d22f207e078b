// Stand-in for NGUI's UISpriteAnimation: steps its sprite's name through the frames named by its
// prefix (prefix1 to prefixN) at its frame rate, looping or once, and raises OnAnimationFinished
// at the end of a run that does not loop.
using System;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	public string namePrefix;
	public int frameCount;
	public int framesPerSecond = 30;
	public bool loop = true;

	public event Action OnAnimationFinished;

	UISprite sprite;
	int frame;
	float elapsed;
	bool finished;

	void Start()
	{
		sprite = GetComponent<UISprite>();
		sprite.spriteName = namePrefix + 1;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		while (!finished && elapsed >= 1f / framesPerSecond)
		{
			elapsed -= 1f / framesPerSecond;
			if (++frame == frameCount)
			{
				if (!loop)
				{
					finished = true;
					if (OnAnimationFinished != null)
						OnAnimationFinished();
					return;
				}
				frame = 0;
			}
			sprite.spriteName = namePrefix + (frame + 1);
		}
	}
}
