/*
 * Runs stored procedures against SQL Server through SqlHelper, with each public method pairing a
 * procedure name with a private builder that returns its SqlParameter array. Reads come back as
 * DataTables, except the single-post view, which returns an open IDataReader. Writes go through
 * NonQuery and report nothing back. The connection string is read from appSettings when an
 * instance is created, and DbProvider keeps one instance, so a change through the ConnectionString
 * setter affects every later call made through DbProvider.Instance().
 */
namespace jalrirel.FrameWork.DB
{
	using System;
	using System.Configuration;
	using System.Data;
	using System.Data.SqlClient;
	using jalrirel.FrameWork.Providers;

	// This class is implement IDbProvider Interface.
	// This class will return database instance which running in the SqlServer database
	public class DataProvider : IDbProvider
	{
		/// <summary>
		/// Read once per instance from the strConnection appSettings key; if the key is absent this
		/// is null, and nothing here checks it before SqlHelper is called.
		/// </summary>
		private String _connectionString = ConfigurationSettings.AppSettings["strConnection"];
		public DataProvider()
		{
		}

		/// <summary>
		/// Replacing the value redirects later calls on this instance, since each helper below
		/// reads ConnectionString at call time.
		/// </summary>
		public String ConnectionString
		{
			get { return _connectionString; }
			set { _connectionString = value; }
		}

		/// <summary>
		/// Each helper below runs the name in sql as a stored procedure, not as text, and passes p
		/// unchanged to the matching SqlHelper call.
		/// </summary>
		private DataSet GetDataSet(string sql, params SqlParameter[] p)
		{
			return SqlHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, sql, p);
		}

		private DataTable GetDataTable(string sql, params SqlParameter[] p)
		{
			return SqlHelper.ExecuteDataTable(ConnectionString, CommandType.StoredProcedure, sql, p);
		}

		/// <summary>
		/// The returned reader is not disposed here; the caller owns it, as DataFormater does with
		/// a using block.
		/// </summary>
		private IDataReader GetReader(string sql, params SqlParameter[] p)
		{
			return SqlHelper.ExecuteReader(ConnectionString, CommandType.StoredProcedure, sql, p);
		}

		private int NonQueryInt(string sql, params SqlParameter[] p)
		{
			return SqlHelper.ExecuteNonQuery(ConnectionString, CommandType.StoredProcedure, sql, p);
		}

		/// <summary>
		/// Turns the affected-row count into success: 1 row gives true and 0 rows gives false.
		/// </summary>
		private bool NonQueryBool(string sql, params SqlParameter[] p)
		{
			return (this.NonQueryInt(sql, p) > 0);
		}

		/// <summary>
		/// Discards the row count, so the Add, Del and Modify methods that use it cannot tell
		/// callers whether any row matched.
		/// </summary>
		private void NonQuery(string sql, params SqlParameter[] p)
		{
			SqlHelper.ExecuteNonQuery(ConnectionString, CommandType.StoredProcedure, sql, p);
		}

		/// <summary>
		/// Both type IDs and List_count are passed through unchecked; any filtering or row limit
		/// they imply happens inside elrario_GetContentList.
		/// </summary>
		public DataTable GetContentList(int bigTypeID,int smallTypeID,int List_count)
		{
			return GetDataTable("elrario_GetContentList", GetContentList_Parameters(bigTypeID,smallTypeID,List_count));
		}

		private SqlParameter[] GetContentList_Parameters(int bigTypeID,int smallTypeID,int List_count)
		{
			// Int parameters are declared with size 4, the byte width of a SQL Server int; every
			// int parameter below follows the same pattern.
			SqlParameter[] parameters = {		      	
										       SqlHelper.MakeInParam("@bigTypeID", SqlDbType.Int, 4, bigTypeID),
										       SqlHelper.MakeInParam("@smallTypeID", SqlDbType.Int, 4, smallTypeID),
										       SqlHelper.MakeInParam("@List_count", SqlDbType.Int, 4, List_count)	      	
			};

			return parameters;
		}

		/// <summary>
		/// Year and month go to the procedure as separate ints with no range check here, so a month
		/// of 0 or 13 reaches SQL Server as given.
		/// </summary>
		public DataTable GetContentListByMonth(int bigTypeID,int smallTypeID,int postYear,int postMonth)
		{
			return GetDataTable("elrario_GetContentListByMonth", GetContentListByMonth_Parameters(bigTypeID,smallTypeID,postYear,postMonth));
		}

