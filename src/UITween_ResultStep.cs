/*
 * Slides and scales one result-screen element in or out when an ELEZ_Tween action arrives. Awake
 * records the laid-out local position as the "in" spot and moves the element to an "out" spot
 * offset by StepOutMove. OnStepIn tweens back to the recorded spot and to StepInScale, and
 * OnStepOut returns to the offset spot at scale one.
 */
using UnityEngine;
using System.Collections;

public class UITween_ResultStep : ELEZ_Tween
{
	public string StepName;
	
	public Vector3 StepInScale = Vector3.one;
	public Vector3 StepOutMove;

	public Color StepOutColor = Color.white;
	public Color DefaultColor = Color.white;
	
	private Vector3 mPosition;
	
	protected override bool Execute( out float oSeconds, string iActionID, object iParameter )
	{
        oSeconds = 0f;
        // A null parameter targets every element; a string must match StepName unless StepName is
        // ALL, and any other parameter type is refused.
        if( iParameter != null )
        {
            string aParameter = iParameter as string;
            if( aParameter == null )
            {
                return false;
            }
            
            if( StepName != "ALL" && aParameter != StepName )
            {
                return false;
            }
        }
        
        bool aIsSuccess = false;
		switch( iActionID )
		{
			case "OnStepIn":
				// Stopping the running tweens first keeps an interrupted step from fighting the
				// new one.
				iTween.Stop( this.gameObject );
				
				Hashtable aParamsPosition = iTween.Hash();
				aParamsPosition.Add( "position", mPosition );
				aParamsPosition.Add( "time", 0.3f );
				aParamsPosition.Add( "delay", 0.2f );
				aParamsPosition.Add( "isLocal", true );
				aParamsPosition.Add( "easetype", iTween.EaseType.easeOutQuad );
				iTween.MoveTo( this.gameObject, aParamsPosition );
				
				Hashtable aParamsScale = iTween.Hash();
				aParamsScale.Add( "scale", StepInScale );
				aParamsScale.Add( "time", 0.3f );
				aParamsScale.Add( "delay", 0.2f );
				aParamsScale.Add( "easetype", iTween.EaseType.easeOutQuad );
				iTween.ScaleTo( this.gameObject, aParamsScale );
				
                aIsSuccess = true;
				oSeconds = 0.3f;
				break;
			case "OnStepOut":
				iTween.Stop( this.gameObject );
				
				aParamsPosition = iTween.Hash();
				aParamsPosition.Add( "position", mPosition + StepOutMove );
				aParamsPosition.Add( "time", 0.3f );
				aParamsPosition.Add( "delay", 0f );
				aParamsPosition.Add( "isLocal", true );
				aParamsPosition.Add( "easetype", iTween.EaseType.easeInQuad );
				iTween.MoveTo( this.gameObject, aParamsPosition );
				
				aParamsScale = iTween.Hash();
				aParamsScale.Add( "scale", Vector3.one );
				aParamsScale.Add( "time", 0.3f );
				aParamsScale.Add( "delay", 0f );
				aParamsScale.Add( "easetype", iTween.EaseType.easeInQuad );
				iTween.ScaleTo( this.gameObject, aParamsScale );
				
                aIsSuccess = true;
				oSeconds = 0.5f;
				break;
		}
		// Unknown action IDs report failure with zero seconds.
		return aIsSuccess;
	}
	
	protected override void Awake()
	{
		base.Awake();

		mPosition = this.transform.localPosition;
		this.transform.localPosition = mPosition + StepOutMove;
		
        foreach( Renderer aRenderer in this.GetComponentsInChildren<Renderer>() )
        {
            // Renderer.material makes a per-renderer copy of the material, so tinting here does
            // not change the shared asset.
            aRenderer.material.color = StepOutColor;
        }
	}
}
