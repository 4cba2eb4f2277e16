/*
 * Toggles music on and off and shows the matching sprite. At Start, a Music volume above 0.5
 * counts as on. Each press flips the flag, sets the volume to 0.7 or 0, and swaps the sprite name;
 * 0.7 is above the threshold, so a later Start reads it as on.
 */
using UnityEngine;

/// <summary>
/// Sound button
/// </summary>
public class SoundButton : MonoBehaviour 
{
	#region private fields
	
	private bool bOn = true;
	
	#endregion
	
	#region public fields
	
	public UIButton OnSprite;
	#endregion
	
	#region MonoBehaviour Methods
	
	void Start() 
	{
		bOn = GameObject.Find( "AudioManager" ).GetComponent<AudioManager>().Music.volume 
				> 0.5f;

        Debug.Log( "Volume is " + GameObject.Find( "AudioManager" ).GetComponent<AudioManager>().Music.volume + " bOn is : " + bOn );
		UpdateSprite();
	}
	
	void Update () 
	{
		
	}
	#endregion
	
	#region Custom Methods
	
	void UpdateSprite()
	{
		OnSprite.normalSprite = !bOn 
									? "sound_off_normal" 
									: "sound_on_normal";
	}
	
	public void OnPressed()
	{
		bOn = !bOn;
		
		GameObject.Find( "AudioManager" ).GetComponent<AudioManager>().Music.volume = bOn ? 0.7f : 0.0f;
		
		UpdateSprite();
	}
	
	#endregion
}