		private SqlParameter[] GetContentListByMonth_Parameters(int bigTypeID,int smallTypeID,int postYear,int postMonth)
		{
			SqlParameter[] parameters = {		      	
										       SqlHelper.MakeInParam("@bigTypeID", SqlDbType.Int, 4, bigTypeID),
										       SqlHelper.MakeInParam("@smallTypeID", SqlDbType.Int, 4, smallTypeID),
										       SqlHelper.MakeInParam("@postYear", SqlDbType.Int, 4, postYear),
										       SqlHelper.MakeInParam("@postMonth", SqlDbType.Int, 4, postMonth)	      	
			};

			return parameters;
		}

		/// <summary>
		/// Same shape as the month query with postMonth dropped, so the procedure receives only the
		/// year.
		/// </summary>
		public DataTable GetContentListByYear(int bigTypeID,int smallTypeID,int postYear)
		{
			return GetDataTable("elrario_GetContentListByYear", GetContentListByYear_Parameters(bigTypeID,smallTypeID,postYear));
		}

		private SqlParameter[] GetContentListByYear_Parameters(int bigTypeID,int smallTypeID,int postYear)
		{
			SqlParameter[] parameters = {		      	
										       SqlHelper.MakeInParam("@bigTypeID", SqlDbType.Int, 4, bigTypeID),
										       SqlHelper.MakeInParam("@smallTypeID", SqlDbType.Int, 4, smallTypeID),
										       SqlHelper.MakeInParam("@postYear", SqlDbType.Int, 4, postYear)	      	
			};

			return parameters;
		}

		/// <summary>
		/// The view is counted before the article is read, and on a separate call, so a missing
		/// postID is still sent to elrario_ViewCount and a failed read still counts.
		/// </summary>
		public IDataReader GetContentView(int postID)
		{
			this.ViewCount(postID);
			return GetReader("elrario_GetContentView", GetContentView_Parameters(postID));
		}

		private SqlParameter[] GetContentView_Parameters(int postID)
		{
			SqlParameter[] parameters = {		      	
										       SqlHelper.MakeInParam("@postID", SqlDbType.Int, 4, postID)	      	
			};

			return parameters;
		}

		public DataTable GetContentType(int bigTypeID)
		{
			return GetDataTable("elrario_GetContentType", GetContentType_Parameters(bigTypeID));
		}

		private SqlParameter[] GetContentType_Parameters(int bigTypeID)
		{
			SqlParameter[] parameters = {		      	
										       SqlHelper.MakeInParam("@bigTypeID", SqlDbType.Int, 4, bigTypeID)	      	
			};

			return parameters;
		}

		public DataTable GetSmallTypeInfo(int smallTypeID)
		{
			return GetDataTable("elrario_GetSmallTypeInfo", GetSmallTypeInfo_Parameters(smallTypeID));
		}

		private SqlParameter[] GetSmallTypeInfo_Parameters(int smallTypeID)
		{
			SqlParameter[] parameters = {		      	
										       SqlHelper.MakeInParam("@smallTypeID", SqlDbType.Int, 4, smallTypeID)	      	
			};

			return parameters;
		}

		public DataTable GetBigTypeInfo(int bigTypeID)
		{
			return GetDataTable("elrario_GetBigTypeInfo", GetBigTypeInfo_Parameters(bigTypeID));
		}

		private SqlParameter[] GetBigTypeInfo_Parameters(int bigTypeID)
		{
			SqlParameter[] parameters = {		      	
										       SqlHelper.MakeInParam("@bigTypeID", SqlDbType.Int, 4, bigTypeID)	      	
			};

			return parameters;
		}

		/// <summary>
		/// Any limit to five rows is applied by elrario_GetCommentTop5 itself; this method sends
		/// only postID, exactly as GetComment does.
		/// </summary>
		public DataTable GetCommentTop5(int postID)
		{
			return GetDataTable("elrario_GetCommentTop5", GetCommentTop5_Parameters(postID));
		}

