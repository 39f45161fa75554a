/*
 * Data-access contract for articles, their big and small categories, comments and users. Reads
 * return DataTables except GetContentView, which returns an IDataReader; every write returns
 * nothing, so callers get no ID or row count back. The connection string is part of the contract
 * and settable by callers.
 */
using System.Data;

namespace jalrirel.FrameWork.DB
{
	/// <summary>
	/// 数据访问接口。
	/// </summary>
	public interface IDbProvider
	{

        #region 增删改查方法
        string ConnectionString { get; set; }
        //列表产出各个列表   
        System.Data.DataTable GetContentList(int bigTypeID, int smallTypeID, int List_count);
        System.Data.DataTable GetContentListByMonth(int bigTypeID, int smallTypeID, int postYear, int postMonth);
        System.Data.DataTable GetContentListByYear(int bigTypeID, int smallTypeID, int postYear);

        //查看
        System.Data.IDataReader GetContentView(int postID);

        System.Data.DataTable GetContentType(int bigTypeID);
        System.Data.DataTable GetSmallTypeInfo(int smallTypeID);//查询此小类信息
        System.Data.DataTable GetBigTypeInfo(int bigTypeID);  //查询父类信息
        //处理评论
        System.Data.DataTable GetCommentTop5(int postID);
        System.Data.DataTable GetComment(int postID);
        void AddComment(int postID, string CommentTitle, string Comment, string Commenter, string CommenterUrl, string PubIP);
        //用户验证
        System.Data.DataTable GetUser(string userName);

        //新闻管理增删改查
        System.Data.DataTable GetContentAdmin(int smallTypeID);//首先从小类列表中取
        System.Data.DataTable GetBigTypeList();//大类列表
        System.Data.DataTable GetSmallTypeList(int bigTypeID);//小类列表
        void AddContent(int bigTypeID, int smallTypeID, string title, string intro, string content, bool allowShow, bool allowComment);//增加文章
        void DelContent(int postID);//删除文章
        System.Data.DataTable GetSmallTypeListAll();//小类
        /// <summary>
        /// Takes the same fields as AddContent plus the postID identifying the article;
        /// GetModifyContent supplies its current values.
        /// </summary>
        void ModifyContent(int postID, int bigTypeID, int smallTypeID, string title, string intro, string content, bool allowShow, bool allowComment);
        System.Data.DataTable GetModifyContent(int postID); // 待修改的文章

        //小类管理增删改查
        void AddSmallType(int bigTypeID, string smallTypeName);
        void DelSmallType(int smalltypeid);
        /// <summary>
        /// Takes the big category ID along with the new name, not just the name.
        /// </summary>
        void ModifySmallType(int smalltypeid, int bigtypeid, string smalltypename);

        //修改口令
        void ModifyUser(string username, string password);
        //删除评论
        void DelComment(int commentID);

        #endregion
    }
}
