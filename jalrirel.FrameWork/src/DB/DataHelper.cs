/*
 * Copies the columns of a content reader onto one ContentViewProviders object.
 */
namespace jalrirel.FrameWork.DB
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Data.OleDb ;
	using jalrirel.FrameWork.Providers ;
	
	public class DataHelper
	{
		public static ContentViewProviders LoadContentView(IDataReader reader)
		{
			ContentViewProviders cp = new ContentViewProviders();

			// Each row overwrites the last, so only the final row survives, and with no rows the
			// new object comes back unfilled. A DBNull Content or Title becomes null through as,
			// but the value-type casts throw.
			while(reader.Read())
			{
				cp.Content = reader["Content"] as string;
				cp.Title = reader["Title"] as string;
				cp.PostID = (int)reader["PostID"];			
				cp.PubTime = (DateTime)reader["PubTime"];
				cp.AllowComment = (bool)reader["AllowComment"];
				cp.CommentCount = (int)reader["CommentCount"];
				cp.ViewCount = (int)reader["ViewCount"];
				
			}

			return cp;
		}
	}
}
