/*
 * Bridges to the Android activity over raw JNI. Initialize finds the activity class, reads its
 * static sInstance field into a global reference, and caches the method IDs of GetApplicationURL
 * and OpenReviews. The two public calls invoke those Java methods on the cached instance with no
 * arguments. OnCreateActivity repeats the lookup, OnDestroyActivity clears the ready flag, and
 * callers read that flag through IsInitialize.
 */
using UnityEngine;
using System;


/*
 * @file Native.cs
 * @brief Unityにおけるネイティブプラグイン機能を提供します.
 * @date 2012/07/27
 */
public class Native : EL_Singleton<Native>
{
	/**
	 * @brief
	 * アクティビティのパッケージ名を表す文字列定数.
	 */
	private const string ACTIVITY_PACKAGE = "com/summer/time/studio/DragonWorms";
	
	
	/**
	 * @brief
	 * アクティビティのクラス名を表す文字列定数.
	 */
	private const string ACTIVITY_CLASS_NAME = "MainActivity";
	
	
	/**
	 * @brief
	 * パラメータ指定なし時に使用する空パラメータ
	 */
	private static readonly jvalue[]	NO_PARAMS	= new jvalue[]{ new jvalue()	};
	
	
	/**
	 * @brief
	 * アクティビティを操作するための各種データを
	 * 格納した変数群.
	 */
	private static bool		sIsInitialize					= false;				//←初期化状態
	/// <summary>
	/// Holds a global reference to the activity object read from sInstance, not to its class.
	/// </summary>
	private static IntPtr	sReference_Activity				= IntPtr.Zero;			//←アクティビティのクラス参照
	/// <summary>
	/// Method IDs stay zero until Initialize gets past the class lookup.
	/// </summary>
	private static IntPtr	sFunction_GetApplicationURL		= IntPtr.Zero;			//←URL文字列取得処理の識別子
	private static IntPtr	sFunction_OpenReviews			= IntPtr.Zero;			//←レビュー起動処理の識別子
	
	
	/**
	 * @brief
	 * 初期化処理が実行されているかを判定します.
	 * 
	 * @return
	 * 初期化処理が実行文をしていれば true を, 実行されていなければ
	 * false を返します.
	 */
	public static bool IsInitialize()
	{
		return sIsInitialize;
	}
	
	
	/**
	 * @brief
	 * 格付の指定URLを取得します.
	 * 
	 * @return
	 * 格付の指定URLを返します.
	*/
	public static string GetApplicationURL()
	{
		string lResult	= null;
		// Uses the cached instance and method ID directly without consulting sIsInitialize, so
		// this depends on Initialize having succeeded.
		lResult = AndroidJNI.CallStringMethod( sReference_Activity, sFunction_GetApplicationURL, NO_PARAMS );
		return (lResult);
	}

	
	/**
	 * @brief
	 * レビューの表示処理を実行します.
	 */
	public static void OpenReviews()
	{
		AndroidJNI.CallVoidMethod( sReference_Activity, sFunction_OpenReviews, NO_PARAMS );
	}
	
	
	/**
	 * @brief
	 * アクティビティ情報の初期化処理を実行します.
	 */
	protected override void Initialize()
	{
		//パッケージとクラス名から使用するクラスを作成
		string		lClassName	= CombinePackage( ACTIVITY_PACKAGE, ACTIVITY_CLASS_NAME );
		
		IntPtr	lClassID		= AndroidJNI.FindClass(lClassName);	//クラスのID
		
		// FindClass reports failure with a zero handle and leaves a Java exception pending. That
		// exception is cleared before returning so later JNI calls are unaffected, and
		// sIsInitialize stays false.
		if(lClassID.Equals( IntPtr.Zero )) {
			Debug.LogError( string.Format( "Class \"{0}\" is not found.", lClassName ) );;
			AndroidJNI.ExceptionClear();
			return ;
		}
		
		//Activityインスタンスのメンバ変数を取得
		IntPtr lObjectID = AndroidJNI.GetStaticFieldID( lClassID, "sInstance", JNISignature.Class(lClassName) );	//Actibityインスタンスの識別子
		// The activity class must expose a static field sInstance typed as its own class.
		IntPtr lObjectData = AndroidJNI.GetStaticObjectField( lClassID, lObjectID );	//Activityインスタンス
		// The field read yields a local reference; NewGlobalRef makes one that stays usable on
		// later calls.
		sReference_Activity = AndroidJNI.NewGlobalRef( lObjectData );	//Activityのグローバル参照
		
		//アクティビティクラスの処理識別子取得
		sFunction_GetApplicationURL	= AndroidJNI.GetMethodID( lClassID, "GetApplicationURL",	JNISignature.Function("Ljava/lang/String;") );
		sFunction_OpenReviews		= AndroidJNI.GetMethodID( lClassID, "OpenReviews",			JNISignature.Function("V") );
		
		// Set only after every handle is stored; the class-not-found path returns before reaching
		// here.
		sIsInitialize = true;
		
		return ;
	}
	
	
	/**
	 * @brief
	 * アクティビティ作成時の実行処理.
	 */
	private void OnCreateActivity()
	{
		Initialize();
		return ;
	}
	
	
	/**
	 * @brief
	 * アクティビティ破棄時の実行処理.
	 */
	private void OnDestroyActivity()
	{
		sIsInitialize = false;
		return;
	}
	
	
	
	//================================================================
	/*!
	 * @brief
	 * パッケージとクラス名を結合してユニークな名称に変換
	 * 
	 * @param[in]	iFirst		パッケージ名	
	 * @param[in]	iSecond		クラス名
	 * 
	 * @return
	 * 結合した名称
	 */
	private static string CombinePackage( string iFirst, string iSecond )
	{
		// Joins with a slash, the separator that JNI class names use; for example "a/b" and "C"
		// give "a/b/C".
		return ( iFirst + "/" + iSecond );
	}
	
	
	/**
	 * @brief 指定された文字列からjvalue型の配列に変換する
	 * @param iParams 指定文字列
	 * @return jvalue型配列
	 */
	private static jvalue[] MakeParams( params object[] iParams )
	{
		//パラメータ格納領域を作成
		var lParams = new jvalue[iParams.Length];

		//パラメータ格納領域にパラメータを格納
		for(int	i = 0; i < iParams.Length; i++) {
			var lParam	= new jvalue();

			//指定したデータが対応した型を基にデータ格納
			var lObj	= iParams[i];
			var lType	= lObj.GetType();
			
				 if(lType == typeof( bool ))	{ lParam.z	= ( bool )	lObj; }
			else if(lType == typeof( byte ))	{ lParam.b	= ( byte )	lObj; }		//char相当
			else if(lType == typeof( char ))	{ lParam.c	= ( char )	lObj; }		//wchar相当
			else if(lType == typeof( short ))	{ lParam.s	= ( short )	lObj; }
			else if(lType == typeof( int ))		{ lParam.i	= ( int )	lObj; }
			else if(lType == typeof( long ))	{ lParam.j	= ( long )	lObj; }
			else if(lType == typeof( float ))	{ lParam.f	= ( float )	lObj; }
			else if(lType == typeof( double ))	{ lParam.d	= ( double )lObj; }
			else if(lType == typeof( string ))	{ lParam.l	= AndroidJNI.NewStringUTF( ( string )lObj ); }
			else								{ lParam.l	= ( IntPtr )lObj; }
			
			lParams[i] = lParam;
		}
		
		return ( lParams );
	}
}
