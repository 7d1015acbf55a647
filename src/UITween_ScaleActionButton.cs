/*
 * Gives a button a short pop when the action OnScaleActionButtonPressed followed by Name arrives:
 * x and y grow by 20% over 0.2 s, then a second tween, delayed by that same 0.2 s, scales back.
 */
using UnityEngine;
using System.Collections;

public class UITween_ScaleActionButton : ELEZ_Tween
{
    public string Name = string.Empty;

    protected override bool Execute( out float oSeconds, string iActionID, object iParameter )
    {
        bool aIsSuccess = false;
        oSeconds = 0f;
        if( iActionID != "OnScaleActionButtonPressed" + Name ) { return aIsSuccess; }

        Vector3 aScale = this.transform.localScale;
        Hashtable aParamsScale = iTween.Hash();
        aScale.x *= 1.2f;
        aScale.y *= 1.2f;
        aParamsScale["time"] = 0.2f;
        aParamsScale["delay"] = 0f;
        aParamsScale["scale"] = aScale;
        aParamsScale["easetype"] = iTween.EaseType.easeOutQuad;
        iTween.ScaleTo( this.gameObject, aParamsScale );

        aScale = this.transform.localScale;
        // The same table is reused, and the first tween's time is copied into the delay so the
        // return starts as the growth ends.
        aParamsScale["delay"] = aParamsScale["time"];
        aParamsScale["scale"] = aScale;
        aParamsScale["easetype"] = iTween.EaseType.easeInQuad;
        iTween.ScaleTo( this.gameObject, aParamsScale );

        aIsSuccess = true;
        oSeconds = 0.3f;
        return aIsSuccess;
    }
}
