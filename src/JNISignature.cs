/*
 * Builds Java Native Interface type descriptor strings from the primitive codes, class names,
 * array forms and method forms, for use wherever a JNI method signature is required.
 */
using System;
using UnityEngine;

public class JNISignature
{
    #region [ 定義 ]

    public const string VOID    = "V";
	public const string BOOL    = "Z";
	public const string BYTE    = "B";
	public const string CHAR    = "C";
	public const string SHORT   = "S";
	public const string INT     = "I";
	public const string LONG    = "J";
	public const string FLOAT   = "F";
	public const string DOUBLE  = "D";
	public const string STRING  = "Ljava/lang/String;";

    const string CLASS          = "L{0};";
    const string ARRAY          = "[{0}";
    const string FUNCTION       = "({0}){1}";

    #endregion

    #region [ 関数 ]

    /// <summary>
    /// Expects a slash-separated class name, e.g. "java/lang/Object" gives "Ljava/lang/Object;".
    /// </summary>
    public static string Class(string iClassName)
    {
        return string.Format(CLASS, iClassName);
    }

    public static string Array(string iSignature)
    {
        return string.Format(ARRAY, iSignature);
    }

    /// <summary>
    /// The return code is the first parameter but comes last in the result: Function(VOID, STRING,
    /// INT) gives "(Ljava/lang/String;I)V", and no arguments give "()V".
    /// </summary>
    public static string Function(string iReturn, params string[] iArguments)
    {
        string argumentCodes = string.Empty;
        for(int i = 0; i < iArguments.Length; ++i)
        {
            argumentCodes += iArguments[i];
        }

        return string.Format(FUNCTION, argumentCodes, iReturn);
    }
    #endregion
}
