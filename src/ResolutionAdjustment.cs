/*
 * Scales an object along one axis to compensate for a display width ratio. OnResolutionAdjustment
 * picks the axis and a rate from the ratio, and Adjustment applies the rate to the stored Scale
 * rather than the live localScale, so repeated calls do not compound. With IsUpdateAdjustment set,
 * the component stays enabled and LateUpdate reapplies whenever Scale changes. Otherwise Awake
 * copies Scale from the transform, and updates happen only through calls.
 */
using UnityEngine;


/// <summary>
/// 解像度調整クラス
/// </summary>
public class ResolutionAdjustment : MonoBehaviour, UI_IBase
{
    /// <summary>
    /// AUTO defers the choice to OnResolutionAdjustment: HEIGHT for a ratio below 1, WIDTH
    /// otherwise.
    /// </summary>
    public enum AdjustType
    {
        AUTO,
        WIDTH,
        HEIGHT,
    }
    
    
    private     Transform       mTransform            = null;       //!< @brief オーナーのトランスフォーム
    private     Vector3         mCurrentScale         = Vector3.one;
    /// <summary>
    /// Starts at 1.0, so a first call with a ratio of 1.0 is ignored as unchanged.
    /// </summary>
    private     float           mCurrentScaleWidth    = 1.0f;       //!< @brief 前回時の幅調整情報
    
    private     AdjustType      mType                 = AdjustType.AUTO;
    private     float           mRate                 = 1.0f;
    
	
    public      AdjustType      AdjustmentType        = AdjustType.AUTO;
    public      Vector3         Scale                 = Vector3.one;
    public      bool            IsUpdateAdjustment    = false;
    
    
    
    /// <summary>
    /// 解像度調整処理
    /// </summary>
    /// <param name="iScaleWidth">表示幅倍率</param>
    public void OnResolutionAdjustment( float iScaleWidth )
    {
        //直前と値が変わらない場合
        if( iScaleWidth == mCurrentScaleWidth ) return ;

        //調整タイプを解決
        mType = ( AdjustmentType == AdjustType.AUTO ) ? ( iScaleWidth < 1.0f ? AdjustType.HEIGHT : AdjustType.WIDTH ) : AdjustmentType;
        
        //調整タイプによって調整倍率を算出
        switch( mType )
        {
            // Example: ratio 1.25 under AUTO resolves to WIDTH with rate 0.8, turning a Scale of
            // (1,1,1) into (0.8,1,1). Ratio 0.75 resolves to HEIGHT with rate 0.75, giving
            // (1,0.75,1).
            case AdjustType.WIDTH   : mRate = ( 1.0f /          iScaleWidth );  break;
            case AdjustType.HEIGHT  : mRate = (        iScaleWidth         );  break;
        }
        
        //調整処理
        Adjustment();
        
        //調整情報を保存
        mCurrentScaleWidth = iScaleWidth;

        return ;
    }
    
    
    /// <summary>
    /// 調整処理
    /// </summary>
    void Adjustment()
    {
        Vector3 aScale = this.Scale;
        
        //調整処理
        switch( mType )
        {
            // If mType is still AUTO, as Awake can leave it before any call, neither case matches
            // and Scale is applied unchanged.
            case AdjustType.WIDTH   : aScale.x *= mRate;    break;
            case AdjustType.HEIGHT  : aScale.y *= mRate;    break;
        }
        
        //スケールを調整
        mTransform.localScale = aScale;
        
        //調整時のスケール情報を保存
        mCurrentScale = this.Scale;

        return ;
    }
    
    /// <summary>
    /// 値更新処理
    /// </summary>
    void UpdateScale()
    {
        //前回とスケール情報が異なる場合は調整しなおす
        if( this.Scale != mCurrentScale ) Adjustment();

        return ;
    }
    
    void Awake()
    {
        //トランスフォームを取得する
        mTransform          = transform;
        mCurrentScale       = Scale;
        mCurrentScaleWidth  = 1.0f;
        mType               = AdjustmentType;
        mRate               = 1.0f;
        
        //非リアルタイム更新の場合
        if( IsUpdateAdjustment == false ) {
            //現在のスケールで初期化します
            this.Scale = mTransform.localScale;
        }
        return ;
    }
    
    void Start()
    {
        //LateUpdateの有効無効化
        enabled = IsUpdateAdjustment;
        return ;
    }
    
    void LateUpdate()
    {
        //値更新
        UpdateScale();
        return ;
    }
}
