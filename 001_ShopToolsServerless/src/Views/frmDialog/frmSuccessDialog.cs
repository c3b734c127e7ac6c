namespace ShopToolsServerless.frmDialog
{
	/// <summary>
	/// The warning dialog's layout, with the header in green.
	/// </summary>
	public class frmSuccessDialog : frmWarningDialog
	{
		#region Constructor
		public frmSuccessDialog (string header, string message) : base(header, message)
		{
			this.lblHeader.ForeColor = global::System.Drawing.Color.Green;
			this.Name = "frmSuccessDialog";
			this.Text = "SUCCESS";
		}
		#endregion
	}
}
