/*
 * Tests whether a screen point falls inside a rectangle defined in base-resolution UI units around
 * this transform. GetScreenArea scales the position and Size to the current screen and places the
 * rectangle by the chosen origin. IsArea then compares the point against the rectangle, edges
 * included, with y growing upward.
 */
using UnityEngine;

public class UI_Area : MonoBehaviour
{
    public enum OriginTypeX
    {
        LEFT,
        CENTER,
        RIGHT
    };
    public enum OriginTypeY
    {
        TOP,
        CENTER,
        BOTTOM
    }

    public OriginTypeX OriginX;
    public OriginTypeY OriginY;
    public Vector2 Size;

    struct ScreenArea
    {
        public float Left, Top;
        public float Right, Bottom;
    }

    /***********************************************************************/
    /// <summary> タッチした座標がエリア内かどうか調べる </summary>
    /***********************************************************************/
    public bool IsArea( Vector2 iPoint )
    {
        ScreenArea area = GetScreenArea();
        if( iPoint.x < area.Left )      { return false; }
        if( iPoint.x > area.Right )     { return false; }
        if( iPoint.y > area.Top )       { return false; }
        if( iPoint.y < area.Bottom )    { return false; }
        return true;
    }

    /***********************************************************************/
    /// <summary> エリアの座標を計算する </summary>
    /***********************************************************************/
    private ScreenArea GetScreenArea()
    {
        Transform aTransform    = this.transform;
        Vector2 aBasedResolution= UI_Manager.BASED_RESOLUTION;
        Vector3 aPosition       = aTransform.position;
        Vector2 aScale          = aTransform.localScale;

        // The pixel size is Size times local scale times the screen-to-base ratio; e.g. Size
        // 100×50 with a 960×640 base on a 1920×1280 screen gives 200×100 pixels.
        aScale.x *= Size.x * ( Screen.width / aBasedResolution.x );
        aScale.y *= Size.y * ( Screen.height / aBasedResolution.y );

        ScreenArea aScreen;
        // Base units are centred on zero, so half the base is added before scaling: an x of 0
        // becomes 480 × 2 = 960.
        aScreen.Left    = ( aPosition.x + aBasedResolution.x * 0.5f )
                            * ( Screen.width / aBasedResolution.x );
        aScreen.Top     = ( aPosition.y + aBasedResolution.y * 0.5f )
                            * ( Screen.height / aBasedResolution.y );

        // The origin says which edge or centre the position marks; with CENTER and CENTER the
        // example becomes left 860, right 1060, top 690 and bottom 590.
        switch( OriginX )
        {
            case OriginTypeX.LEFT:      aScreen.Left -=     aScale.x * 0.0f;    break;
            case OriginTypeX.CENTER:    aScreen.Left -=     aScale.x * 0.5f;    break;
            case OriginTypeX.RIGHT:     aScreen.Left -=     aScale.x * 1.0f;    break;
        }
        switch( OriginY )
        {
            case OriginTypeY.TOP:       aScreen.Top +=      aScale.y * 0.0f;    break;
            case OriginTypeY.CENTER:    aScreen.Top +=      aScale.y * 0.5f;    break;
            case OriginTypeY.BOTTOM:    aScreen.Top +=      aScale.y * 1.0f;    break;
        }

        aScreen.Right   = aScreen.Left    + aScale.x;
        aScreen.Bottom  = aScreen.Top    - aScale.y;
        return aScreen;
    }
}
