// Stand-in for the maker's EL framework: EL_Singleton and EL_XMLImportSingleton, one live instance per type.
using UnityEngine;

public abstract class EL_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T sInstance;

	public static T GetInstance() { return sInstance; }

	void Awake()
	{
		sInstance = this as T;
		Initialize();
	}

	protected abstract void Initialize();
}

// The tables are authored fields of the prefab, filled by the prefab loader like any other field.
public abstract class EL_XMLImportSingleton<T> : EL_Singleton<T> where T : MonoBehaviour
{
}
