/*
 * Spawns the earth-spike attack areas during battle. SetParam copies power, interval and count
 * from EarthSpike. Update starts a volley of delayed spawns each time the elapsed time reaches the
 * interval.
 */
using UnityEngine;
using System.Collections;

/// <summary>アースクエイク</summary>
public class EarthSpikeController : MonoBehaviour
{
	public int AreaID;
	public float Width;
	public float Depth;


	private float m_Power;
	private float m_AttackInterval;
	private int m_AttackCount;

	/// <summary>
	/// Seconds since the last volley. It is checked before deltaTime is added, so the first volley
	/// comes one interval after start.
	/// </summary>
	private float m_AttackSeconds;



	public void SetParam()
	{
		this.m_Power = EarthSpike.GetPower();
		this.m_AttackInterval = EarthSpike.GetAttackInterval();
		this.m_AttackCount = EarthSpike.GetAttackCount();
	}

	private IEnumerator CreateAttackArea(Vector3 iPosition, float iWaitSeconds)
	{
		// 待ち時間
		yield return new WaitForSeconds(iWaitSeconds);


		string aPath = string.Format("Attacks/AttackArea_{0:00}", this.AreaID);
		Transform aAttackResource = ResourceManager.Load<Transform>(aPath);				// Resources読込
		Transform aAttack = SceneManager.Instantiate(aAttackResource, true);						// 生成
		aAttackResource = null;

		aAttack.localPosition = iPosition;
		aAttack.localRotation = Quaternion.identity;

		aAttack.GetComponent<Attack>().SetPower(this.m_Power);										// 攻撃力設定

		// Each area is destroyed 0.3 s after it appears.
		GameObject.Destroy(aAttack.gameObject, 0.3f);
		aAttack = null;
	}


	/// <summary>更新</summary>
	private void Update()
	{
		// 能力OFFなら
		if(EarthSpike.IsActive() == false) { return; }

		// バトル中以外なら
		if(BattleManager.IsBattle() == false) { return; }

		// 一時停止中なら
		if(BattleManager.IsPause() == true) { return; }


		// 攻撃を開始する
		if(this.m_AttackSeconds >= this.m_AttackInterval)
		{
			// 攻撃開始
			this.m_AttackSeconds = 0.0f;

			for(int i = 0; i < this.m_AttackCount; i++)
			{
				// Each spawn waits 0 to 1.5 s, then lands at an x within ±Width and a z from
				// -(Depth+3) to -3. A Depth of 5 gives z between -8 and -3.
				this.StartCoroutine(this.CreateAttackArea(new Vector3(Random.Range(-this.Width, this.Width), 0.0f, Random.Range(-(this.Depth + 3.0f), -3.0f)), Random.Range(0.0f, 1.5f)));
			}
		}


		// 加算
		this.m_AttackSeconds += Time.deltaTime;
	}


	/// <summary>初期化</summary>
	private void Awake()
	{
		this.m_Power = 0.0f;
		this.m_AttackInterval = 0.0f;
		this.m_AttackCount = 0;

		this.m_AttackSeconds = 0.0f;
	}
}
