/*
 * Plays this object's AudioSource according to the manager's sound-effects or music setting,
 * chosen by isSndFX. PlayStartOneTime decides whether playback starts once in Start or on every
 * enable, and checkPlaying restarts the clip whenever it stops.
 */
using UnityEngine;


public class JALTELIOAudioPlayOnAwake : MonoBehaviour
{
	
	
	public bool PlayOnStart;
	
	public bool PlayStartOneTime;
	
	public bool checkPlaying;
	
	public bool isSndFX = true;
	
	public bool PlayOnAwake = true;
	
		
	private void Start ()
	{
		
		if (PlayStartOneTime)
		{
			
			if (isSndFX)
			{
				if (JalleTix_Manager.Instance.SndFXEnabled)
				{
					audio.Play();
				}
			}
			else
			{
				if (JalleTix_Manager.Instance.MusicEnabled)
				{
					audio.Play();
				}	
			}
		}
	}
	
	private void OnEnable ()
	{
		if (!PlayStartOneTime)
		{
			if (isSndFX)
			{
				if (JalleTix_Manager.Instance.SndFXEnabled)
				{
					audio.Play();
				}
			}
			else
			{
				if (JalleTix_Manager.Instance.MusicEnabled)
				{
					audio.Play();
				}	
			}
		}
		
	}
	
	private void Update ()
	{
		
		if (checkPlaying)
		{
			// Restarts the clip as soon as playback ends, so it loops while the matching setting
			// is on.
			if (!audio.isPlaying)
			{
				if (isSndFX)
				{
					if (JalleTix_Manager.Instance.SndFXEnabled)
					{
						audio.Play();
					}
				}
				else
				{
					if (JalleTix_Manager.Instance.MusicEnabled)
					{
						audio.Play();
					}	
				}
			}
		}
		
	}
	
	
	public void sndStop()
	{
		audio.Stop();
	}
	
	
	public void sndPause()
	{
		audio.Pause();
	}
	
	/// <summary>
	/// Unlike sndStop and sndPause, this respects the matching setting.
	/// </summary>
	public void sndPlay()
	{
	
		if (isSndFX)
		{
			if (JalleTix_Manager.Instance.SndFXEnabled)
			{
				audio.Play();
			}
		}
		else
		{
			if (JalleTix_Manager.Instance.MusicEnabled)
			{
				audio.Play();
			}	
		}
		
	}
	
}
