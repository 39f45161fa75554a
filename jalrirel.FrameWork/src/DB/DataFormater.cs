/*
 * Builds a post's ContentViewProviders by fetching a reader from the shared DbProvider and mapping
 * it with DataHelper.
 */
namespace jalrirel.FrameWork.DB
{
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using jalrirel.FrameWork.Providers;

	// This class is implement IDbFormater Interface.
	public class DataFormater : IDbFormater
	{
		public DataFormater()
		{
		}

		public ContentViewProviders GetContentView(int postID)
		{
			// The using block disposes the reader once LoadContentView has consumed it.
			using (IDataReader dr = DbProvider.Instance().GetContentView(postID))
			{
				return DataHelper.LoadContentView(dr);
			}
		}

	}

}