		private SqlParameter[] GetCommentTop5_Parameters(int postID)
		{
			SqlParameter[] parameters = {		      	
										       SqlHelper.MakeInParam("@postID", SqlDbType.Int, 4, postID)	      	
			};

			return parameters;
		}

		public DataTable GetComment(int postID)
		{
			return GetDataTable("elrario_GetComment", GetComment_Parameters(postID));
		}

		private SqlParameter[] GetComment_Parameters(int postID)
		{
			SqlParameter[] parameters = {		      	
										       SqlHelper.MakeInParam("@postID", SqlDbType.Int, 4, postID)	      	
			};

			return parameters;
		}

		/// <summary>
		/// Goes through NonQuery, so nothing is returned and the caller gets no ID for the new
		/// comment.
		/// </summary>
		public void AddComment(int postID,string CommentTitle,string Comment,string Commenter,string CommenterUrl,string PubIP)
		{
			this.NonQuery("elrario_AddComment", AddComment_Parameters(postID,CommentTitle,Comment,Commenter,CommenterUrl,PubIP));
		}

		private SqlParameter[] AddComment_Parameters(int postID,string CommentTitle,string Comment,string Commenter,string CommenterUrl,string PubIP)
		{
			// Title, name and URL carry declared NVarChar sizes of 100, 50 and 50, while @Comment
			// uses the name-and-value overload with no declared type or length. @PubIP is VarChar
			// 15, enough for a dotted IPv4 address such as 255.255.255.255.
			SqlParameter[] parameters = {		      	
										       SqlHelper.MakeInParam("@postID", SqlDbType.Int, 4, postID),
										       SqlHelper.MakeInParam("@CommentTitle", SqlDbType.NVarChar, 100, CommentTitle),
										       SqlHelper.MakeInParam("@Comment", Comment),
										       SqlHelper.MakeInParam("@Commenter", SqlDbType.NVarChar, 50, Commenter),
										       SqlHelper.MakeInParam("@CommenterUrl", SqlDbType.NVarChar, 50, CommenterUrl),
										       SqlHelper.MakeInParam("@PubIP", SqlDbType.VarChar, 15, PubIP),
			};

			return parameters;
		}

		/// <summary>
		/// Sends only the user name, so no password comparison happens in this call.
		/// </summary>
		public DataTable GetUser(string userName)
		{
			return GetDataTable("elrario_GetUser", GetUser_Parameters(userName));
		}

		private SqlParameter[] GetUser_Parameters(string userName)
		{
			SqlParameter[] parameters = {		      	
										       SqlHelper.MakeInParam("@userName", SqlDbType.NVarChar, 50, userName)	      	
			};

			return parameters;
		}

		/// <summary>
		/// Filters by smallTypeID alone, unlike the public content lists, which also take
		/// bigTypeID.
		/// </summary>
		public DataTable GetContentAdmin(int smallTypeID)
		{
			return GetDataTable("elrario_GetContentAdmin", GetContentAdmin_Parameters(smallTypeID));
		}

		private SqlParameter[] GetContentAdmin_Parameters(int smallTypeID)
		{
			SqlParameter[] parameters = {		      	
										       SqlHelper.MakeInParam("@smallTypeID", SqlDbType.Int, 4, smallTypeID)	      	
			};

			return parameters;
		}

		public DataTable GetBigTypeList()
		{
			return GetDataTable("elrario_GetBigTypeList", GetBigTypeList_Parameters());
		}

		private SqlParameter[] GetBigTypeList_Parameters()
		{
			// An empty array, not null, is handed to SqlHelper because elrario_GetBigTypeList
			// takes no parameters.
			SqlParameter[] parameters = {		      	};

			return parameters;
		}

		/// <summary>
		/// GetSmallTypeListAll is the variant that sends no bigTypeID at all.
		/// </summary>
		public DataTable GetSmallTypeList(int bigTypeID)
		{
			return GetDataTable("elrario_GetSmallTypeList", GetSmallTypeList_Parameters(bigTypeID));
		}

		private SqlParameter[] GetSmallTypeList_Parameters(int bigTypeID)
		{
			SqlParameter[] parameters = {		      	
										       SqlHelper.MakeInParam("@bigTypeID", SqlDbType.Int, 4, bigTypeID)	      	
			};

			return parameters;
		}

