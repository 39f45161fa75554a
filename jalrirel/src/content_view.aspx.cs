/*
 * Shows one post chosen by the postID query value and, when the post allows comments, its recent
 * comments and a comment form. Page_Load fills the post fields from DbFormater and writes the
 * comments as an HTML list into a literal. On the first request it also fills in the form title,
 * plus the name and URL from the CommentUser cookie. btnSubmit_Click stores a new comment, can
 * keep the name and URL in that cookie for thirty days, and redirects back to the post.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using jalrirel.FrameWork;
using jalrirel.FrameWork.DB;
using jalrirel.FrameWork.Providers;

namespace jalrirel
{
	public class content_view : System.Web.UI.Page
	{

		protected System.Web.UI.WebControls.Literal lbContent;
		protected System.Web.UI.WebControls.Literal lbPubTime;
		protected System.Web.UI.WebControls.Literal lbViewCount;
		protected System.Web.UI.WebControls.Literal lbTitle;
		protected System.Web.UI.WebControls.Literal lbTitle1;
		protected System.Web.UI.WebControls.Literal lbComment;
		protected System.Web.UI.WebControls.Literal lbMoreComment;
		protected System.Web.UI.WebControls.TextBox tbCommenter;
		protected System.Web.UI.WebControls.TextBox tbCommentUrl;
		protected System.Web.UI.WebControls.CheckBox cbRemember;
		protected System.Web.UI.WebControls.TextBox tbComment;
		protected System.Web.UI.WebControls.Button btnSubmit;
		protected System.Web.UI.WebControls.TextBox tbCommentTitle;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvTitle;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvComment;
		protected System.Web.UI.WebControls.Panel PanelComment;

		/// <summary>
		/// Set on every request in Page_Load, which ASP.NET runs before the submit click handler
		/// that reads it.
		/// </summary>
		int postID;

		private void Page_Load(object sender, System.EventArgs e)
		{
			postID = Convert.ToInt32("" + Request.QueryString["postID"]);

			ContentViewProviders provider = DbFormater.Instance().GetContentView(postID);
			lbTitle.Text = provider.Title;
			lbTitle1.Text = provider.Title;
			lbContent.Text = provider.Content;
			// Two-digit year, then 24-hour time.
			lbPubTime.Text = provider.PubTime.ToString("yy/MM/dd HH:mm");
			lbViewCount.Text = provider.ViewCount.ToString();

			if (provider.AllowComment)
			{
				// Filled only on the first request, so a title the visitor edited survives the
				// postback.
				if (!Page.IsPostBack)
					tbCommentTitle.Text = "Re:" + provider.Title;
				// Links to comment,postID.aspx, which Global rewrites to comment.aspx with a
				// postID query value. The comment count is shown in bold.
				lbMoreComment.Text = "<ul><li><a href=\"comment,"+provider.PostID+".aspx\">More Comments(<strong>"+provider.CommentCount+"</strong>)</a></li></ul>";
				DataTable CommentTable = DbProvider.Instance().GetCommentTop5(postID);
				lbComment.Text = "<ul>\n";
				if (CommentTable.Rows.Count > 0)
				{
					for(int i=0;i<CommentTable.Rows.Count;i++)
					{
						string deletestr = "";
						// Signed-in users get a Remove link on each comment; it asks for
						// confirmation before opening the admin delete page for that CommentID.
						if (HttpContext.Current.User.Identity.IsAuthenticated)
							deletestr = "<a onclick=\"return confirm('are you sure?')\" href=\"admin/delcomment.aspx?commentid=" + CommentTable.Rows[i]["CommentID"] +"\">Remove</a>";

						// When a commenter URL is present, the name becomes a link that opens in a
						// new window; otherwise the name is plain text.
						if (CommentTable.Rows[i]["CommenterUrl"].ToString() != "")
						{
							lbComment.Text += "<li><h5>"+CommentTable.Rows[i]["CommentTitle"] + "&nbsp;&nbsp;<a href=\"" + CommentTable.Rows[i]["CommenterUrl"] + "\" target=\"_blank\">"+ CommentTable.Rows[i]["Commenter"] +"</a>&nbsp;<span class=\"timefont\">("+ CommentTable.Rows[i]["PubTime"]+")</span> " + deletestr + "</h5>" + CommentTable.Rows[i]["Comment"] + "</li>\n";
						}
						else
						{
							lbComment.Text += "<li><h5>"+CommentTable.Rows[i]["CommentTitle"] + "&nbsp;&nbsp;" + CommentTable.Rows[i]["Commenter"] +"&nbsp;<span class=\"timefont\">("+ CommentTable.Rows[i]["PubTime"]+")</span> " + deletestr + "</h5>" + CommentTable.Rows[i]["Comment"] + "</li>\n";
						}
					}
				}
				else
				{
					lbComment.Text += "<li>No comments posted yet.</li>";
				}
				lbComment.Text += "</ul>";
                CommentTable.Clear();
                CommentTable.Dispose();

                CommentTable.Clear();
                CommentTable.Dispose();
				
				if (!Page.IsPostBack)
				{
					// Only on the first load, so values typed before a postback are not
					// overwritten from the cookie.
					HttpCookie cook = Request.Cookies["CommentUser"];
					if (cook!= null)
					{
						tbCommenter.Text = cook.Values["Name"];
						tbCommentUrl.Text = cook.Values["Url"];
					}
				}
			}
			else
			{
				PanelComment.Visible = false;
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
			this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void btnSubmit_Click(object sender, EventArgs e)
		{
			// Nothing is saved when a validator on the page has failed.
			if (Page.IsValid)
			{
				try
				{
					DbProvider.Instance().AddComment(postID,Common.SafeFormat(tbCommentTitle.Text), jalrirel.FrameWork.Common.SafeFormatWithUrl(tbComment.Text), Common.SafeFormat(tbCommenter.Text), jalrirel.FrameWork.Common.CheckForUrl(tbCommentUrl.Text), Common.GetUserIpAddress(Context));

					if (cbRemember.Checked)
					{
						HttpCookie cook = new HttpCookie("CommentUser");
						cook.Values["Name"] = tbCommenter.Text;
						cook.Values["Url"] = tbCommentUrl.Text;
						cook.Expires = DateTime.Now.AddDays(30);
						Response.Cookies.Add(cook);
					}

					// The "Content" link name matches Global's "content" rule regardless of case.
					// Year, Month and Day are copied from the current query, which that rule
					// supplies when the post was opened through a content link.
					Response.Redirect("Content," + Request.QueryString["Year"] + "," + Request.QueryString["Month"] + "," + Request.QueryString["Day"] + "," + postID + ".aspx#bottom");
				}
				catch (System.Data.SqlClient.SqlException ex)
				{
					// Database errors are rethrown as a plain Exception that carries only the
					// message, which the error page can then show.
					throw(new Exception(ex.Message));
				}
			}
		}
	}
}
