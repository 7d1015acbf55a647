/*
 * Holds composite format strings for Resources paths, filled in with string.Format. Example:
 * FORM_STAGE with 7 gives "Stages/Stage_007", and FORM_EXPLOSION with 2 and 15 gives
 * "Explosions/Explosion_02_015". FORM_ENEMY_SHELL takes no argument.
 */
using UnityEngine;

/*
 * リソースのロード先を書き出し
 */
public class ResourcePath
{
	public const string FORM_DRAGON			= "Dragons/Dragon_{0:00}";				//ドラゴン画像
	public const string FORM_ENEMY			= "Enemies/Enemy_{0:00}";				//敵画像
	public const string FORM_STAGE			= "Stages/Stage_{0:000}";				//ステージ
	public const string FORM_ATTACK_AREA	= "Attacks/AttackArea_{0:00}";			//!< 攻撃範囲
	public const string FORM_ATTACK			= "Attacks/Attack_{0:00}";				//攻撃
	public const string FORM_ENEMY_SHELL	= "Enemies/Shell";						//敵の弾
	public const string FORM_EXPLOSION		= "Explosions/Explosion_{0:00}_{1:000}";//爆発
															
	public const string FORM_BGM			= "Sounds/BGM/{0}";						//BGM
															
	public const string FORM_MENU			= "UIs/{0}";							//UI
															
	public const string FORM_MAP			= "Map/{0}";							//地形
	public const string FORM_OBJECT			= "Objects/{0}";						//オブジェクト
}
