/*
 * Returns English or Thai text when the language code is "th", and builds language-specific
 * resource paths such as "_ui/_en/btn".
 */
using UnityEngine;

public class @_
{
    /// <summary>
    /// メッセージを取得する
    /// </summary>
    /// <param name="type">取得するテキスト型</param>
	public static string T(TextDB.TextType type) {
		if(Global.getLanguage().Equals("th")) {
			return TextDB.getText(type).th;
		}else {
			return TextDB.getText(type).en;
		}
    }
	
	public static string P(string s) {
		return "_ui/_"+Global.getLanguage()+"/"+s;
	}
}
