/*
 * Plays the caller's part for valronex.FrameWork: prints the news types, one type's news, one news
 * article and the downloads, read through DbProvider and DbFormater.
 * Usage: mono example.exe <newsTypeID> <newsID> <year> <month>
 */
using System;
using System.Data;
using valronex.FrameWork;
using valronex.FrameWork.DB;
using valronex.FrameWork.Providers;

namespace valronex.Example
{
	class Program
	{
		static void Main(string[] args)
		{
			// All four arguments are required in this order; a missing one throws
			// IndexOutOfRangeException and a non-number throws FormatException.
			int typeID = Convert.ToInt32(args[0]);
			int newsID = Convert.ToInt32(args[1]);
			int year = Convert.ToInt32(args[2]);
			int month = Convert.ToInt32(args[3]);
			IDbProvider db = DbProvider.Instance();

			Console.WriteLine("News types:");
			Print(db.GetNewsType(), "newsTypeID", "newsTypeName");
			Console.WriteLine("News type " + typeID + ":");
			Print(db.GetNewsTypeSingle(typeID), "newsTypeName");
			Console.WriteLine("On the index page:");
			Print(db.GetNewsToIndexPage(typeID), "newsID", "newsTitle", "newsPubTime");
			Console.WriteLine("All its news:");
			Print(db.GetNewsList(typeID), "newsID", "newsTitle", "newsPublisher", "newsPubTime");

			// An id with no row prints blank fields and DateTime.MinValue as the time rather than
			// failing.
			NewsViewProviders news = DbFormater.Instance().GetNewsView(newsID);
			Console.WriteLine("News " + newsID + ": " + news.newsTitle);
			Console.WriteLine("  by " + news.newsPublisher + ", from " + news.newsFrom + ", " + news.newsPubTime + ", in " + news.newsTypeName);
			Console.WriteLine("  " + news.newsContent);

			Console.WriteLine("Newest downloads:");
			// At most the 10 newest downloads are printed.
			PrintDownloads(db.GetDownLoadList(10));
			Console.WriteLine("Downloads of " + year + "/" + month + ":");
			PrintDownloads(db.GetDownLoadListByMonth(year, month));
		}

		/// <summary>
		/// Each line starts with one space, and every column adds a space and its value, so the
		/// first value is indented by two. A column name missing from the table throws.
		/// </summary>
		static void Print(DataTable dt, params string[] columns)
		{
			foreach (DataRow row in dt.Rows)
			{
				string line = " ";
				foreach (string column in columns)
					line += " " + row[column];
				Console.WriteLine(line);
			}
		}

		/// <summary>
		/// Each row is prefixed with its icon tag; for example sources.zip gets the rar.gif image.
		/// </summary>
		static void PrintDownloads(DataTable dt)
		{
			foreach (DataRow row in dt.Rows)
				Console.WriteLine("  " + FileNameDeal.ToImage(row["dlFileName"].ToString()) + " " + row["dlTitle"] + " (" + row["dlFileName"] + ", " + row["dlPubTime"] + ")");
		}
	}
}
