/*
 * Game-wide constants: scene IDs, the layer numbers that must match the project's layer settings,
 * and fixed 30 frames-per-second timing; GetLayerMask turns a list of those layers into a bitmask.
 */
using UnityEngine;

using System;

/////////////////////////////////////////////////////////////////////
// ゲーム設定
//
// ゲーム設定に関するパラメータ
//   具体的には LayerMask とか FPS
//
// Version : 2014/09/02 作成
//
public class Game
{
    #region [ パブリック 定数宣言 ]

    public enum Scene
    {
        NONE        = 0,
        TITLE       ,   // タイトル
        BRIEFING    ,   // 作戦会議
        BATTLE      ,   // ゲーム本編
        MAX         ,
    }

    /////////////////////////////////////////////////////////////
    // レイヤー定義
    //
    // レイヤー名はプロジェクト＞タグ＆レイヤーで編集
    // レイヤーは最大で32まで
    //
    public enum Layer
    {
        DEFAULT             = 0 ,
        TRANSPARENT_FX          ,
        IGNORE_RAYCAST          ,

        WATER               = 4 ,

        GROUND              = 8 ,
        ENEMY               = 9 ,
        ATTACK              = 10,
        ENEMY_TARGET        = 11,
        UI                  = 12,
        DRAGON_LOCATOR      = 13,
        UI_IGNORE_RAYCAST   = 14,
        ENEMY_ATTACK        = 15,
   }

    //
    // 定数定義
    //
    public const int   FPS     = 30;
    public const float FPS_F   = (float) FPS;
    /// <summary>
    /// At 30 FPS this is about 0.0333 seconds; GameInitializer hands it to EL_FrameAnimation as the
    /// time step and the credits scroll moves by it each frame.
    /// </summary>
    public const float SPF     = 1.0f / FPS_F;    // ゲーム内の１フレームにかかる時間[秒]

    #endregion
    
    #region [ 関数 ]

    public static LayerMask GetLayerMask(params Layer[] iLayers)
    {
        LayerMask Mask = (LayerMask) 0;
        foreach(Layer Lyr in iLayers)
        {
            // Each layer number sets one bit, e.g. GROUND (8) and ENEMY (9) give 256 | 512 = 768;
            // no arguments give 0, and a repeated layer changes nothing.
            Mask |= (LayerMask) (1 << (int) Lyr);
        }

        return Mask;
    }

    #endregion
}
