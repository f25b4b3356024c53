/*
 * Keeps one background music source alive across scene loads and controls it through static state.
 * The first instance to wake persists and creates a looping AudioSource at volume 0.3 playing
 * mainBgm, while later copies destroy themselves. Setting audioFadeOut starts a per-frame fade,
 * and audioPause stops or resumes playback.
 */
using UnityEngine;

[System.Serializable]
public class BGM : MonoBehaviour
{
	[System.NonSerialized]
	private static bool instance;
	public AudioClip mainBgm;
	[System.NonSerialized]
	public static AudioSource musicAudio;
	[System.NonSerialized]
	public static bool audioFadeOut;
	
	public BGM()
	{
	}
	
	static BGM()
	{
	}
	
	public virtual void Awake()
	{
		if (instance)
		{
			Object.Destroy(this.gameObject);
		}
		else
		{
			Object.DontDestroyOnLoad(this.gameObject);
			instance = true;
		}
		
		// The source is shared and created only once, so a duplicate that is being destroyed never
		// adds a second one.
		if (!musicAudio)
		{
			musicAudio = ((AudioSource)this.gameObject.AddComponent(typeof(AudioSource)));
			musicAudio.loop = true;
			musicAudio.clip = mainBgm;
			musicAudio.volume = 0.3f;
		}
	}
	
	public virtual void Start()
	{
		audioFadeOut = false;
	}
	
	public virtual void Update()
	{
		if (audioFadeOut)
		{
			if (musicAudio.volume > 0)
			{
				// The volume drops 0.01 per frame, so a fade from 0.3 to silence takes about 30
				// frames.
				musicAudio.volume -= 0.01f;
			}
			else
			{
				audioFadeOut = false;
			}
		}
	}
	
	public static void audioPause(bool on)
	{
		if (on)
		{
			if (musicAudio)
			{
				musicAudio.Pause();
			}
		}
		else
		{
			musicAudio.volume = 0.3f;
			if (musicAudio)
			{
				if (musicAudio.isPlaying) return;
				musicAudio.Play();
			}
			else
			{
				if (musicAudio.isPlaying) return;
				musicAudio.Play();
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