		/// <summary>
		/// No ID or row count comes back, because NonQuery discards the result.
		/// </summary>
		public void AddContent(int bigTypeID,int smallTypeID,string title,string intro,string content,bool allowShow,bool allowComment)
		{
			this.NonQuery("elrario_AddContent", AddContent_Parameters(bigTypeID,smallTypeID,title,intro,content,allowShow,allowComment));
		}

		private SqlParameter[] AddContent_Parameters(int bigTypeID,int smallTypeID,string title,string intro,string content,bool allowShow,bool allowComment)
		{
			// @intro is declared as NVarChar 500 and @title as 100, while @content uses the
			// untyped overload. The two flags are sent as Bit, so true becomes 1 and false 0.
			SqlParameter[] parameters = {		      	
										       SqlHelper.MakeInParam("@bigTypeID", SqlDbType.Int, 4, bigTypeID),
										       SqlHelper.MakeInParam("@smallTypeID", SqlDbType.Int, 4, smallTypeID),
										       SqlHelper.MakeInParam("@title", SqlDbType.NVarChar, 100, title),
										       SqlHelper.MakeInParam("@intro", SqlDbType.NVarChar, 500, intro),
										       SqlHelper.MakeInParam("@content", content),
										       SqlHelper.MakeInParam("@allowshow", SqlDbType.Bit, 1, allowShow),
										       SqlHelper.MakeInParam("@allowComment", SqlDbType.Bit, 1, allowComment),
			};

			return parameters;
		}

		/// <summary>
		/// Sends only the post ID; whether comments for that post are removed too is decided by
		/// elrario_DelContent.
		/// </summary>
		public void DelContent(int postID)
		{
			this.NonQuery("elrario_DelContent", DelContent_Parameters(postID));
		}

		private SqlParameter[] DelContent_Parameters(int postID)
		{
			SqlParameter[] parameters = {		      	
										       SqlHelper.MakeInParam("@postID", SqlDbType.Int, 4, postID)	      	
			};

			return parameters;
		}

		public DataTable GetSmallTypeListAll()
		{
			return GetDataTable("elrario_GetSmallTypeListAll", GetSmallTypeListAll_Parameters());
		}

		private SqlParameter[] GetSmallTypeListAll_Parameters()
		{
			SqlParameter[] parameters = {		      	};

			return parameters;
		}

		/// <summary>
		/// Takes every field AddContent takes plus the postID to change, so a caller must resend
		/// unchanged values along with edited ones.
		/// </summary>
		public void ModifyContent(int postID,int bigTypeID,int smallTypeID,string title,string intro,string content,bool allowShow,bool allowComment)
		{
			this.NonQuery("elrario_ModifyContent", ModifyContent_Parameters(postID,bigTypeID,smallTypeID,title,intro,content,allowShow,allowComment));
		}

		private SqlParameter[] ModifyContent_Parameters(int postID,int bigTypeID,int smallTypeID,string title,string intro,string content,bool allowShow,bool allowComment)
		{
			// Names and sizes match AddContent_Parameters, with @postID added first; keep the two
			// builders in step when a column changes.
			SqlParameter[] parameters = {		      	
										       SqlHelper.MakeInParam("@postID", SqlDbType.Int, 4, postID),
										       SqlHelper.MakeInParam("@bigTypeID", SqlDbType.Int, 4, bigTypeID),
										       SqlHelper.MakeInParam("@smallTypeID", SqlDbType.Int, 4, smallTypeID),
										       SqlHelper.MakeInParam("@title", SqlDbType.NVarChar, 100, title),
										       SqlHelper.MakeInParam("@intro", SqlDbType.NVarChar, 500, intro),
										       SqlHelper.MakeInParam("@content", content),
										       SqlHelper.MakeInParam("@allowshow", SqlDbType.Bit, 1, allowShow),
										       SqlHelper.MakeInParam("@allowComment", SqlDbType.Bit, 1, allowComment),
			};

			return parameters;
		}

		/// <summary>
		/// Reads a post by ID like GetContentView, but through GetDataTable and without calling
		/// ViewCount, so this call adds no view.
		/// </summary>
		public DataTable GetModifyContent(int postID)
		{
			return GetDataTable("elrario_GetModifyContent", GetModifyContent_Parameters(postID));
		}

