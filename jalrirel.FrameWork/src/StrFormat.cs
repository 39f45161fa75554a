/*
 * Static text helpers: CutString shortens text with an ellipsis and ReplaceDangerString deletes a
 * fixed set of characters.
 */
using System;

namespace jalrirel.FrameWork
{
	/// <summary>
	/// 类名：StrFormat
	/// 描述：用于格式化一些文本的常用处理代码
	/// </summary>
	public class StrFormat
	{
		public StrFormat()
		{ }


        /// <summary>
		/// 返回截取后的字符串
		/// </summary>
		public static string CutString(string objString, int length)
		{
			string strTemp="";

			// Empty input returns empty; longer input keeps length characters plus "...", so
			// ("abcdef", 3) gives "abc..."; shorter input returns whole.
			if (objString!="")
			if (objString.Length > length)
				strTemp = objString.Substring(0,length) + "...";
			else
				strTemp = objString;

			return strTemp;
		}

		#region 返回无若干危险内容的字符串过滤
		/// <summary>
		/// 返回无若干危险内容的字符串。
		/// </summary>
		/// <param name="objString">被处理的字符串</param>
		/// <returns>被处理后的字符串</returns>
		public static string ReplaceDangerString(string objString)
		{
			// Characters are deleted, not escaped, so a='b' becomes ab.
			objString=objString.Replace("%","");
			objString=objString.Replace("'","");	
			objString=objString.Replace("=","");		
			objString=objString.Replace(">","");		
			objString=objString.Replace("<","");		
			objString=objString.Replace("+","");		
			objString=objString.Replace("&","");
			objString=objString.Replace("\"","");
			return objString;
		}
		#endregion
	}
}
