/*
 * Stand-in for the FreeTextBox rich-text editor, which no package registry here serves: a
 * multi-line text box whose Text is what the admin typed (HTML included).
 */
namespace FreeTextBoxControls
{
	public class FreeTextBox : System.Web.UI.WebControls.TextBox
	{
		public FreeTextBox()
		{
			TextMode = System.Web.UI.WebControls.TextBoxMode.MultiLine;
		}
	}
}
