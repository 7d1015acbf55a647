using UnityEngine;


//=============================================================================
/**
 * @file	Attack.cs
 * @brief	攻撃オブジェクトクラス
 * @date	10 Apr. 2013
 */
//=============================================================================
public class Attack : MonoBehaviour
{
	/// <summary>
	/// Element passed to enemy damage by subclasses; the base class only stores it.
	/// </summary>
	public	Dragon.ELEMENT	Element;
	private float			m_AttackPower;


	/// <summary>
	/// 攻撃力をセット
	/// </summary>
	public void SetPower( float iPower )
	{
		m_AttackPower = iPower;
	}


	/// <summary>
	/// 攻撃力を取得
	/// </summary>
	public float GetPower()
	{
		return m_AttackPower;
	}

	
	/// <summary>
	/// 攻撃
	/// </summary>
	protected virtual void Attacking( Collider iCollider ){}


	#region Event Function

	/// <summary>
	/// トリガー開始
	/// </summary>
	void OnTriggerEnter( Collider iOther )
	{
		Attacking( iOther );
	}


	/// <summary>
	/// 目覚め
	/// </summary>
	void Awake()
	{
		m_AttackPower	= 0;
	}
	#endregion


}
