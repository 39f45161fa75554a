/*
 * Runs the portal's stored procedures against SQL Server, one public method per procedure. Each
 * public method pairs a procedure name with an array from its own parameter builder and hands both
 * to a private helper, which passes them to SqlHelper with the current connection string. List
 * queries come back as DataTables, while the single-article query returns an open reader.
 */
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using valronex.FrameWork;
using valronex.FrameWork.Providers;
using jalrirel.FrameWork.DB;

namespace valronex.FrameWork.DB {
	public class DataProvider : IDbProvider {

        string _connectionString;

        public DataProvider() {
            // Taken from the strConnection app setting; a missing key leaves it null until the
            // property is set.
            _connectionString = ConfigurationSettings.AppSettings[ "strConnection" ];
        }

        /// <summary>
        /// Read on every call, so a new value applies to all later queries.
        /// </summary>
        public string ConnectionString {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

		private DataSet GetDataSet( string sql , params SqlParameter[] p ) {
			return SqlHelper.ExecuteDataset( ConnectionString , CommandType.StoredProcedure , sql , p );
		}

        private DataTable  GetDataTable( string sql, params SqlParameter[] p )
        {
			return SqlHelper.ExecuteDataTable( ConnectionString , CommandType.StoredProcedure , sql , p );
        }

		/// <summary>
		/// The caller owns the returned reader and must close it, as DataFormater does in a finally
		/// block.
		/// </summary>
		private IDataReader GetReader( string sql , params SqlParameter[] p ) {
			return SqlHelper.ExecuteReader( ConnectionString , CommandType.StoredProcedure , sql , p );
		}

		private int NonQueryInt( string sql , params SqlParameter[] p ) {
			return SqlHelper.ExecuteNonQuery( ConnectionString , CommandType.StoredProcedure , sql , p );
		}

		private bool NonQueryBool( string sql , params SqlParameter[] p ) {
			// True only when at least one row is reported; zero, or the -1 ADO.NET reports when no
			// count is returned, gives false.
			return NonQueryInt( sql , p ) > 0;
		}

        public DataTable GetNewsToIndexPage(int newsTypeID) {
			return GetDataTable(
				"valronex_GetNewsToIndexPage" ,
				GetNewsToIndexPage_Parameters( newsTypeID ));
		}

		/// <summary>
		/// Size 4 matches the four-byte SQL int; the parameter name must match the procedure's own.
		/// </summary>
		private SqlParameter[] GetNewsToIndexPage_Parameters(  int newsTypeID ) {
			SqlParameter[] parameters = new SqlParameter[] {
				SqlHelper.MakeInParam( "@newsTypeID" , SqlDbType.Int , 4 , newsTypeID ) 
			};
			return parameters;
		}
        public DataTable GetNewsList(  int newsTypeID) {
			return GetDataTable(
				"valronex_GetNewsList" ,
				GetNewsList_Parameters(newsTypeID));
		}

		private SqlParameter[] GetNewsList_Parameters(  int newsTypeID ) {
			SqlParameter[] parameters = new SqlParameter[] {
				SqlHelper.MakeInParam( "@newsTypeID" , SqlDbType.Int , 4 , newsTypeID ) 
			};
			return parameters;
		}
        public DataTable GetNewsType() {
			return GetDataTable(
				"valronex_GetNewsType" ,
				GetNewsType_Parameters());
		}

		/// <summary>
		/// An empty array, so the procedure runs with no arguments.
		/// </summary>
		private SqlParameter[] GetNewsType_Parameters() {
			SqlParameter[] parameters = new SqlParameter[] {
			};
			return parameters;
		}
        public DataTable GetNewsTypeSingle( int newsTypeID ) {
            return GetDataTable(
                "valronex_GetNewsTypeSingle",
                GetNewsTypeSingle_Parameters( newsTypeID ) );
        }

        private SqlParameter[] GetNewsTypeSingle_Parameters( int newsTypeID ) {
            SqlParameter[] parameters = new SqlParameter[] {
				SqlHelper.MakeInParam( "@newsTypeID" , SqlDbType.Int , 4 , newsTypeID )
			};
            return parameters;
        }

        /// <summary>
        /// The only query here that returns a reader; DataFormater.GetNewsView maps and closes it.
        /// </summary>
        public IDataReader GetNewsView(  int newsID) {
			return GetReader(
				"valronex_News_View" ,
				GetNewsView_Parameters(newsID));
		}

		private SqlParameter[] GetNewsView_Parameters(  int newsID ) {
			SqlParameter[] parameters = new SqlParameter[] {
				SqlHelper.MakeInParam( "@newsID" , SqlDbType.Int , 4 , newsID ) 
			};
			return parameters;
		}
        public DataTable GetDownLoadList( int dlList_count ) {
            return GetDataTable(
                "valronex_GetDownLoadList",
                GetDownLoadList_Parameters( dlList_count ) );
        }

        private SqlParameter[] GetDownLoadList_Parameters( int dlList_count ) {
            SqlParameter[] parameters = new SqlParameter[] {
				SqlHelper.MakeInParam( "@dlList_count" , SqlDbType.Int , 4 , dlList_count )
			};
            return parameters;
        }
        /// <summary>
        /// Year and month go as two separate int parameters in that order, with no range check
        /// here.
        /// </summary>
        public DataTable GetDownLoadListByMonth( int dlYear, int dlMonth ) {
            return GetDataTable(
                "valronex_GetDownLoadListByMonth",
                GetDownLoadListByMonth_Parameters( dlYear , dlMonth ) );
        }

        private SqlParameter[] GetDownLoadListByMonth_Parameters( int dlYear, int dlMonth ) {
            SqlParameter[] parameters = new SqlParameter[] {
				SqlHelper.MakeInParam( "@dlYear" , SqlDbType.Int , 4 , dlYear ) ,
				SqlHelper.MakeInParam( "@dlMonth" , SqlDbType.Int , 4 , dlMonth )
			};
            return parameters;
        }
    }

}
