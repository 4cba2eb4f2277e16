/*
 * Drives a settings screen whose sliders and toggles are stored in a DebugValues object kept
 * across scene loads. Start finds or creates that object and the music object; OnStart copies the
 * controls into DebugValues and loads scene 1, where GameHandler reads them.
 */
using UnityEngine;

public class DebugHandler : MonoBehaviour {
	public GameObject DebugValuePrefab;
	public GameObject AudioObject;

	public GameSlider ForceProgress;
	public GameSlider GravityProgress;
	public GameSlider DragProgress;
	public GameSlider CameraProgress;
	public GameSlider MoveChance;

	public GameSlider Lives;

	public UIToggle BGCheckbox;
	public UIToggle MICheckbox;
	public UIToggle Music;

	DebugValues values;
	// Use this for initialization
	void Start () {
		CreateDebugObject ();
		CreateAudioObject ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnBackgroundButton(){

	}
	void CreateAudioObject(){
		GameObject go = GameObject.Find ("AudioObject");
		if (go == null) {
			// Created only once and kept across loads; coming back to this screen stops the
			// existing one instead.
			go = Instantiate (AudioObject, Vector3.zero, Quaternion.identity) as GameObject;
			go.name = "AudioObject";
			DontDestroyOnLoad (go);
		}
		else {
			go.GetComponent<AudioSource>().Stop();
		}
	}
	void CreateDebugObject(){
		GameObject go = GameObject.Find ("DebugValueObject");
		// A surviving object means this screen is being revisited, so the controls take its values
		// rather than defaults.
		if (go != null) {
			values = go.GetComponent<DebugValues>();
			GetValues();
			return;
		}
		go = Instantiate (DebugValuePrefab, Vector3.zero, Quaternion.identity) as GameObject;
		go.name = "DebugValueObject";
		values = go.GetComponent<DebugValues>();
		OnDefaults ();
	}
	public void OnStart(){
		if (!Music.value) {
			// With music off the audio object is destroyed, so GameHandler.StartAudio finds
			// nothing to play.
			DestroyImmediate(GameObject.Find("AudioObject"));		
		}
		SetValues ();
		Application.LoadLevel (1);
	}
	public void OnDefaults(){
		ForceProgress.SetValue (ForceProgress.Default);
		DragProgress.SetValue (DragProgress.Default);
		GravityProgress.SetValue (GravityProgress.Default);
		CameraProgress.SetValue (CameraProgress.Default);
		MoveChance.SetValue (MoveChance.Default);
		Lives.SetValue (Lives.Default);
		BGCheckbox.value = true;
		MICheckbox.value = true;
		Music.value = false;
	}
	/// <summary>
	/// Sliders give values already mapped into their Min..Max range by GameSlider.GetValue.
	/// </summary>
	void SetValues(){
		values.Force = ForceProgress.GetValue ();
		values.Drag = DragProgress.GetValue ();
		values.Gravity = GravityProgress.GetValue ();
		values.CameraSpeed = CameraProgress.GetValue ();
		values.MoveChance = MoveChance.GetValue ();
		values.lives = Lives.GetValue ();
		values.Background = BGCheckbox.value;
		values.MoveIncrease = MICheckbox.value;
		values.Music = Music.value;
	}
	/// <summary>
	/// Reverse of SetValues, restoring each control from the stored object.
	/// </summary>
	void GetValues(){
		ForceProgress.SetValue (values.Force);
		DragProgress.SetValue (values.Drag);
		GravityProgress.SetValue (values.Gravity);
		CameraProgress.SetValue (values.CameraSpeed);
		MoveChance.SetValue (values.MoveChance);
		Lives.SetValue (values.lives);
		BGCheckbox.value = values.Background;
		MICheckbox.value = values.MoveIncrease;
		Music.value = values.Music;
	}
}
