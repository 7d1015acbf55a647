/*
 * Counts bits gained per enemy type and, on commit, shows them as one column of icons per enemy
 * plus a rating effect. AddCount accumulates into static fields. Commit(true) returns the icons
 * shown last to per-enemy pools and lays out new ones, while the next AddCount after a commit
 * calls Commit(false) to clear the per-enemy counts so a new batch starts. Awake creates the
 * pools, active lists and three rating effects, and Start fills each pool with ten small and ten
 * large hidden icons per enemy ID, so Commit depends on both having run.
 */
using UnityEngine;
using System.Collections.Generic;

public class BitsCounter : MonoBehaviour
{
    #region Inspector fields.
    /// <summary>
    /// Parent for every icon and effect, so icon positions are local to this anchor.
    /// </summary>
    public Transform Anchor;
    #endregion

    #region Static properties.
    /// <summary>
    /// ビットがコミット済みかを取得します。
    /// </summary>
    /// <returns><c>true</c>, if commit was ised, <c>false</c> otherwise.</returns>
    public static bool IsCommit()
    {
        return sIsCommit;
    }

    /// <summary>
    /// 敵ごとのビットの個数の配列を取得します。
    /// </summary>
    /// <returns>The counts.</returns>
    public static int[] GetCounts()
    {
        // Returns the live array held in the static field.
        return sCounts;
    }


    /// <summary>
    /// 獲得ビットの総数を取得します。
    /// </summary>
    /// <returns>The total count.</returns>
    public static int GetTotalCount()
    {
        return sTotalCount;
    }

    /// <summary>
    /// ビット獲得数を加算します。
    /// </summary>
    /// <param name="iEnemyID">I enemy I.</param>
    /// <param name="iCount">I count.</param>
    public static void AddCount(int iEnemyID, int iCount)
    {
        // After a commit, the first new bit clears the per-enemy counts before adding, so those
        // counts cover one batch while sTotalCount keeps the running sum.
        if(sIsCommit)
        {
            Commit(false);
        }
        
        // Enemy IDs are treated as 1-based, so ID 1 goes to slot 0; the ID must lie between 1 and
        // the number of enemies.
        sCounts[iEnemyID - 1] += iCount;
        sTotalCount += iCount;
    }

