/*
 * Plays its AudioSource at most once per scene start; the static audioPlayed flag is shared by
 * every Floor and reset in Start.
 */
using UnityEngine;

[System.Serializable]
public class Floor : MonoBehaviour
{
	[System.NonSerialized]
	public static bool audioPlayed;
	
	public Floor()
	{
	}
	
	public virtual void Start()
	{
		audioPlayed = false;
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void PainSound()
	{
		if (!audioPlayed)
		{
			audioPlayed = true;
			this.audio.Play();
		}
	}
	
	public virtual void Main()
	{
	}
}
