//
//	Script to control the spin winning text.
//
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Animates a UI element through a per-frame state machine: once started, it spins a full turn
/// around Y, pulses its scale twice, and repeats until told to fade. The fade lowers the alpha of
/// the text and its shadow together, then switches to Stationary, which resets scale and rotation
/// every frame. In the default NotStarted state, Update does nothing.
/// </summary>
public class SpinTextControl : MonoBehaviour 
{
	////////////////////////////////////////////////////////////////////////////////////
	//  Local variables
	////////////////////////////////////////////////////////////////////////////////////
	private int numberOfPulses;
	
	/// <summary>
	/// Holds the angle in degrees during SpinY and the scale factor during pulses, so each state
	/// change resets it.
	/// </summary>
	private float newValueToSet;
	
	private RectTransform rectTransform;

	private enum SpinState {
		NotStarted,
		Stationary,
		SpinY,
		PulseOut,
		PulseIn,
		Off
	}
	
	////////////////////////////////////////////////////////////////////////////////////
	//  Inspector variables
	////////////////////////////////////////////////////////////////////////////////////
	public Text spinText;
	public Text spinShadow;
	private SpinState spinState;

	void Start() 
	{		
		rectTransform = GetComponent<RectTransform>();
	}
	
	void Update()
	{		
		switch (spinState) {
			case SpinState.Stationary:
				rectTransform.localScale = Vector3.one;
				rectTransform.rotation = Quaternion.identity;
				newValueToSet = 0f;
			break;
			case SpinState.SpinY:
				Vector3 angles = rectTransform.rotation.eulerAngles;
				// At 200 degrees per second, a full turn takes 1.8 seconds.
				newValueToSet += Time.deltaTime * 200f;
				if (newValueToSet >= 360f) {
					rectTransform.rotation = Quaternion.identity;
					numberOfPulses = 0;
					newValueToSet = 1f;
					spinState = SpinState.PulseOut;
				}
				else {
					angles.y = newValueToSet;
					rectTransform.rotation = Quaternion.Euler(angles);
				}
			break;
			case SpinState.PulseOut:
				newValueToSet += Time.deltaTime * 2;
				// Growing from 1 at 2 per second reaches 1.3 after 0.15 seconds; the scale is
				// clamped so the final frame's overshoot never shows.
				if (newValueToSet >= 1.3f) {
					rectTransform.localScale = new Vector3(1.3f, 1.3f, 1f);
					newValueToSet = 1.3f;
					spinState = SpinState.PulseIn;
				}
				else {
					rectTransform.localScale = new Vector3(newValueToSet, newValueToSet, 1f);
				}
			break;
			case SpinState.PulseIn:
				newValueToSet -= Time.deltaTime;
				if (newValueToSet <= 1f) {
					rectTransform.localScale = Vector3.one;
					numberOfPulses++;
					// After the second pulse, control returns to SpinY, so the cycle repeats until
					// Spinning is called.
					if (numberOfPulses == 2) {
						newValueToSet = 0f;
						spinState = SpinState.SpinY;
					}
					else {
						newValueToSet = 1f;
						spinState = SpinState.PulseOut;
					}
				}
				else {
					rectTransform.localScale = new Vector3(newValueToSet, newValueToSet, 1f);
				}
			break;
			case SpinState.Off:
				Color spinTextColor = spinText.color;
				Color spinShadowColor = spinShadow.color;
				spinShadowColor.a -= Time.deltaTime * 5f;
				spinTextColor.a -= Time.deltaTime * 5;
				// At 5 per second, a fully opaque text fades out in about 0.2 seconds.
				if (spinTextColor.a <= 0f) {
					spinTextColor.a = 0f;
					spinState = SpinState.Stationary;
				}
				spinText.color = spinTextColor;
				spinShadow.color = spinShadowColor;
			break;
		}
	}
	
	public void WaitingForSpin() {
		spinState = SpinState.SpinY;
	}
	
	public void Spinning() {
		spinState = SpinState.Off;
	}
}