    /// <summary>
    /// 初期化します。
    /// </summary>
    public static void Initialize()
    {
        // Resets the counts and hides the three effects; pooled and active icons are left as they
        // are.
        sUIEffects[0].gameObject.SetActiveRecursively(false);
        sUIEffects[1].gameObject.SetActiveRecursively(false);
        sUIEffects[2].gameObject.SetActiveRecursively(false);

        // ビット獲得数をクリアーします。
        sCounts = new int[Enemies.GetEnemies().Length];

        // ビットの存在状態をクリアーします。
        sTotalCount = 0;
        sPreCount = 0;
		sIsCommit = false;
    }
	/// <summary>
	/// 獲得ビットの個数を確定します。
	/// </summary>
	/// <param name="iIsCommit">I is commit.</param>
	public static void Commit(bool iIsCommit)
	{
		// During a scene change nothing is committed or cleared.
		if(SceneManager.IsChangeScene())
			return ;
		
        // Un-committing only clears the per-enemy counts and the flag; icons already shown stay on
        // screen until the next commit.
        if(sIsCommit && !iIsCommit)
        {
            sCounts = new int[Enemies.GetEnemies().Length];
            sIsCommit = iIsCommit;
            return;
        }
        
		sIsCommit = iIsCommit;
        // sPreCount is the total at the last rebuild; if no bits arrived since then, the current
        // layout is kept.
        if(sTotalCount == sPreCount)
        {
            return;
        }
        sPreCount = sTotalCount;
		
        // コミットする場合。
        if(sIsCommit)
		{
            // ビットのマークを非表示にします。
			foreach(var aMark in s_ActiveBitsIcons_S)
			{
				// Each shown icon is moved just above the screen before it is pooled again.
				aMark.transform.localPosition 
				= new Vector3(0.0f, UI_Manager.BASED_RESOLUTION.y + 50.0f, 0.0f);

				// The pool key is parsed from the last three characters of the icon's name, which
				// Start builds from the zero-padded enemy ID; if they don't parse, the icon leaves
				// the active list without going back to a pool.
				var aIndexString = aMark.name.Substring(aMark.name.Length - 3);
				int aIndex = 0;
				if(int.TryParse(aIndexString, out aIndex))
				{
					PushBitsIconS(aIndex, aMark);
				}
			}
			s_ActiveBitsIcons_S.Clear();

			foreach(var aMark in s_ActiveBitsIcons_L)
			{
				aMark.transform.localPosition 
				= new Vector3(0.0f, UI_Manager.BASED_RESOLUTION.y + 50.0f, 0.0f);
				
				var aIndexString = aMark.name.Substring(aMark.name.Length - 3);
				int aIndex = 0;
				if(int.TryParse(aIndexString, out aIndex))
				{
					PushBitsIconL(aIndex, aMark);
				}
			}
			s_ActiveBitsIcons_L.Clear();
			
			var aX = 0;
			var aBitsCounts = GetCounts();
			var aAccumCount = 0;
			for(var i = 0; i < aBitsCounts.Length; ++i)
			{
				// Capping at 100 keeps one enemy to at most 10 large icons and 9 small ones, which
				// fits the 10 of each kind pooled in Start.
				var aMinCount = Mathf.Min(aBitsCounts[i], 100);
				aAccumCount += aMinCount;

				// プラスの敵の場合だけ生成する。
				if(aMinCount == 0)
				{
					continue;
				}

				var aY = 0;
				var j = 0;
				// A large icon stands for 10 bits and a small one for a single bit, stacked upward
				// 40 units apart. For 23 bits: large icons at y 25 and 65, then three small ones
				// at 105, 145 and 185, all in this enemy's column.
				while(j < aMinCount)
				{
					UIButton aBitsIcon = null;
					// 残りが10個以上ならビットLを生成．
					if(aMinCount - j >= 10)
					{
						aBitsIcon = PopBitsIconL(i + 1);
						j += 10;
						s_ActiveBitsIcons_L.Add(aBitsIcon);
					}
					else
					{
						// ビットSのスタックから1つ取り出す。
						aBitsIcon = PopBitsIconS(i + 1);
						++j;
						s_ActiveBitsIcons_S.Add(aBitsIcon);
					}
					

					var aMarkX = 25.0f + 40.0f * aX;
					var aMarkY = 25.0f + 40.0f * aY;
					aBitsIcon.transform.localPosition 
					= new Vector3(aMarkX, aMarkY, 0.0f);

					++aY;
				}

				// スプライト表示が被らないように
				// 中身を確認して座標更新するかどうかを考える
				// 確認してからインクリメントする
				if(j > 0)
				{
					// Only enemies with icons take a column, so columns leave no gaps: x goes 25,
					// 65, 105 and so on.
					++aX;
				}
			}

			// For a nonzero capped total exactly one effect shows: 1 to 9 picks the first, 10 to
			// 14 the second, and 15 or more the third, which also adds that total to the fever
			// count. A zero total shows none.
			sUIEffects[0].gameObject.SetActiveRecursively(aAccumCount >= 1 && aAccumCount < 10);
			sUIEffects[1].gameObject.SetActiveRecursively(aAccumCount >= 10 && aAccumCount < 15);
			sUIEffects[2].gameObject.SetActiveRecursively(aAccumCount>= 15);

			// フィーバーゲージを上昇させる。
			if(aAccumCount >= 15)
			{
				ComboCounter.AddFeverCount(aAccumCount);
			}
		}
	}
	#endregion
	
	#region Private methods.
	/// <summary>
	/// ビットIconSを取り出します。
	/// </summary>
	/// <returns>The bits icon.</returns>
	/// <param name="iID">I I.</param>
	static UIButton PopBitsIconS(int iID)
	{
		// Stack.Pop throws on an empty stack, and the dictionary throws on an unknown ID; Start
		// sizes each stack to the most icons one commit can take.
		var aBitsIcon = s_BitsIconStackMap_S[iID].Pop();
		aBitsIcon.Hide(false);
		return aBitsIcon;
	}

	/// <summary>
	/// ビットIconをスタックに返します。
	/// </summary>
	/// <param name="iID">I d.</param>
	/// <param name="iIcon">I icon.</param>
	static void PushBitsIconS(int iID, UIButton iIcon)
	{
		iIcon.Hide(true);
		s_BitsIconStackMap_S[iID].Push(iIcon);
	}
	
	
	/// <summary>
	/// ビットIconLを取り出します。
	/// </summary>
	/// <returns>The bits icon.</returns>
	/// <param name="iID">I I.</param>
	static UIButton PopBitsIconL(int iID)
	{
		var aBitsIcon = s_BitsIconStackMap_L[iID].Pop();
		aBitsIcon.Hide(false);
		return aBitsIcon;
	}
	
