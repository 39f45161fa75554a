/*
 * Admin form that edits the content item named by the postID query value. The first GET loads the
 * stored row into the type dropdowns, text fields and checkboxes, and a big-type change refills
 * the small types. The submit sends every value with postID to DbProvider.ModifyContent and
 * returns to list.aspx.
 */
namespace jalrirel.admin
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using jalrirel.FrameWork.DB;

	public class modify : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList ddBigType;
		protected System.Web.UI.WebControls.DropDownList ddSmallType;
		protected System.Web.UI.WebControls.TextBox tbTitle;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox tbIntro;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.CheckBox chkAllowShow;
		protected System.Web.UI.WebControls.CheckBox chkAllowComment;
		protected System.Web.UI.WebControls.Button Button1;
		protected FreeTextBoxControls.FreeTextBox ftbContent;
		
		private int postID;

		private void Page_Load(object sender, System.EventArgs e)
		{
			
			// Set on every request because Button1_Click runs after Page_Load on the postback and
			// needs it; a missing value becomes 0.
			postID = Convert.ToInt32(Request.QueryString["postID"]);
			if (!Page.IsPostBack)
			{
				//Primitively Get Content	
				DataTable dt = DbProvider.Instance().GetModifyContent(postID);
				// No row means no such item; Response.Redirect ends the request here, so the
				// Rows[0] reads below never run on an empty table.
				if (dt.Rows.Count == 0) Response.Redirect("list.aspx");
				//Get BigTypeList,Bind to DropDownList
				DataTable dtbigtype = DbProvider.Instance().GetBigTypeList();
				ddBigType.DataSource = dtbigtype;
				ddBigType.DataTextField = "bigtypename";
				ddBigType.DataValueField = "bigtypeid";
				// The stored big type is assigned before DataBind so the bound list opens on it.
				ddBigType.SelectedValue = dt.Rows[0]["bigtypeid"].ToString();

				ddBigType.DataBind();
				dtbigtype.Clear();
				dtbigtype.Dispose();
				
				//The first time init the page,Get SmallTypeList,Bind to DropDownList
				DataTable dtsmalltype = DbProvider.Instance().GetSmallTypeList(Convert.ToInt32(ddBigType.SelectedValue));
				// After that bind, SelectedValue is the item's own big type: a row with bigtypeid
				// 3 and smalltypeid 12 loads the small types of 3 and selects 12.
				ddSmallType.DataSource = dtsmalltype;
				ddSmallType.DataTextField = "smalltypename";
				ddSmallType.DataValueField = "smalltypeid";
				ddSmallType.SelectedValue = dt.Rows[0]["smalltypeid"].ToString();
				ddSmallType.DataBind();
				dtsmalltype.Clear();
				dtsmalltype.Dispose();


				//Bind Content	
				tbTitle.Text = dt.Rows[0]["title"].ToString();
				tbIntro.Text = dt.Rows[0]["intro"].ToString();
				ftbContent.Text  = dt.Rows[0]["content"].ToString();
				// Both flag columns go through Convert.ToBoolean, so they must hold values it
				// accepts, such as a bit column.
				chkAllowShow.Checked = Convert.ToBoolean(dt.Rows[0]["AllowShow"]);
				chkAllowComment.Checked = Convert.ToBoolean(dt.Rows[0]["AllowComment"]);

				dt.Clear();
				dt.Dispose();
				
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
			this.ddBigType.SelectedIndexChanged += new System.EventHandler(this.ddBigType_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Runs on a postback after Page_Load, so the small types always match the big type that
		/// will be submitted.
		/// </summary>
		private void ddBigType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//re-Get SmallTypeList,Bind to DropDownList
			DataTable dtsmalltype = DbProvider.Instance().GetSmallTypeList(Convert.ToInt32(ddBigType.SelectedValue));
			ddSmallType.DataSource = dtsmalltype;
			ddSmallType.DataTextField = "smalltypename";
			ddSmallType.DataValueField = "smalltypeid";
			ddSmallType.DataBind();
			dtsmalltype.Clear();
			dtsmalltype.Dispose();
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{


				DbProvider.Instance().ModifyContent(this.postID,
												 Convert.ToInt32(ddBigType.SelectedValue),
												 Convert.ToInt32(ddSmallType.SelectedValue),
												 tbTitle.Text,
												 tbIntro.Text,
												 ftbContent.Text,
												 chkAllowShow.Checked,
												 chkAllowComment.Checked);

			Response.Redirect("list.aspx");
		}
	}
}
