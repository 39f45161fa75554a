/*
 * Turns a file name into an HTML img tag whose icon comes from the name's ending, or an unknown
 * icon if no ending matches.
 */
using System;

namespace valronex.FrameWork
{
	public class FileNameDeal
	{
		public FileNameDeal()
		{
		}
		public static string ToImage(string objString)
		{
			if(objString.ToLower().EndsWith("html")) objString="html";
			else objString=objString.Substring(Math.Max(objString.Length-3,0));
			objString=objString.ToLower();
			if(objString=="html"||objString=="mht") objString="htm";
			if(objString=="zip") objString="rar";
			string[] arrayString={"doc","htm","pdf","xls","rar","zip"};
			string imgPath="";
			foreach(string extension in arrayString)
			{
				if(objString==extension)
				{
					imgPath="<img src=\"images/"+objString+".gif\">";
					break;
				}
				else
				{
					imgPath="<img src=\"images/unknown.gif\">";
				}
			}
			return imgPath;
		}
	}
}
