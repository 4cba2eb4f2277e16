using UnityEngine;

/// <summary>
/// Sprite pulse is a component that you attach to a sprite to make it scale
/// a bit to make it stand out visually.
/// </summary>
public class SpritePulse : MonoBehaviour
{ 
	#region private fields
	
	/// <summary>
	/// The percentages.
    /// </summary>
	private float per;

    /// <summary>
    /// The t.
    /// </summary>
	private float t;
	
	/// <summary>
	/// The sprite's x scale at Start.
	/// </summary>
	private float originalScaleX;

    /// <summary>
    /// The sprite's y scale at Start.
    /// </summary>
	private float originalScaleY;
	
	/// <summary>
	/// The pulse time.
	/// </summary>
	private float pulseTime;
	
	/// <summary>
	/// The pulse for time.
	/// </summary>
	private bool pulseForTime;
	
	#endregion
	
	#region public fields
	
	/// <summary>
	/// The amount of percentages to increase the size of the sprite
	/// </summary>
	public float SizeDeltaPercentage = 15.0f;

    /// <summary>
    /// Whether or not to enable the pulse.
    /// </summary>
	public bool Pulse = true;
	
	/// <summary>
	/// The rate at which the pulsing will occur.
	/// </summary>
	public float pulseRate = 1.0f;
		
	#endregion
	
	#region Mono behaviour methods
	
	/// <summary>
	/// Start this instance.
	/// As part of the initialization, save the percentage and the original scale of the 
	/// attached sprite.
	/// </summary>
	void Start ()
	{
		if ( SizeDeltaPercentage < 0.0f )
		{
			SizeDeltaPercentage = 0.0f;
		}
		
		per = SizeDeltaPercentage / 100.0f;
		
		originalScaleX = transform.localScale.x;
		
		originalScaleY = transform.localScale.y;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		
		// A rate of zero or less freezes the sprite at its current scale.
		if ( pulseRate > 0.0f )
		{
			if ( Pulse || t > 0.0f )
			{
				t += ( Time.deltaTime * pulseRate );
				
				// When pulsing stops in the growing half, t is mirrored to the same scale on the
				// shrinking side, so the sprite winds down without a jump.
				if ( !Pulse && t < 0.5f )
				{
					t = 1.0f - t;
				}
		
				if ( t > 1.0f )
				{
					// Stopping at t = 0 ends the loop, because the check above then fails.
					t = Pulse ? t - 1.0f : 0.0f;
				}
				
				// Scale runs from 1 at t = 0 to 1 + per at t = 0.5; with 15 percent the peak is
				// 1.15.
				var res = 1.0f + ( ( 1.0f - 
										( 0.5f * Mathf.Cos( t * Mathf.PI * 2 ) + 0.5f ) ) * per );
		
				// Based on the scale captured in Start; z is left as is.
				transform.localScale = new Vector3( originalScaleX *  res , 
													originalScaleY *  res , 
													transform.localScale.z );
			}
		}
		
		// Turning Pulse off here lets the current cycle finish rather than snapping back.
		if ( pulseForTime && Time.time > pulseTime )
		{
			Pulse = false;
			pulseForTime = false;
		}
	}
	#endregion
	
	#region public methods
	
	/// <summary>
	/// Pulses the for seconds.
	/// </summary>
	public void PulseForSeconds( float s )
	{
		// s is added to Time.time; the pulse stops in Update once that time has passed.
		pulseTime = Time.time + s;
		pulseForTime = true;
		Pulse = true;
	}
	
	#endregion
}
