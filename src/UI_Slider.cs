/*
 * Holds a slider value kept within 0 to 1, pushes it into the gauge and moves the slider knob to
 * the gauge's end. The component's enabled flag doubles as the dragging state: StartSampling turns
 * it on and Update turns it off once no touch is reported. While a drag is running, Update
 * recomputes the value each frame from the value and touch point stored when the drag started.
 */
using UnityEngine;

public class UI_Slider : MonoBehaviour {
	
	//---------------------------------------------------------------------------
	// Override Parameter
	//---------------------------------------------------------------------------
	public	ELEZ_Gauge	Gauge;
	public	Transform	Slider;
	//---------------------------------------------------------------------------
	// Work Parameter
	//---------------------------------------------------------------------------
	public	float		GetValue () { return mValue; }
	public	void		SetValue ( float iValue ) {
							mValue = Mathf.Clamp( iValue, 0.0f, 1.0f );
							UpdateStatus();
						}
	
	
	public	void		StartSampling ( bool iIsAbsolute ) {
							// A drag already in progress keeps its original start point and value.
							if ( IsSampling() == true ) return;
							EL_InputManager.Touch aTouch = new EL_InputManager.Touch();
							if ( EL_InputManager.GetTouch( out aTouch ) == false ) return;
							if ( iIsAbsolute == true ) {
								Vector2 aResolution = UI_Manager.BASED_RESOLUTION;
								// This recentres the touch x on the screen middle and scales it to
								// the base resolution, so a touch at 540 on a 1080-wide screen
								// gives 0.
								float aPosition = (aTouch.position.x - Screen.width*0.5f) * (aResolution.x/Screen.width);
								// This is the offset from the gauge start as a fraction of the
								// gauge's full length.
								mSamplingValue = (aPosition - (transform.position.x + Gauge.GetStart().x))/Gauge.GetLength(1.0f);
								SetValue(mSamplingValue);
							}
							else {
								mSamplingValue = mValue;
							}
							mSamplingPoint = aTouch.position;
							// Turning the component on is what lets Update run the drag.
							enabled		= true;
						}

	public	bool		IsSampling () { return enabled; }
	
	
	//-------------------------------------------------------------------
	void	Awake () {
				mValue			= 0.0f;
				mSamplingPoint	= Vector2.zero;
				mSamplingValue	= mValue;
				UpdateStatus();
				// Update stays off until StartSampling enables it.
				enabled			= false;
			}
	
	void	Update () {
				EL_InputManager.Touch aTouch = new EL_InputManager.Touch();
				// Lifting the finger ends the drag.
				if ( EL_InputManager.GetTouch ( out aTouch ) == false ) {
					enabled = false;
					return;
				}
				if ( aTouch.phase != TouchPhase.Moved  && aTouch.phase != TouchPhase.Stationary ) return;
				
				// The offset is measured from the drag's start point, not the previous frame. With
				// a start value of 0.2, a 50 move and a length of 200, the value becomes 0.45.
				float	aLocation		= aTouch.position.x - mSamplingPoint.x;
				float	aSubValue		= aLocation/Gauge.GetLength(1.0f);
				SetValue ( Mathf.Clamp ( mSamplingValue + aSubValue, 0.0f, 1.0f ) );
			}

	//-------------------------------------------------------------------	
	void	UpdateStatus() {
				Gauge.SetValue ( mValue );
				Vector3	aSliderPosition = Slider.localPosition;
				// Only the x position follows the gauge end.
				aSliderPosition.x	= Gauge.GetEnd().x;
				Slider.localPosition	= aSliderPosition;
			}
	
	float		mValue;
	Vector2		mSamplingPoint;
	float		mSamplingValue;
}
