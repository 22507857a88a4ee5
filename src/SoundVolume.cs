/*
 * Serializable volume settings that default to full volume with sound unmuted; Init restores
 * exactly those defaults.
 */
using System;

[Serializable]
public class SoundVolume {
	public bool  Mute  = false;
	public float BGM   = 1.0f;
	public float Voice = 1.0f;
	public float SE    = 1.0f;

	public void Init () {
		BGM   = 1.0f;
		Voice = 1.0f;
		SE    = 1.0f;
		Mute  = false;
	}
}
