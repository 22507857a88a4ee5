using UnityEngine;

/// <summary>
/// Plays the sound effects by index. Lives across scenes as DataManager does; while the sound is
/// off nothing plays.
/// </summary>
public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
	public AudioClip[]	seClips;		// 効果音 (SEIの順)
	public SoundVolume	volume		= new SoundVolume();

	private AudioSource	seSource;

	void Awake()
	{
		// 二つ目以降のインスタンスは破棄する
		if( this != Instance ) {
			Destroy( this );
			return;
		}
		DontDestroyOnLoad( this.gameObject );

		volume.Init();
		seSource = gameObject.AddComponent<AudioSource>();
		seSource.playOnAwake = false;
	}

	/// <summary>
	/// サウンドのオン・オフを切り替える
	/// </summary>
	public void ChangeSoundOnOff( bool isOn )
	{
		volume.Mute = !isOn;
	}

	public void PlaySE( int iIndex )
	{
		if( volume.Mute ) {
			return;
		}
		seSource.PlayOneShot( seClips[ iIndex ], volume.SE );
	}

	public void PlaySE( SEI sei )
	{
		PlaySE( (int)sei );
	}
}
