/*
 * Describes one enemy kind keyed by ID, with its stats, damage rates and coin reward. GetResource
 * loads its prefab through that ID.
 */
using System;
using UnityEngine;

[Serializable]
public class Enemy : EL_IDMapValue<int>
{
	public enum TYPE
	{
		SOLDIER,
		CANNON,
	}


	public int ID;
	public TYPE Type;
	public float HP;
	public float Speed;
	public float Attack;
	public float AttackInterval;
	public float DamageRateFire;
	public float DamageRateIce;
	public float DamageRateAcid;
	public int Coin;
	public bool IsHPGage;


	public int GetID() { return this.ID; }

	public T_TYPE GetResource<T_TYPE>() where T_TYPE : UnityEngine.Object { return Enemies.GetEnemyResource<T_TYPE>(this.ID); }
}
