/*
 * Maps a progress bar's 0..1 value linearly onto Min..Max and back: with Min 0 and Max 200, bar
 * 0.25 reads 50, and SetValue(50) puts the bar at 0.25.
 */
using UnityEngine;

public class GameSlider : MonoBehaviour {
	public UIProgressBar bar;
	UILabel label;
	public float Min;
	public float Max;
	public float Default;
	public bool UseDecimal;
	public bool LessThanOne;
	public bool UsePercent;
	// Use this for initialization
	void Start () {
	
	}
	void Awake(){
		label = GetComponent<UILabel> ();
	}
	// Update is called once per frame
	void Update () {
	
	}
	public void OnUpdateProgress(){
		float value = (bar.value) * (Max - Min) + Min;
		if (!LessThanOne) {
			label.text = UseDecimal ? value.ToString("F2") : ((int)value).ToString ();	
		} else {
			// LessThanOne shows the raw bar fraction instead of the mapped value.
			label.text = bar.value.ToString("F2");
		}
		if (UsePercent) {
			label.text += "%";
		}
	}
	public float GetValue(){
		float value = (bar.value) * (Max - Min) + Min;
		return value;
	}
	public void SetValue(float n){
		float actual = (n - Min)/(Max-Min);	
		bar.value = actual;
		OnUpdateProgress ();
	}
}
