/*
 * Shows a warning with a caller-given header and message. The labels are filled only after
 * InitializeComponent has created them, and OK closes the form.
 */
using System;
using System.Windows.Forms;

namespace ShopToolsServerless.frmDialog
{
	public partial class frmWarningDialog : Form
	{
		#region Constructor
		public frmWarningDialog (string header, string message)
		{
			this.InitializeComponent();

			this.lblHeader.Text = header;
			this.lblMessage.Text = message;
		}
		#endregion


		#region Events

		private void btnOK_Click (object sender, EventArgs e)
		{
			this.Close();
		}
		#endregion

	}
}
