using UnityEngine;

/**
 * 大砲クラス
 */
public class Cannon : MonoBehaviour
{
	//--- 列挙定義 ---
	public enum ANGLE_TYPE
	{
		HIGH,       // 山なり
		LOW,        // 直線
	}

	/*------ メンバー定義 ------*/
	public float      ShellPower;                     // 砲弾の発射速度
	public Transform  Muzzle;                         // 砲口
	public ANGLE_TYPE FiringAngle;                    // 発射角度
	public string     MuzzleName = string.Empty;

	private Transform m_MuzzleLocator;

	/*------ メソッド ------*/
	// セットアップメソッド
	public void SetParam ()
	{
	}

	// 指定した座標に弾を撃つ
	public bool Firing ( Transform iShell, Vector3 iTargetPosition )
	{
		//--- パラメータ初期化 ---
		Muzzle.position = m_MuzzleLocator.position;

		//--- 狙いを定める（ターゲットの方を向く） ---
		Muzzle.LookAt( iTargetPosition );
		iShell.position = Muzzle.position;
		iShell.rotation = Muzzle.rotation;

		//--- 空気抵抗なしの射角を計算 ---
		// ideal angle (where air resistance == 0)
		// r = {( V^2 ± sqrt( V^4 + gV^2(gx^2 + 2yV^2) ) ) / ( gx )}.Atan();
		float lShootAngle = GetShootAngle( Muzzle.position, iTargetPosition ) * Mathf.Rad2Deg;
		// Angles are in degrees after conversion. Negative solutions are clamped to a horizontal
		// shot.
		lShootAngle = Mathf.Clamp( lShootAngle, 0.0f, 90.0f );

		//--- 砲口を回転させる -----------------------
		Vector3 lSrcRotation = Muzzle.rotation.eulerAngles;
		// Unity pitches upward for negative X rotation, hence the minus sign.
		Muzzle.rotation = Quaternion.Euler( -lShootAngle, lSrcRotation.y, lSrcRotation.z );

		//--- 砲弾を発射 ----------------------------
		Vector3 lVelocity = Muzzle.TransformDirection( Vector3.forward ).normalized;
		iShell.rigidbody.velocity = lVelocity * ShellPower;

		return true;
	}

	/*------ 内部メソッド ------*/
	// 放物線の射角計算
	float GetShootAngle (Vector3 iPositionFrom, Vector3 iPositionTo)
	{
		// Solves the no-drag launch angle for speed ShellPower over horizontal distance d and
		// height difference y. Physics.gravity.y is negative, so t1 is negative.
		Vector3 a = iPositionFrom;
		Vector3 b = iPositionTo;

		// 高さを加味しないようにするため，同じ高さで計算
		a.y = 0;
		b.y = 0;
		
		float d = Vector3.Distance(a, b);

		// gx^2 / (2 V^2)
		float t1 = Physics.gravity.y * d * d / (2 * ShellPower * ShellPower);

		// (-gx^2 / (2*V^2) + y) / (gx^2 / (2 V^2))
		float t2 = d / t1;
		float t3 = (t1 - (iPositionTo.y - iPositionFrom.y)) / t1;

		// sqrt ( (-gx^2 / (2V^2) + y) / (gx^2 / (2V^2)) + (x^2 / (2V^2))^2 )
		float t4 = Mathf.Pow(-t3 + t2 * t2 / 4, 0.5f);

		// (x^2 / (2V^2))^2 - (- gx^2 / (2V^2) + y) / (gx^2 / (2V^2))
		float t5 = t2 * t2 / 4 - t3;
		
		float resultAngle = 0.0f;
		// A negative t5 means the target is out of reach at this speed; the function then returns
		// 0, which gives a flat shot. When d is 0, t1 is 0 and the divisions yield non-finite
		// values.
		if ( t5 >= 0.0f )
		{
			float angle1 = Mathf.Atan(-t2 / 2 - t4);
			float angle2 = Mathf.Atan(-t2 / 2 + t4);

			// Of the two solutions to the quadratic, the larger gives the lob and the smaller the
			// direct shot.
			if ( FiringAngle == ANGLE_TYPE.HIGH )
				resultAngle = Mathf.Max(angle1, angle2);
			else
				resultAngle = Mathf.Min(angle1, angle2);
		}
		return resultAngle;
	}

	/*------ コンポーネントメソッド ------*/
	// Use this for initialization
	void Awake ()
	{
		// Falls back to Muzzle when no child with MuzzleName exists. Only the first matching child
		// is used, and GetComponentsInChildren also includes this object itself.
		m_MuzzleLocator = Muzzle;
		if ( MuzzleName.Length > 0 )
		{
			Transform[] lChildren = GetComponentsInChildren<Transform>();
			foreach ( Transform lChild in lChildren )
			{
				if ( lChild.name == MuzzleName )
				{
					m_MuzzleLocator = lChild;
					break;
				}
			}
		}
	}

}
