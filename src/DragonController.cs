/*
 * Runs one dragon's attacks. SetParam copies stats from a Dragon. Firing spends attack points and
 * spawns a shell through the Cannon on this object. Update plays the fire motions from touches,
 * counts the interval down and refills points. SetParam must run before Firing.
 */
using UnityEngine;

/// <summary>ドラゴン</summary>
public class DragonController : MonoBehaviour
{
	public int AttackID;


	private Dragon m_Param;


	private Cannon m_Cannon;


	private Animation m_Animation;


	private float m_AttackInterval;


	private float m_RemainingAttackInterval;


	private float m_AttackCost;


	private float m_AttackAntiCost;


	private float m_AttackPoint;


	/// <summary>
	/// Update refills this by m_AttackAntiCost per second and caps it at m_AttackPoint. With 100
	/// points, a cost of 30 and 10 per second, one shot leaves 70, and 1.5 s later there are 85.
	/// </summary>
	private float m_RemainingAttackPoint;


	/// <summary>
	/// Set from the first shot until the touch ends. While it is set, touch phases pick the fire
	/// motions, and further shots do not restart fire000.
	/// </summary>
	private bool m_IsAttacking;


	private bool m_IsAttackEnd;


	public float GetRemainingAttackPoint() { return this.m_RemainingAttackPoint; }


	public float GetAttackPoint() { return this.m_AttackPoint; }


	public void SetParam(Dragon iDragon)
	{
		this.m_Param = iDragon;
		this.m_Cannon = this.GetComponent<Cannon>(); 

        this.m_AttackPoint = this.m_Param.GetAttackPoint();
        this.m_AttackCost = this.m_Param.GetAttackCost();
        this.m_AttackAntiCost = this.m_Param.GetAttackAntiCost();
        this.m_AttackInterval = this.m_Param.GetAttackInterval();

        this.m_RemainingAttackPoint = this.m_AttackPoint;
        this.m_RemainingAttackInterval = 0.0f;
	}


	public Dragon GetParam() { return this.m_Param; }


	/// <summary>
	/// Fires only when the interval has run out and paying the cost leaves zero or more points; 25
	/// points against a cost of 30 refuses. The check also applies during fever.
	/// </summary>
	public bool IsPossibleAttack()
	{
		// 攻撃間隔とAP消費量
		return (this.m_RemainingAttackInterval <= 0.0f) && ((this.m_RemainingAttackPoint - this.m_AttackCost) >= 0.0f);
	}


	public bool Firing(Vector3 iTargetPosition)
	{
		// 攻撃可能か否か？
		if(this.IsPossibleAttack() == false) { return false; }

        // フィーバー中は
        if( ComboCounter.IsFever() )
        {
            // During fever no points are spent and the wait is shortened, so an interval of 2.0 s
            // becomes 1.6 s.
            this.m_RemainingAttackInterval = this.m_AttackInterval * 0.8f;
        }
        else
        {
		    this.m_RemainingAttackPoint -= this.m_AttackCost;
		    this.m_RemainingAttackInterval = this.m_AttackInterval;
        }
		
		// 弾発射
		string aPath = string.Format("Attacks/Attack_{0:00}", (int)this.m_Param.Element);
		// The prefab is chosen by the element as two digits, so element 3 loads Attacks/Attack_03.
		Transform aAttackResource = ResourceManager.Load<Transform>(aPath);				// Resources読込
		Transform aAttack = SceneManager.Instantiate(aAttackResource);						// 生成
		aAttackResource = null;

		Shell aShell = aAttack.GetComponent<Shell>();
		aShell.SetTargetPosition(iTargetPosition);										// ターゲットポジション設定
		aShell.SetAttackPower(this.m_Param.GetAttackPower());								// 攻撃力設定
		aShell.SetAttackRange(this.m_Param.GetAttackRange());								// 攻撃範囲設定
        aShell.SetExplosionLevel(this.m_Param.GetCurrentCustomRank());                      // 爆発レベル 
		this.m_Cannon.Firing(aAttack, iTargetPosition);										// 砲台

		// Only the first shot of an attack starts fire000, so repeated shots while the touch is
		// held do not restart it.
		if(this.m_IsAttacking == false)
		{
			// 攻撃モーション
			this.m_Animation.CrossFade("fire000", 0.2f);
		}

		this.m_IsAttacking = true;

		return true;
	}
    
	public void ChangeMotion()
	{
		string aMotionKey = ComboCounter.IsFever() ? "fever000" : "Idling000";
		this.m_Animation.CrossFade(aMotionKey, 0.6f);
	}


	/// <summary>更新（他）</summary>
	private void Update()
	{
		// シーン遷移中なら
		if(SceneManager.IsChangeScene()) { return; }

		// バトル中以外なら
		if(BattleManager.IsBattle() == false) { return; }

		// 一時停止中なら
		if(BattleManager.IsPause() == true) { return; }

		// 攻撃モーション
		EL_InputManager.Touch aTouch = default(EL_InputManager.Touch);
		// Touch phases map to motions only during an attack. Began fades to fire000, a held touch
		// blends in fire001, and release blends fire002 and ends the attack.
		if((this.m_IsAttacking == true) && (EL_InputManager.GetTouch(out aTouch) == true))
		{
			if(aTouch.phase == TouchPhase.Began)
			{
				this.m_Animation.CrossFade("fire000", 0.5f);
			}

			if((aTouch.phase == TouchPhase.Moved) || (aTouch.phase == TouchPhase.Stationary))
			{
				this.m_Animation.Blend("fire001", 1.0f, 0.3f);
			}

			if(aTouch.phase == TouchPhase.Ended)
			{
				this.m_Animation.Blend("fire002", 0.2f, 0.3f);
				this.m_IsAttacking = false;
				this.m_IsAttackEnd = true;
			}
		}

		//分解モーションが終了したら
		if( m_IsAttackEnd && !m_Animation.IsPlaying("fire000") )
		{
			// Idling001 waits until fire000 has stopped playing.
			this.m_IsAttackEnd = false;
			this.m_Animation.CrossFade("Idling001", 0.5f);
		}


		// 攻撃間隔減少
		this.m_RemainingAttackInterval = Mathf.Max(this.m_RemainingAttackInterval - Time.deltaTime, 0.0f);

		// 攻撃力回復
		this.m_RemainingAttackPoint = Mathf.Min(this.m_RemainingAttackPoint + (this.m_AttackAntiCost * Time.deltaTime), this.m_AttackPoint);
	}


	/// <summary>開始</summary>
	private void Start()
	{
		this.m_Animation = this.GetComponentInChildren<Animation>();
	}


	/// <summary>初期化</summary>
	private void Awake()
	{
      this.m_Param = null;
      this.m_Cannon = null;
      this.m_Animation = null;

      this.m_AttackInterval = 0.0f;
      this.m_RemainingAttackInterval = 0.0f;
      this.m_AttackCost = 0.0f;
      this.m_AttackAntiCost = 0.0f;
      this.m_AttackPoint = 0.0f;
      this.m_RemainingAttackPoint = 0.0f;

      this.m_IsAttacking = false;
      this.m_IsAttackEnd = false;
	}
}
