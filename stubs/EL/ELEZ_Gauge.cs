// Stand-in for the maker's EL framework: ELEZ_Gauge, a bar from this object's origin along +x, its length set by a value in 0..1.
using UnityEngine;

public class ELEZ_Gauge : MonoBehaviour
{
	// full length at value 1, in the parent's units (0: the Bar's width when first set)
	public float Length;
	// optional bar sprite, a child of this object, resized and placed to show the value
	public UIButton Bar;

	float mValue = 1f;

	public void SetValue( float iValue )
	{
		float full = GetLength( 1f );
		mValue = iValue > 0f ? ( iValue < 1f ? iValue : 1f ) : 0f;
		if( Bar == null ) { return; }
		Bar.SetSize( full * mValue, Bar.height );
		if( Bar.transform == transform ) { return; }
		Vector3 p = Bar.transform.localPosition;
		p.x = full * mValue * 0.5f;
		Bar.transform.localPosition = p;
	}

	// Start and end of the gauge in the parent's space.
	public Vector3 GetStart() { return transform.localPosition; }

	public Vector3 GetEnd() { return transform.localPosition + Vector3.right * GetLength( mValue ); }

	public float GetLength( float iValue )
	{
		if( Length <= 0f && Bar != null ) { Length = Bar.width; }
		return Length * iValue;
	}
}
