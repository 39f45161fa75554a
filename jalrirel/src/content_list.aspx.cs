/*
 * Lists the posts of one big type, or of one small type, chosen by the bigtypeid and smalltypeid
 * query values. Page_Load binds the post list and the type list, sets the headings from the small
 * type name or else from the big type name, and on the first request builds sidebar links to the
 * last six months and the last three years.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using jalrirel.FrameWork.DB;

namespace jalrirel
{
	public class content_list : System.Web.UI.Page
	{
		string bigTypeID;
		string smallTypeID;

		protected System.Web.UI.WebControls.Repeater rpList;
		protected System.Web.UI.WebControls.Repeater rpType;
		protected System.Web.UI.WebControls.Literal lbTypeInfo;
        protected System.Web.UI.WebControls.Literal lbTypeInfo1;
		protected System.Web.UI.WebControls.Literal lbBigTypeInfo;
        protected Literal lbMonth;
        protected Literal lbYear;

		private void Page_Load(object sender, System.EventArgs e)
		{
			bigTypeID = Request.QueryString["bigtypeid"];
			smallTypeID = Request.QueryString["smalltypeid"];
			// A missing, empty or "0" small type lists the whole big type; any other value lists
			// only that small type, with 0 passed for the big type.
			if (smallTypeID==null || smallTypeID=="" || smallTypeID=="0")
			{
				DataTable dtList = DbProvider.Instance().GetContentList(Convert.ToInt32(bigTypeID),0,15);

				rpList.DataSource = dtList;
				rpList.DataBind();
                // DataBind has already copied the rows into repeater items, so the table can be
                // released here.
                dtList.Clear();
                dtList.Dispose();
			}
			else
			{
				DataTable dtList = DbProvider.Instance().GetContentList(0,Convert.ToInt32(smallTypeID),15);
				rpList.DataSource = dtList;
				rpList.DataBind();
                dtList.Clear();
                dtList.Dispose();
				DataTable dt = DbProvider.Instance().GetSmallTypeInfo(Convert.ToInt32(smallTypeID));
				lbTypeInfo.Text = dt.Rows[0]["smalltypename"].ToString();
                lbTypeInfo1.Text = dt.Rows[0]["smalltypename"].ToString();
                dt.Clear();
                dt.Dispose();
			}

			DataTable dtType = DbProvider.Instance().GetContentType(Convert.ToInt32(bigTypeID));
			rpType.DataSource= dtType;
			rpType.DataBind();
            dtType.Clear();
            dtType.Dispose();

			DataTable dtInfo = DbProvider.Instance().GetBigTypeInfo(Convert.ToInt32(bigTypeID));
			lbBigTypeInfo.Text = dtInfo.Rows[0]["bigtypename"].ToString();
			// The headings are still empty only in the big-type branch; the main heading gets "
			// Updates" after the big type name.
			if (lbTypeInfo1.Text == "") lbTypeInfo1.Text = dtInfo.Rows[0]["bigtypename"].ToString();
			if (lbTypeInfo.Text=="") 
				lbTypeInfo.Text = dtInfo.Rows[0]["bigtypename"].ToString() + " Updates";
            dtInfo.Clear();
            dtInfo.Dispose();

            // Literal text comes back from view state on a postback, so prepending the links again
            // would duplicate them.
            if (!Page.IsPostBack)
            {
                string condition;
                if (smallTypeID == null || smallTypeID == "")
                    condition = bigTypeID + ",0,";
                else
                    condition = bigTypeID + "," + smallTypeID + ",";
                // i runs from five months back up to the current month and wraps at zero: in March
                // it goes -2..3, giving months 10, 11 and 12 of last year, then 1, 2 and 3.
                // Because each link is prepended, the newest month comes first.
                for (int i = System.DateTime.Now.Month - 5; i <= System.DateTime.Now.Month; i++)
                {
                    if (i > 0)
                    {
                        lbMonth.Text = "<li><a href=\"content_list_month," + condition + System.DateTime.Now.Year + "," + i + ".aspx\">" + System.DateTime.Now.Year + "/" + i + "</a></li>" + lbMonth.Text;
                    }
                    else
                    {
                        int y = System.DateTime.Now.Year - 1;
                        int m = 12 + i;
                        lbMonth.Text = "<li><a href=\"content_list_month," + condition + y + "," + m + ".aspx\">" + y + "/" + m + "</a></li>" + lbMonth.Text;
                    }
                }
                for (int i = System.DateTime.Now.Year - 2; i <= System.DateTime.Now.Year; i++)
                {
                    // The current year and the two before it, newest first, each with an RSS link
                    // that opens in a new window.
                    lbYear.Text = "<li><a href=\"content_list_year," + condition + i + ".aspx\">" + i + "</a> <a href=\"rss_year," + condition + i + ".aspx\" target=\"_blank\"><img src=\"images/xml.gif\" alt=\"\" /></a></li>" + lbYear.Text;
                }
            }
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
