/// <summary> エネミーの状態 </summary>
public enum ENEMY_STATE
{
	STACK,
	WALK,
	ATTACK,
	HIT,
	DEAD,
	TITLE,
	SHELL,
	AIRBORNE,
}
