/*
 * Serves an RSS 2.0 feed of up to 15 content rows, filtered by the bigtypeid and smalltypeid query
 * values. Page_Load stores the query values in fields and picks one of three GetContentList calls.
 * It passes the table to GetRSS, which reads the same fields to pick the channel title and builds
 * the XML in memory. The feed is written only when the table has rows.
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
	///		rss 的摘要说明。
	/// </summary>
	public class rss : System.Web.UI.Page
	{
		/// <summary>
		/// Raw query-string values, set by Page_Load before GetRSS reads them; each is null when
		/// its parameter is absent.
		/// </summary>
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
			// Both exactly "0" lists all content. A missing, empty or "0" smalltypeid filters by
			// main category. Any other smalltypeid filters by subcategory alone, passing 0 for the
			// main one. With neither parameter the second branch runs, and Convert.ToInt32(null)
			// gives 0, the same call as the first branch.
			if(bigTypeID == "0" && smallTypeID == "0")
				dt = DbProvider.Instance().GetContentList(0,0,15);
			else if (smallTypeID == null || smallTypeID == "" || smallTypeID == "0")
				dt = DbProvider.Instance().GetContentList(Convert.ToInt32(bigTypeID),0,15);
			else
				dt = DbProvider.Instance().GetContentList(0,Convert.ToInt32(smallTypeID),15);

			if(dt != null && dt.Rows.Count > 0)
			{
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

				// The main-category title is used when smalltypeid is "0" or absent, as in Page_Load.
				if(bigTypeID != "0" && bigTypeID != "" && bigTypeID != null && (smallTypeID == null || smallTypeID == "" || smallTypeID == "0"))
				{
					// Rows[0] assumes the id exists; an unknown id throws
					// IndexOutOfRangeException, which leaves through the catch below.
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
				Tw.WriteElementString("description","Top 15 " + typeName + " Updates");
				Tw.WriteElementString("generator","1.0");
                  

				int nCount; 
				int iLen;
				string sUrlPath ;

				// 当前项的个数
				nCount = dt.Rows.Count;
				// 取得当前网址，并取得该网址所在目录的名称
				iLen = Context.Request.Url.ToString().LastIndexOf("/");
				// For a request URL ending in "/blog/rss.aspx?bigtypeid=2", this keeps everything
				// before "/rss.aspx", so item links resolve beside the feed page.
				sUrlPath = Context.Request.Url.ToString().Substring(0, iLen);

				for(int i=0;i<nCount;i++)
				{
					System.Data.DataRow objRow = dt.Rows[i];
					Tw.WriteStartElement("item");
					// The direct string cast throws on a DBNull Title, while intro goes through
					// ToString and becomes an empty string.
					Tw.WriteElementString("title",(string)objRow["Title"]);
					Tw.WriteElementString("link", sUrlPath + "/" + UrlFormat.ContentUrl((System.DateTime)objRow["pubtime"],(int)objRow["postid"]));
					// pubDate is in the RFC 822 form that RSS asks for, in GMT.
					Tw.WriteElementString("pubDate", ((System.DateTime)objRow["pubtime"]).ToUniversalTime().ToString("r"));
					Tw.WriteElementString("description", objRow["intro"].ToString());
					Tw.WriteEndElement();
				}

				Tw.WriteEndElement();
				Tw.WriteEndElement();
				Tw.Flush();
				Tw.Close();
				writeStream.Close();
				
				// StringWriter keeps its text after Close, so ToString still returns the finished
				// document.
				return writeStream.ToString();
			}
			catch(Exception e)
			{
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
