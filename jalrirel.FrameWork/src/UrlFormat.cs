/*
 * Builds relative .aspx links for an article, a category list and its RSS feed by joining the
 * parts with commas.
 */
using System;

namespace jalrirel.FrameWork
{
    public class UrlFormat
    {
        public UrlFormat()
        { 
        }
        public static string ContentUrl(DateTime dt,int PostID)
        {
            // Month and day are not zero-padded, so month three appears as 3.
            return string.Format("Content,{0},{1},{2}," + PostID + ".aspx",dt.Year,dt.Month,dt.Day);
        }
        public static string ContentTypeUrl(int bigTypeID,int smallTypeID)
        {
            return string.Format("list," + bigTypeID + "," + smallTypeID +".aspx");
        }
        public static string RssUrl(int bigTypeID,int smallTypeID)
        {
            return string.Format("Rss," + bigTypeID + "," + smallTypeID + ".aspx");
       }
    }
}
