/// <summary> カメラの揺れ方 </summary>
public enum QuakeType
{
	RANDOM,
	SINE,
}