		private SqlParameter[] GetModifyContent_Parameters(int postID)
		{
			SqlParameter[] parameters = {		      	
										       SqlHelper.MakeInParam("@postID", SqlDbType.Int, 4, postID)	      	
			};

			return parameters;
		}

		public void AddSmallType(int bigTypeID,string smallTypeName)
		{
			this.NonQuery("elrario_AddSmallType", AddSmallType_Parameters(bigTypeID,smallTypeName));
		}

		/// <summary>
		/// The new small type is tied to bigTypeID, and its name is declared as NVarChar 50.
		/// </summary>
		private SqlParameter[] AddSmallType_Parameters(int bigTypeID,string smallTypeName)
		{
			SqlParameter[] parameters = {		      	
										       SqlHelper.MakeInParam("@bigTypeID", SqlDbType.Int, 4, bigTypeID),
										       SqlHelper.MakeInParam("@smallTypeName", SqlDbType.NVarChar, 50, smallTypeName),
			};

			return parameters;
		}

		/// <summary>
		/// Sends only the small-type ID; what happens to posts filed under it is up to
		/// elrario_DelSmallType.
		/// </summary>
		public void DelSmallType(int smalltypeid)
		{
			this.NonQuery("elrario_DelSmallType", DelSmallType_Parameters(smalltypeid));
		}

		private SqlParameter[] DelSmallType_Parameters(int smalltypeid)
		{
			SqlParameter[] parameters = {		      	
										       SqlHelper.MakeInParam("@smalltypeid", SqlDbType.Int, 4, smalltypeid)	      	
			};

			return parameters;
		}

		/// <summary>
		/// Sends the ID together with both the big type ID and the name; the procedure decides
		/// which of them it updates.
		/// </summary>
		public void ModifySmallType(int smalltypeid,int bigtypeid,string smalltypename)
		{
			this.NonQuery("elrario_ModifySmallType", ModifySmallType_Parameters(smalltypeid,bigtypeid,smalltypename));
		}

		private SqlParameter[] ModifySmallType_Parameters(int smalltypeid,int bigtypeid,string smalltypename)
		{
			SqlParameter[] parameters = {		      	
										       SqlHelper.MakeInParam("@smalltypeid", SqlDbType.Int, 4, smalltypeid),
										       SqlHelper.MakeInParam("@bigtypeid", SqlDbType.Int, 4, bigtypeid),
										       SqlHelper.MakeInParam("@smalltypename", SqlDbType.NVarChar, 50, smalltypename)	      	
			};

			return parameters;
		}

		public void ModifyUser(string username,string password)
		{
			this.NonQuery("elrario_ModifyUser", ModifyUser_Parameters(username,password));
		}

		private SqlParameter[] ModifyUser_Parameters(string username,string password)
		{
			// Password is listed before username, which is harmless because SqlClient binds
			// stored-procedure parameters by name, not position.
			SqlParameter[] parameters = {		      	
										       SqlHelper.MakeInParam("@password", SqlDbType.NVarChar, 50, password),
										       SqlHelper.MakeInParam("@username", SqlDbType.NVarChar, 50, username)	      	
			};

			return parameters;
		}

		/// <summary>
		/// Deletes by the comment's own commentID, not by postID as the other comment methods use.
		/// </summary>
		public void DelComment(int commentID)
		{
			this.NonQuery("elrario_DelComment", DelComment_Parameters(commentID));
		}

		private SqlParameter[] DelComment_Parameters(int commentID)
		{
			SqlParameter[] parameters = {		      	
										       SqlHelper.MakeInParam("@commentID", SqlDbType.Int, 4, commentID)	      	
			};

			return parameters;
		}

		/// <summary>
		/// Public as well as called by GetContentView, so calling it directly alongside
		/// GetContentView sends elrario_ViewCount twice for the same post.
		/// </summary>
		public void ViewCount(int postID)
		{
			this.NonQuery("elrario_ViewCount", ViewCount_Parameters(postID));
		}

		private SqlParameter[] ViewCount_Parameters(int postID)
		{
			SqlParameter[] parameters = {		      	
										       SqlHelper.MakeInParam("@postID", SqlDbType.Int, 4, postID)	      	
			};

			return parameters;
		}

	}
}
