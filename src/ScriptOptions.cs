/*
 * Drives the options screen. Start copies the shared manager's music and sound-effect flags into
 * the toggle buttons, and the Game Center and OpenFeint flags into localized labels. The click
 * handlers read each toggle's new state or flip a service flag, then update the manager and
 * labels. Only the two audio handlers persist their flags, through Save.
 */
using UnityEngine;
public class ScriptOptions : MonoBehaviour
{
	
	public SpriteText txtbtt_OF;
	public SpriteText txtbtt_GC;
	public UIStateToggleBtn MusicTButton;
	public UIStateToggleBtn SndFXTbutton;

	void Start ()
	{
		if (JalleTix_Manager.Instance.MusicEnabled) {
	
			MusicTButton.SetToggleState ("Activated");
		} else {
		
			MusicTButton.SetToggleState ("Unactivated");		
		}

		if (JalleTix_Manager.Instance.SndFXEnabled) {
		
			SndFXTbutton.SetToggleState ("Activated");
		} else {
			SndFXTbutton.SetToggleState ("Unactivated");		
		}

		if (JalleTix_SocialSystem.Instance.JALTELIOGameCenter.IsEnableByUser ()) {

			txtbtt_GC.Text = JalleTix_Manager.Instance.Localization.GetText ("BtnGameCenterON");
			
		} else {
			txtbtt_GC.Text = JalleTix_Manager.Instance.Localization.GetText ("BtnGameCenterOFF");
		}

		if (JalleTix_SocialSystem.Instance.JALTELIOOpenFeint.IsEnableByUser ()) {

			txtbtt_OF.Text = JalleTix_Manager.Instance.Localization.GetText ("BtnOpenFeintON");
			
		} else {
			
			txtbtt_OF.Text = JalleTix_Manager.Instance.Localization.GetText ("BtnOpenFeintOFF");
		}
		


	}

	// Update is called once per frame
	void Update ()
	{
	
	}
	

	public void ButtonSFXOn_click ()
	{

		// Acts on the state the toggle has after the click. Any other state name leaves the flag
		// unchanged, but the handler still saves.
		if (SndFXTbutton.StateName == "Activated") {
		
			JalleTix_Manager.Instance.SndFXEnabled = true;
		} else if (SndFXTbutton.StateName == "Unactivated") {
		
			JalleTix_Manager.Instance.SndFXEnabled = false;
		}
		Save ();
	}



	public void ButtonMusicOn_click ()
	{
		if (MusicTButton.StateName == "Activated") {
		
			JalleTix_Manager.Instance.MusicEnabled = true;
			// The music object is looked up by name each time. In a scene without MusicMenus, Find
			// returns null and the audio access throws.
			GameObject.Find ("MusicMenus").audio.Play ();
		} else if (MusicTButton.StateName == "Unactivated") {
		
			JalleTix_Manager.Instance.MusicEnabled = false;
			GameObject.Find ("MusicMenus").audio.Pause ();
		}
			Save ();	
	}

	public void ButtonGameCenterOn_click ()
	{
		// Flips the Game Center flag and its label together; the label shows the state after the
		// flip.
		if (JalleTix_SocialSystem.Instance.JALTELIOGameCenter.IsEnableByUser ()) {

			
			txtbtt_GC.Text = JalleTix_Manager.Instance.Localization.GetText ("BtnGameCenterOFF");
			JalleTix_SocialSystem.Instance.JALTELIOGameCenter.SetEnableByUser (false);

		} else {
			txtbtt_GC.Text = JalleTix_Manager.Instance.Localization.GetText ("BtnGameCenterON");
			JalleTix_SocialSystem.Instance.JALTELIOGameCenter.SetEnableByUser (true);
		}
	}
	
	
	
	public void ButtonOpenFeintOn_click ()
	{
		
		if (JalleTix_SocialSystem.Instance.JALTELIOOpenFeint.IsEnableByUser ()) {

			txtbtt_OF.Text = JalleTix_Manager.Instance.Localization.GetText ("BtnOpenFeintOFF");
			JalleTix_SocialSystem.Instance.JALTELIOOpenFeint.SetEnableByUser (false);

		} else {

			txtbtt_OF.Text = JalleTix_Manager.Instance.Localization.GetText ("BtnOpenFeintON");
			JalleTix_SocialSystem.Instance.JALTELIOOpenFeint.SetEnableByUser (true);
			// Only enabling schedules EnableOF, one second later and by method name, so renaming
			// EnableOF would stop Invoke from finding it.
			Invoke ("EnableOF", 1f);
		}
	}
	
	public void EnableOF ()
	{
	}
	
	
	public void ButtonFaceBookOn_click ()
	{
	}

	public void ButtonCredits_click ()
	{

		Application.LoadLevel ("Credits");
		
	}

	public void ButtonBack_click ()
	{

		Application.LoadLevel ("MainMenu");

	}

	/// <summary>
	/// Writes 1 or 0 for each flag under pSndFXEnabled and pMusicEnabled; the initial 1 values are
	/// always overwritten by the branches. It also copies the sound-effect flag into UIManager's
	/// EZGUI_SndFXEnabled.
	/// </summary>
	public void Save ()
	{

		//Saving SFX
		int dbSFX = 1;
		if (JalleTix_Manager.Instance.SndFXEnabled) {
			dbSFX = 1;
		} else {
			dbSFX = 0;
		}
		int dbMusic = 1;
		if (JalleTix_Manager.Instance.MusicEnabled) {
			dbMusic = 1;
		} else {
			
			dbMusic = 0;
		}

		PlayerPrefs.SetInt ("pSndFXEnabled", dbSFX);
		PlayerPrefs.SetInt ("pMusicEnabled", dbMusic);
		
		UIManager.instance.EZGUI_SndFXEnabled = JalleTix_Manager.Instance.SndFXEnabled;
	}
}