	/// <summary>
	/// ビットIconをスタックに返します。
	/// </summary>
	/// <param name="iID">I d.</param>
	/// <param name="iIcon">I icon.</param>
	static void PushBitsIconL(int iID, UIButton iIcon)
	{
		iIcon.Hide(true);
		s_BitsIconStackMap_L[iID].Push(iIcon);
	}

    #endregion

    #region Unity standard.
    // Use this for initialization
    void Start()
    {
		// Sized from the same enemy list as Initialize uses, so the ID-minus-one slots line up
		// with it.
		sCounts = new int[Enemies.GetEnemies().Length];
		
		var aEnemies = Enemies.GetEnemies();
		var aEnemyCount = aEnemies.Length;
		for(int i = 0; i < aEnemyCount; ++i)
		{
			var aBitsIconStackS = new Stack<UIButton>();
			var aBitsIconStackL = new Stack<UIButton>();
			var aIconNameS = string.Format("UI_Bits_S_{0:000}", aEnemies[i].ID);
			var aIconNameL = string.Format("UI_Bits_L_{0:000}", aEnemies[i].ID);
			// 最大個数分を生成しておく。
			for(int j = 0; j < 10; ++j)
			{
            	UIButton aBitsIcon = null;
            	// ビットのマークを生成します。
				aBitsIcon = UI_Manager.CreateUI<UIButton>(Anchor, aIconNameS);
            	// Each icon starts below the screen and hidden until it is popped.
            	aBitsIcon.transform.localPosition = new Vector3(0.0f, -UI_Manager.BASED_RESOLUTION.y, 0.0f);
            	aBitsIcon.Hide(true);

				aBitsIconStackS.Push(aBitsIcon);

				aBitsIcon = UI_Manager.CreateUI<UIButton>(Anchor, aIconNameL);
				aBitsIcon.transform.localPosition = new Vector3(0.0f, -UI_Manager.BASED_RESOLUTION.y, 0.0f);
				aBitsIcon.Hide(true);

				aBitsIconStackL.Push(aBitsIcon);
			}

			// Keyed by enemy ID, the same key Pop uses and the name suffix yields.
			s_BitsIconStackMap_S[aEnemies[i].ID] = aBitsIconStackS;
			s_BitsIconStackMap_L[aEnemies[i].ID] = aBitsIconStackL;
		}
    }
    
    void Awake()
    {
        // Resets the shared state for each new counter; the dictionaries must exist before Start
        // fills them.
        sIsCommit = false;
        sTotalCount = 0;
        sPreCount = 0;
        
        s_BitsIconStackMap_S = new Dictionary<int, Stack<UIButton>>();

		s_BitsIconStackMap_L = new Dictionary<int, Stack<UIButton>>();

		s_ActiveBitsIcons_S = new List<UIButton>();

		s_ActiveBitsIcons_L = new List<UIButton>();

		// 獲得数に応じたエフェクト生成
        sUIEffects = new Transform[3];
		// All three effects sit at the same spot, and Commit shows at most one of them at a time.
		sUIEffects[0] = UI_Manager.CreateUI<Transform>(Anchor, "UI_Good");
		sUIEffects[0].localPosition = new Vector3(80.0f, 20.0f, 0.0f);
        sUIEffects[0].gameObject.SetActiveRecursively(false);
		
		sUIEffects[1] = UI_Manager.CreateUI<Transform>(Anchor, "UI_Great");
		sUIEffects[1].localPosition = new Vector3(80.0f, 20.0f, 0.0f);
        sUIEffects[1].gameObject.SetActiveRecursively(false);
		
		sUIEffects[2] = UI_Manager.CreateUI<Transform>(Anchor, "UI_Strike");
		sUIEffects[2].localPosition = new Vector3(80.0f, 20.0f, 0.0f);
        sUIEffects[2].gameObject.SetActiveRecursively(false);
    }
    #endregion
    
    #region Static fields.
    static int sTotalCount;
    static int sPreCount;
    static int[] sCounts;
    static bool sIsCommit;
    static Transform[] sUIEffects;
    
    /// <summary>
    /// ビットアイコンスモールのキャッシュ
    /// </summary>
    static Dictionary<int, Stack<UIButton>> s_BitsIconStackMap_S;

	/// <summary>
	/// ビットアイコンラージのキャッシュ
	/// </summary>
	static Dictionary<int, Stack<UIButton>> s_BitsIconStackMap_L;

	/// <summary>
	/// アクティブなビットアイコンスモールのキャッシュ
	/// </summary>
	static List<UIButton> s_ActiveBitsIcons_S;

	static List<UIButton> s_ActiveBitsIcons_L;
    #endregion
}
