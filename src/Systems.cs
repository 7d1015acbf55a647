/*
 * Sets the target frame rate and the frame-animation time step from Game's constants, then
 * instantiates every prefab in SystemList as a child of this object, in array order.
 */
using UnityEngine;

public class Systems : EL_Singleton<Systems>
{
    [global::System.Serializable]
    public class System
    {
        // 生成優先度
        public int Priority;
        // 生成オブジェクト
        public Transform Object;
    }
    public System[] SystemList;

    /***********************************************************************/
    /// <summary> 初期化処理 </summary>
    /***********************************************************************/
    protected override void Initialize()
    {
        Application.targetFrameRate = Game.FPS;
        EL_FrameAnimation.SetTimeStep( Game.SPF );

        foreach( System aSystem in SystemList )
        {
            Transform aTransform   = (Transform)Instantiate( aSystem.Object );
            aTransform.parent       = transform;
        }
    }
}
