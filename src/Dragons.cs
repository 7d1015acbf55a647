/*
 * Copies the List array into static fields on Initialize and builds an ID map from it, then
 * answers static lookups by ID or element and creates dragon controllers from numbered resource
 * templates. Every static member relies on Initialize having run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class Dragons : EL_XMLImportSingleton<Dragons> {
	public Dragon[]				List;
	private static EL_IDMap<int, Dragon>	s_DragonMap;
	
	private static Dragon[] s_Dragons = null;
	public static Dragon[	] GetDragons() { return s_Dragons; }
	
	public static Dragon GetDragon(int iID) {
		if (s_DragonMap.ContainsKey(iID))
			return s_DragonMap.Get(iID);
			
		return null;
	}
	/// <summary>
	/// Returns the first match in the map's iteration order, or null if no dragon has that element.
	/// </summary>
	public static Dragon GetDragon(Dragon.ELEMENT iElement) {
		foreach (Dragon Data in s_DragonMap.Values) {
			if (Data.Element == iElement)
				return Data;
		}

		return null;
	}

	public static DragonController CreateDragon(int iIndex, int iDragonID) {
		
		// The ID is padded to two digits, so 7 gives "Dragons/Dragon_07" and 123 gives
		// "Dragons/Dragon_123".
		string TemplatePath = string.Format("Dragons/Dragon_{0:00}", iDragonID);
		DragonController DefaultObject = ResourceManager.Load<DragonController>(TemplatePath);

		// 인스턴스 생성.
		DragonController NewObject = SceneManager.Instantiate(DefaultObject, false);

		// An unknown ID passes null here, because GetDragon returns null for it.
		NewObject.SetParam( GetDragon(iDragonID) );

		DefaultObject = null;
		return NewObject;	
	}
	
	public static void ReflectCustomValue() {
		for (int i = 0, for_cnt = s_Dragons.Length; i < for_cnt; ++i) {
			s_Dragons[i].ReflectCustomValue();
		}
	}

	protected override void	Initialize() {
		// The static array shares the same Dragon objects as List.
		s_Dragons			= List;
		s_DragonMap			= new EL_IDMap<int, Dragon>(s_Dragons, 0);
	}
}
