namespace ShopToolsServerless.frmDialog
{
	public partial class frmWarningDialog : global::System.Windows.Forms.Form
	{
		[global::System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try
			{
				if ((disposing && (this.components != null)))
				{
					this.components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		[global::System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.lblHeader = new global::System.Windows.Forms.Label();
			this.lblMessage = new global::System.Windows.Forms.Label();
			this.btnOK = new global::System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblHeader
			// 
			this.lblHeader.Font = new global::System.Drawing.Font("Tahoma", 14.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(222)));
			this.lblHeader.ForeColor = global::System.Drawing.Color.FromArgb(237, 109, 0);
			this.lblHeader.Location = new global::System.Drawing.Point(12, 9);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.Size = new global::System.Drawing.Size(376, 30);
			this.lblHeader.TabIndex = 0;
			this.lblHeader.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblMessage
			// 
			this.lblMessage.Font = new global::System.Drawing.Font("Tahoma", 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(222)));
			this.lblMessage.Location = new global::System.Drawing.Point(12, 45);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new global::System.Drawing.Size(376, 70);
			this.lblMessage.TabIndex = 1;
			this.lblMessage.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnOK
			// 
			this.btnOK.BackColor = global::System.Drawing.Color.White;
			this.btnOK.Cursor = global::System.Windows.Forms.Cursors.Hand;
			this.btnOK.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
			this.btnOK.Font = new global::System.Drawing.Font("Trebuchet MS", 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnOK.Location = new global::System.Drawing.Point(153, 122);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new global::System.Drawing.Size(94, 39);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = false;
			this.btnOK.Click += new global::System.EventHandler(this.btnOK_Click);
			// 
			// frmWarningDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = global::System.Drawing.Color.White;
			this.ClientSize = new global::System.Drawing.Size(400, 173);
			this.Controls.Add(this.lblHeader);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmWarningDialog";
			this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "WARNING";
			this.ResumeLayout(false);
		}

		private global::System.ComponentModel.IContainer components = null;
		internal global::System.Windows.Forms.Label lblHeader;
		internal global::System.Windows.Forms.Label lblMessage;
		internal global::System.Windows.Forms.Button btnOK;
	}
}
