/*
 * Shows the coin balance with digit grouping from the current culture, such as 12,345 for 12345.
 * Start writes the balance once, and Update rewrites it only when Coin.Get() changes.
 */
using UnityEngine;

public class UI_Coin : MonoBehaviour
{
    public SpriteText Text_Coin;
    private int m_CurrentCoin;

    /**********************************************************************/
    /// <summary> 更新 </summary>
    /**********************************************************************/
    void Update()
    {
        int aCoin = Coin.Get();
        if( m_CurrentCoin != aCoin )
        {
            m_CurrentCoin = aCoin;
            Text_Coin.Text = string.Format("{0:N0}", m_CurrentCoin );
        }
    }

    void Start()
    {
        Text_Coin.Text = string.Format("{0:N0}", Coin.Get() );
    }

    void Awake()
    {
        this.m_CurrentCoin = 0;
    }
}
