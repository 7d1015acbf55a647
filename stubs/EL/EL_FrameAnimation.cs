// Stand-in for the maker's EL framework: EL_FrameAnimation, the time step of frame animations.
public static class EL_FrameAnimation
{
	static float sTimeStep;

	public static void SetTimeStep( float iSeconds ) { sTimeStep = iSeconds; }
}
