/*
 * Serves an RSS 2.0 feed of the content posted in one month, chosen by the postyear and postmonth
 * query values and filtered by main category or subcategory. Page_Load fills the fields and picks
 * one of three GetContentListByMonth calls. GetRSS then reuses the fields to pick the channel
 * title and put the year and month into the description. Output is written only for a non-empty
 * result.
 */
namespace jalrirel
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using jalrirel.FrameWork;
	using jalrirel.FrameWork.DB;

	/// <summary>
	///		rss_month 的摘要说明。
	/// </summary>
	public class rss_month : System.Web.UI.Page
	{
		string bigTypeID;
		string smallTypeID;
		string postYear;
		string postMonth;

		private void Page_Load(object sender, System.EventArgs e)
		{
			bigTypeID = Request.QueryString["bigtypeid"];
			smallTypeID = Request.QueryString["smalltypeid"];
			postYear = Request.QueryString["postyear"];
			postMonth = Request.QueryString["postmonth"];
			DataTable dt;
			// Same three-way choice as the category feed; postyear and postmonth are converted in
			// every branch, so a non-numeric value throws FormatException and a missing one
			// becomes 0.
			if(bigTypeID == "0" && smallTypeID == "0")
				dt = DbProvider.Instance().GetContentListByMonth(0,0,Convert.ToInt32(postYear),Convert.ToInt32(postMonth));
			else if (smallTypeID == null || smallTypeID == "" || smallTypeID == "0")
				dt = DbProvider.Instance().GetContentListByMonth(Convert.ToInt32(bigTypeID),0,Convert.ToInt32(postYear),Convert.ToInt32(postMonth));
			else
				dt = DbProvider.Instance().GetContentListByMonth(0,Convert.ToInt32(smallTypeID),Convert.ToInt32(postYear),Convert.ToInt32(postMonth));

			if(dt != null && dt.Rows.Count > 0)
			{
				// Content type and UTF-8 encoding are set only on this path; an empty month writes
				// nothing from this code.
				string rt = GetRSS(dt);
				Response.ContentEncoding = System.Text.Encoding.UTF8;
				Response.ContentType = "text/xml";
				Response.Write(rt);
			}
			dt.Clear();
			dt.Dispose();
		}

		#region 生成 RSS
		private String GetRSS(System.Data.DataTable dt)
		{
			try
			{
				string typeName;
				/*
				 * 如果是大分类，取大分类名称
				 * 如果是小分类，取小分类名称
				 * 如果为0，即为All，取"All"
				 */
				DataTable bigInfo;
				DataTable smallInfo;

				// The main-category name is used when smalltypeid is "0" or absent, as in Page_Load.
				if(bigTypeID != "0" && bigTypeID != "" && bigTypeID != null && (smallTypeID == null || smallTypeID == "" || smallTypeID == "0"))
				{
					// The lookup must return at least one row, since Rows[0] is read without a
					// check.
					bigInfo = DbProvider.Instance().GetBigTypeInfo(Convert.ToInt32(bigTypeID));
					typeName = bigInfo.Rows[0]["bigtypename"].ToString();
					bigInfo.Clear();
					bigInfo.Dispose();
				}
				else if (smallTypeID != "0" && smallTypeID != "" && smallTypeID != null)
				{
					smallInfo = DbProvider.Instance().GetSmallTypeInfo(Convert.ToInt32(smallTypeID));
					typeName = smallInfo.Rows[0]["smalltypename"].ToString();
					smallInfo.Clear();
					smallInfo.Dispose();
				}
				else
					typeName = "All ";

				System.IO.StringWriter writeStream = new System.IO.StringWriter();
				System.Xml.XmlTextWriter Tw = new System.Xml.XmlTextWriter(writeStream);
				Tw.WriteStartElement("rss");
				Tw.WriteAttributeString("version", "2.0");
				Tw.WriteStartElement("channel");
				Tw.WriteElementString("title", typeName);
				Tw.WriteElementString("link",Context.Request.Url.ToString());
				// The raw query strings are used here, not the converted numbers, so postmonth=05
				// shows as "05" even though the query received 5.
				Tw.WriteElementString("description",typeName + " Updates In " + postYear + "/" + postMonth);
				Tw.WriteElementString("generator","1.0");
                  

				int nCount; 
				int iLen;
				string sUrlPath ;

				// 当前项的个数
				nCount = dt.Rows.Count;
				// 取得当前网址，并取得该网址所在目录的名称
				iLen = Context.Request.Url.ToString().LastIndexOf("/");
				// Cuts the request URL at its last slash to get the directory that item links are
				// built from.
				sUrlPath = Context.Request.Url.ToString().Substring(0, iLen);

				for(int i=0;i<nCount;i++)
				{
					System.Data.DataRow objRow = dt.Rows[i];
					Tw.WriteStartElement("item");
					Tw.WriteElementString("title",(string)objRow["Title"]);
					Tw.WriteElementString("link", sUrlPath + "/" + UrlFormat.ContentUrl((System.DateTime)objRow["pubtime"],(int)objRow["postid"]));
					Tw.WriteElementString("pubDate", ((System.DateTime)objRow["pubtime"]).ToUniversalTime().ToString("r"));
					// ToString turns a DBNull intro into an empty description rather than
					// throwing.
					Tw.WriteElementString("description", objRow["intro"].ToString());
					Tw.WriteEndElement();
				}
				// The first call closes channel, the second closes rss; the flush follows so the
				// StringWriter holds the complete document.
				Tw.WriteEndElement();
				Tw.WriteEndElement();
				Tw.Flush();
				Tw.Close();
				writeStream.Close();
				
				return writeStream.ToString();
			}
			catch(Exception e)
			{
				// Exceptions are rethrown to Page_Load, which does not catch them.
				throw e;
			}
		}
		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Page_Load is already attached by InitializeComponent and runs when the Load event
			// fires later.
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
