/*
 * Holds the enemy definitions and shared prefabs. Initialize copies the inspector fields into
 * statics, builds an ID map and then disables the component, so the static getters serve all later
 * lookups.
 */
using System;
using UnityEngine;

public class Enemies : EL_XMLImportSingleton<Enemies>
{
	private const string ENEMY_RESOURCE_PATH_FORMAT = "Enemies/Enemy_{0:000}";


	private static Transform sBurnEffect = null;
	private static Transform sEnemyHP;
	private static Enemy[] sEnemies;
	private static EL_IDMap<int, Enemy> sEnemyMap;


	public Transform BurnEffect;
	public Transform EnemyHP;

	public Enemy[] List;


	public static Transform GetBurnEffect() { return sBurnEffect; }
	public static Transform GetEnemyHP() { return sEnemyHP; }

	public static Enemy[] GetEnemies() { return sEnemies; }


	public static Enemy GetEnemy(int iID)
	{
		// Needs Initialize to have built the map.
		return sEnemyMap.Get(iID);
	}


	/// <summary>
	/// リソースデータを返す
	/// </summary>
	public static T_TYPE GetEnemyResource<T_TYPE>(int iID) where T_TYPE : UnityEngine.Object
	{
		// The ID becomes a three-digit resource path, so ID 7 loads Enemies/Enemy_007 as T_TYPE.
		return (T_TYPE)Resources.Load(string.Format(ENEMY_RESOURCE_PATH_FORMAT, iID), typeof(T_TYPE));
	}


	/// <summary>初期化</summary>
	protected override void Initialize()
	{
		sBurnEffect = this.BurnEffect;
		sEnemyHP = this.EnemyHP;
		sEnemies = this.List;
		sEnemyMap = new EL_IDMap<int, Enemy>(sEnemies);

		base.enabled = false;

	}
}
