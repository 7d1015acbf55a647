/*
 * Language selection and the localized string type: Localize.String holds one text per supported
 * language, and Get picks the text that matches GetLanguage.
 */
using System;

//////////////////////////////////////////////////////////////////////
// 多言語対応文字列定義クラス
//
// 多言語対応出来るように変更
// 要素を追加した場合はローカライズ()を拡張して対応
//
// Version 2014/07/18 作成
//
public class Localize
{
    //////////////////////////////////
    // 言語プロパティ
    //
    public enum Language
    {
        JAPANESE,
        ENGLISH,
    }

    /////////////////////////////////////////////
    // ローカライズ文字列クラス
    //
    // 文字列を多言語対応にした独自クラス
    // 追加の言語を対応させるためには
    // 参照時にどの言語を返すようにするかを追加
    // private strin HogeLanguage を追加して対応させる
    //
    [Serializable]
    public class String
    {
        public string Japanese;
        public string English;

        public string Get()
        {
            string outString = null;
            // A language with no case here leaves the result null, so a new Language value also
            // needs its own field and case.
            switch(GetLanguage())
            {
            case Language.JAPANESE :    { outString = Japanese;     break; }
            case Language.ENGLISH :     { outString = English;      break; }
            }

            return outString;
        }
        /// <summary>
        /// Lets a Localize.String, or a GameString built on it, be used wherever a string is
        /// expected; the conversion calls Get.
        /// </summary>
        public static implicit operator string(String iValue) { return iValue.Get(); }
    }

    /// <summary>
    /// Starts as ENGLISH, so the Japanese text is returned only if this value is changed.
    /// </summary>
    static Language sLanguage = Language.ENGLISH;
    public static Language GetLanguage()            { return sLanguage; }
}
