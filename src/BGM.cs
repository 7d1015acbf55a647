/// <summary> BGM番号（"Sounds/BGM_{0:000}"） </summary>
public enum BGM
{
	NONE		= 0,
	TITLE		= 1,
	BRIEFING	= 2,
	BATTLE		= 3,
	FEVER		= 4,
}
