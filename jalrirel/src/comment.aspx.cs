/*
 * Public comment page for the post named by postID. Every request loads the post's title and
 * publish time, then builds a linked heading and the whole comment list as HTML in Literals. The
 * first GET also fills the reply title and any remembered name and URL from the CommentUser
 * cookie. Submitting stores the comment, can save the name and URL in that cookie, and redirects.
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
	using jalrirel.FrameWork.Providers;

	public class comment : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal lbTitle;
		protected System.Web.UI.WebControls.Literal lbTitle1;
		protected System.Web.UI.WebControls.Literal lbComment;
		protected System.Web.UI.WebControls.TextBox tbCommenter;
		protected System.Web.UI.WebControls.TextBox tbCommentUrl;
		protected System.Web.UI.WebControls.CheckBox cbRemember;
		protected System.Web.UI.WebControls.TextBox tbComment;
		protected System.Web.UI.WebControls.Button btnSubmit;
		protected System.Web.UI.WebControls.TextBox tbCommentTitle;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvTitle;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvComment;
		protected System.Web.UI.WebControls.Literal lbMoreComment;
		
		private int postID;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Prefixing "" turns a missing value into "", so Convert.ToInt32 throws
			// FormatException instead of returning 0; the id is read on every request because
			// btnSubmit_Click needs it.
			postID = Convert.ToInt32(""+Request.QueryString["postID"]);
			ContentViewProviders oProvider = DbFormater.Instance().GetContentView(this.postID);
			DateTime postTime = oProvider.PubTime;

			// The link has the form content,year,month,day,id.aspx with unpadded numbers, so month
			// 3, day 9 and id 42 end in ,3,9,42.aspx.
			lbTitle.Text = "<a href=\"content,"+postTime.Year +","+postTime.Month+","+ postTime.Day +","+ postID+".aspx\">" + oProvider.Title + "</a>";
			lbTitle1.Text = oProvider.Title;
			// Set only on the first GET, so a title the user edited survives a postback that fails
			// validation.
			if (! Page.IsPostBack)
				tbCommentTitle.Text = "Re:"+oProvider.Title;
			DataTable dt = DbProvider.Instance().GetComment(this.postID);
			
			lbComment.Text = "<ul>\n";
			if (dt.Rows.Count > 0)
			{
				// With three comments the heading becomes "Comments(3):" followed by the post
				// link.
				lbTitle.Text = "Comments(" + dt.Rows.Count +"):"+  lbTitle.Text;

				int i = 0;
				for(;i <dt.Rows.Count; i++)
				{
					string delText = "";
					// The Remove link to admin/delcomment.aspx appears only for authenticated
					// users, and declining its confirm dialog cancels the navigation.
					if (HttpContext.Current.User.Identity.IsAuthenticated)
						delText = "<a onclick=\"return confirm('are you sure?')\" href=\"admin/delcomment.aspx?commentid=" + dt.Rows[i]["CommentID"] + "\">Remove</a>";
					// A non-empty CommenterUrl makes the commenter's name a link that opens in a
					// new window; otherwise the name is plain text.
					if (dt.Rows[i]["CommenterUrl"].ToString() != "")
					lbComment.Text = lbComment.Text +
						"<li><h5>" + dt.Rows[i]["CommentTitle"].ToString() +
						"&nbsp;&nbsp;<a href=\"" + dt.Rows[i]["CommenterUrl"].ToString() + "\" target=\"_blank\">" + 
						dt.Rows[i]["Commenter"].ToString() + "</a>&nbsp;<span class=\"timefont\">(" + 
						dt.Rows[i]["PubTime"].ToString() + ")</span> " + delText + "</h5>" + 
						dt.Rows[i]["Comment"].ToString() + "</li>\n";
					else
						lbComment.Text = lbComment.Text +
							"<li><h5>" + dt.Rows[i]["CommentTitle"].ToString() + 
							"&nbsp;&nbsp;" +
							dt.Rows[i]["Commenter"].ToString() + 
							"&nbsp;<span class=\"timefont\">(" +
							dt.Rows[i]["PubTime"].ToString() + ")</span> " + delText + "</h5>" + 
							dt.Rows[i]["Comment"].ToString() + "</li>\n";
				}
			}
			else
				lbComment.Text += "<li>No comments posted yet.</li>";
	
			lbComment.Text = lbComment.Text + "</ul>";
			dt.Clear();
			dt.Dispose();
			dt.Clear();
			dt.Dispose();
			
			if (! Page.IsPostBack)
			{
				if (Request.Cookies["CommentUser"] != null)
				{
					HttpCookie cok = Request.Cookies["CommentUser"];
					tbCommenter.Text = cok.Values["Name"];
					tbCommentUrl.Text = cok.Values["Url"];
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
			this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnSubmit_Click(object sender, System.EventArgs e)
		{
			// The comment is stored only when every validator on the page has passed.
			if (Page.IsValid)
			{
				try 
				{
					DbProvider.Instance().AddComment(this.postID,
						Common.SafeFormat(this.tbCommentTitle.Text),
						Common.SafeFormatWithUrl(this.tbComment.Text),
						Common.SafeFormat(this.tbCommenter.Text),
						Common.CheckForUrl(this.tbCommentUrl.Text),
						Common.GetUserIpAddress(Context));
					
					//if remember user info, write into cookie
					if (this.cbRemember.Checked)
					{
						// Keeps the name and URL as typed for 30 days; Page_Load reads them back
						// on a later first GET.
						HttpCookie cok = new HttpCookie("CommentUser");
						cok.Values["Name"] = this.tbCommenter.Text ;
						cok.Values["Url"] = this.tbCommentUrl.Text;
						cok.Expires = DateTime.Now.AddDays(30.0);
						Response.Cookies.Add(cok);
					}
					// Redirecting after the insert sends the browser to
					// Comment,<postID>.aspx#bottom with a GET, so a refresh does not repost the
					// comment.
					Response.Redirect("Comment," + postID + ".aspx#bottom");
				}
				catch (System.Data.SqlClient.SqlException ex) 
				{
					// A database error is rethrown as a plain Exception carrying only its message.
					throw(new Exception(ex.Message));
				}
			}




		}
	}
}
