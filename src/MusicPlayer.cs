/*
 * Keeps a single background music player across scenes and plays it only when music is enabled in
 * the manager settings.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
internal class MusicPlayer : MonoBehaviour
{
	
	private static MusicPlayer instance = null;
	public static MusicPlayer Instance
	{
		get
		{
			if (instance == null)
			{
				// Found lazily by a scene search on first access, then cached.
				instance = FindObjectOfType(typeof(MusicPlayer)) as MusicPlayer;
			}
			
			return instance;
		}
		
	}
	
	private void Awake()
	{
		
		// A second player destroys itself, so only the cached instance survives scene loads; Play
		// below still targets that instance.
		if (this != Instance)
		{
			Destroy(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
		}
		
		Play();
		
		
	}
	
	public void Play()
	{
		if (JalleTix_Manager.Instance.MusicEnabled)
		{
			
			
			
			if (!Instance.audio.isPlaying)
			{
				Instance.audio.Play();
				
			}
		}
	}
	
	public void Stop()
	{
		
		Instance.audio.Stop();
		
	}
	
	public void Pause()
	{
		
		Instance.audio.Pause();
	}
	
	public void ReactivateMusic(string message)
	{
		if (JalleTix_Manager.Instance.MusicEnabled)
		{
			Instance.audio.Play();
		}
			
	}
	
	public void Doreact()
	{
		CancelInvoke("Doreact");
		Application.LoadLevel(Application.loadedLevel);
		
		if (JalleTix_Manager.Instance.MusicEnabled)
			{
			}
	}
	
}
