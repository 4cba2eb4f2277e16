/*
 * An empty MonoBehaviour; TapDown is never set, and Start and Update do nothing.
 */
using UnityEngine;

public class TouchInput : MonoBehaviour 
{
	#region private fields
	
	private bool TapDown;
	
	#endregion
	
	#region MonoBehaviour Methods
	
	void Start() 
	{
		
	}
	
	void Update()
	{
		
	}
	#endregion
	
}
