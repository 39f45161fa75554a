/*
 * Data-access contract of the news portal: news types, news lists, one news article and downloads.
 */
using System.Data;

namespace valronex.FrameWork.DB {
	public interface IDbProvider {
		string ConnectionString { get; set; }
		DataTable GetNewsToIndexPage( int newsTypeID );
		DataTable GetNewsList( int newsTypeID );
		DataTable GetNewsType();
		DataTable GetNewsTypeSingle( int newsTypeID );
		IDataReader GetNewsView( int newsID );
		DataTable GetDownLoadList( int dlList_count );
		DataTable GetDownLoadListByMonth( int dlYear, int dlMonth );
	}
}
