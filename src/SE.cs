/// <summary> 効果音番号（"Sounds/SE_{0:000}"） </summary>
public enum SE
{
	/// <summary>
	/// Values format into file names: BUTTON gives Sounds/SE_000, UPGRADE gives Sounds/SE_015.
	/// </summary>
	BUTTON					= 0,
	SYSTEM					= 1,
	BATTLE_START			= 2,
	BATTLE_WIN				= 3,
	BATTLE_LOSE				= 4,
	TOWER_DAMAGE			= 5,
	CANNON_FIRE				= 6,
	ENEMY_DETH_001			= 7,
	ENEMY_DETH_002			= 8,
	ENEMY_DETH_003			= 9,
	FIRE					= 10,
	ICE						= 11,
	ACID					= 12,
	EARTH_SPIKE				= 13,
	OPTION_SE_VOLUME_CHECK	= 14,
	UPGRADE					= 15,
}
