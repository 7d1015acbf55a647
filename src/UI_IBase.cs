/// <summary>
/// UI共通インターフェース（UI_Manager.CreateUI から解像度調整を受け取る）
/// </summary>
public interface UI_IBase
{
	void OnResolutionAdjustment( float iScaleWidth );
}
