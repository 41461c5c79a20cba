// Stand-in for a video plug-in (a device and renderer): no picture, only its events, on later frames.
using System;
using UnityEngine;

public class VideoTexturePlayer : MonoBehaviour
{
	public enum MEDIAPLAYER_ERROR { MEDIAPLAYER_ERROR_UNKNOWN, MEDIAPLAYER_ERROR_SOURCE }

	public event Action OnReady, OnVideoFirstFrameReady, OnEnd;
	public event Action<MEDIAPLAYER_ERROR, MEDIAPLAYER_ERROR> OnVideoError;
	/// <summary>Every clip is this long.</summary>
	public float clipSeconds = 3;
	float position;
	bool playing;

	public void Load(string url)
	{
		position = 0;
		Engine.Later(() => {
			if (string.IsNullOrEmpty(url)) { if (OnVideoError != null) OnVideoError(MEDIAPLAYER_ERROR.MEDIAPLAYER_ERROR_SOURCE, MEDIAPLAYER_ERROR.MEDIAPLAYER_ERROR_UNKNOWN); }
			else if (OnReady != null) OnReady();
		});
	}

	public void Play()
	{
		playing = true;
		Engine.Later(() => { if (OnVideoFirstFrameReady != null) OnVideoFirstFrameReady(); });
	}

	public void Pause() { playing = false; }
	public void Stop() { playing = false; }
	public void SeekTo(int milliseconds) { position = milliseconds / 1000f; }

	void Update()
	{
		if (!playing) return;
		position += Time.deltaTime;
		if (position < clipSeconds) return;
		playing = false;
		if (OnEnd != null) OnEnd();
	}
}
