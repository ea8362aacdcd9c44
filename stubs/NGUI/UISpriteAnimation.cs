// Stand-in for NGUI's UISpriteAnimation (namePrefix, Play, isPlaying), written from its callers in src.
using UnityEngine;

/// <summary>
/// Steps the UISprite beside it through the frames "prefix0", "prefix1", … at framesPerSecond.
/// There is no atlas, so <see cref="frames"/> says how many frames a prefix has; unless looping,
/// it stops after the last one.
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public int frames = 8;
	public bool loop = true;
	public string namePrefix = "";

	bool playing = true;
	float time;
	int index;

	public bool isPlaying { get { return playing; } }

	public void Play()
	{
		playing = true;
		if (index >= frames - 1 && !loop) { index = 0; time = 0; Show(); }
	}

	void Update()
	{
		if (!playing || framesPerSecond <= 0 || frames <= 0) return;
		time += Time.deltaTime;
		float step = 1f / framesPerSecond;
		while (time >= step && playing)
		{
			time -= step;
			if (++index >= frames)
			{
				index = loop ? 0 : frames - 1;
				playing = loop;
			}
		}
		Show();
	}

	void Show()
	{
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null) sprite.spriteName = namePrefix + index;
	}
}
