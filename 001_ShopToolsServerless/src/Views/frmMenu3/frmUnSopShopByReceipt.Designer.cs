namespace ShopToolsServerless.Views.frmMenu3
{
	public partial class frmUnSopShopByReceipt : global::System.Windows.Forms.Form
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
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::ShopToolsServerless.Views.frmMenu3.frmUnSopShopByReceipt));
			this.Label5 = new global::System.Windows.Forms.Label();
			this.Label13 = new global::System.Windows.Forms.Label();
			this.Label4 = new global::System.Windows.Forms.Label();
			this.Label3 = new global::System.Windows.Forms.Label();
			this.btnCancel = new global::System.Windows.Forms.Button();
			this.lblLastCon = new global::System.Windows.Forms.Label();
			this.lblScanned = new global::System.Windows.Forms.Label();
			this.btnSave = new global::System.Windows.Forms.Button();
			this.lblReceiptNo = new global::System.Windows.Forms.Label();
			this.txtConsignment = new global::System.Windows.Forms.TextBox();
			this.Label2 = new global::System.Windows.Forms.Label();
			this.btnSearch = new global::System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Label5
			// 
			this.Label5.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
			this.Label5.Location = new global::System.Drawing.Point(498, 0);
			this.Label5.Name = "Label5";
			this.Label5.Size = new global::System.Drawing.Size(2, 220);
			this.Label5.TabIndex = 293;
			// 
			// Label13
			// 
			this.Label13.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
			this.Label13.Location = new global::System.Drawing.Point(0, 0);
			this.Label13.Name = "Label13";
			this.Label13.Size = new global::System.Drawing.Size(2, 220);
			this.Label13.TabIndex = 292;
			// 
			// Label4
			// 
			this.Label4.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
			this.Label4.Location = new global::System.Drawing.Point(0, 218);
			this.Label4.Name = "Label4";
			this.Label4.Size = new global::System.Drawing.Size(500, 2);
			this.Label4.TabIndex = 291;
			// 
			// Label3
			// 
			this.Label3.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
			this.Label3.Location = new global::System.Drawing.Point(0, 0);
			this.Label3.Name = "Label3";
			this.Label3.Size = new global::System.Drawing.Size(500, 2);
			this.Label3.TabIndex = 290;
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = global::System.Drawing.Color.White;
			this.btnCancel.Cursor = global::System.Windows.Forms.Cursors.Hand;
			this.btnCancel.FlatAppearance.BorderColor = global::System.Drawing.Color.DimGray;
			this.btnCancel.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Font = new global::System.Drawing.Font("Trebuchet MS", 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnCancel.ForeColor = global::System.Drawing.Color.Red;
			this.btnCancel.Location = new global::System.Drawing.Point(394, 122);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new global::System.Drawing.Size(94, 39);
			this.btnCancel.TabIndex = 289;
			this.btnCancel.Text = "⛔ ยกเลิก";
			this.btnCancel.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnCancel.UseVisualStyleBackColor = false;
			this.btnCancel.Click += new global::System.EventHandler(this.btnCancel_Click);
			// 
			// lblLastCon
			// 
			this.lblLastCon.BackColor = global::System.Drawing.Color.White;
			this.lblLastCon.Font = new global::System.Drawing.Font("Trebuchet MS", 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblLastCon.ForeColor = global::System.Drawing.Color.Green;
			this.lblLastCon.Location = new global::System.Drawing.Point(221, 54);
			this.lblLastCon.Name = "lblLastCon";
			this.lblLastCon.Size = new global::System.Drawing.Size(167, 22);
			this.lblLastCon.TabIndex = 288;
			this.lblLastCon.Text = "TEST000000001";
			this.lblLastCon.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
			// 
			// lblScanned
			// 
			this.lblScanned.AutoSize = true;
			this.lblScanned.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblScanned.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
			this.lblScanned.Font = new global::System.Drawing.Font("Tahoma", 21.75f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(222)));
			this.lblScanned.ForeColor = global::System.Drawing.Color.Green;
			this.lblScanned.Location = new global::System.Drawing.Point(12, 122);
			this.lblScanned.Name = "lblScanned";
			this.lblScanned.Size = new global::System.Drawing.Size(234, 37);
			this.lblScanned.TabIndex = 287;
			this.lblScanned.Text = "UNSOP SUCCESS";
			this.lblScanned.Visible = false;
			// 
			// btnSave
			// 
			this.btnSave.BackColor = global::System.Drawing.Color.White;
			this.btnSave.Cursor = global::System.Windows.Forms.Cursors.Hand;
			this.btnSave.Enabled = false;
			this.btnSave.FlatAppearance.BorderColor = global::System.Drawing.Color.FromArgb(64, 64, 64);
			this.btnSave.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
			this.btnSave.Font = new global::System.Drawing.Font("Trebuchet MS", 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSave.ForeColor = global::System.Drawing.Color.FromArgb(237, 109, 0);
			this.btnSave.Location = new global::System.Drawing.Point(294, 122);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new global::System.Drawing.Size(94, 39);
			this.btnSave.TabIndex = 286;
			this.btnSave.Text = "💾 UNSOP";
			this.btnSave.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnSave.UseVisualStyleBackColor = false;
			this.btnSave.Click += new global::System.EventHandler(this.btnSave_Click);
			// 
			// lblReceiptNo
			// 
			this.lblReceiptNo.AutoSize = true;
			this.lblReceiptNo.BackColor = global::System.Drawing.Color.White;
			this.lblReceiptNo.Font = new global::System.Drawing.Font("Trebuchet MS", 12f, global::System.Drawing.FontStyle.Underline, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblReceiptNo.ForeColor = global::System.Drawing.Color.Black;
			this.lblReceiptNo.Location = new global::System.Drawing.Point(12, 54);
			this.lblReceiptNo.Name = "lblReceiptNo";
			this.lblReceiptNo.Size = new global::System.Drawing.Size(131, 22);
			this.lblReceiptNo.TabIndex = 285;
			this.lblReceiptNo.Text = "กรอก Receipt No.";
			this.lblReceiptNo.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtConsignment
			// 
			this.txtConsignment.Font = new global::System.Drawing.Font("Calibri", 20.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtConsignment.Location = new global::System.Drawing.Point(14, 79);
			this.txtConsignment.MaxLength = 20;
			this.txtConsignment.Name = "txtConsignment";
			this.txtConsignment.Size = new global::System.Drawing.Size(374, 40);
			this.txtConsignment.TabIndex = 284;
			this.txtConsignment.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
			this.txtConsignment.TextChanged += new global::System.EventHandler(this.txtConsignment_TextChanged);
			// 
			// Label2
			// 
			this.Label2.BackColor = global::System.Drawing.Color.White;
			this.Label2.Font = new global::System.Drawing.Font("Trebuchet MS", 14.25f, global::System.Drawing.FontStyle.Underline, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Label2.ForeColor = global::System.Drawing.Color.FromArgb(237, 109, 0);
			this.Label2.Location = new global::System.Drawing.Point(247, 9);
			this.Label2.Name = "Label2";
			this.Label2.Size = new global::System.Drawing.Size(245, 24);
			this.Label2.TabIndex = 282;
			this.Label2.Text = "UNSOP (ยกเลิกนำส่ง คลัง/รถเต็ม)";
			this.Label2.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
			// 
			// btnSearch
			// 
			this.btnSearch.BackColor = global::System.Drawing.Color.White;
			this.btnSearch.Cursor = global::System.Windows.Forms.Cursors.Hand;
			this.btnSearch.FlatAppearance.BorderColor = global::System.Drawing.Color.FromArgb(64, 64, 64);
			this.btnSearch.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
			this.btnSearch.Font = new global::System.Drawing.Font("Trebuchet MS", 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSearch.ForeColor = global::System.Drawing.Color.FromArgb(237, 109, 0);
			this.btnSearch.Location = new global::System.Drawing.Point(394, 79);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new global::System.Drawing.Size(94, 40);
			this.btnSearch.TabIndex = 294;
			this.btnSearch.Text = "🔍 ค้นหา";
			this.btnSearch.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnSearch.UseVisualStyleBackColor = false;
			this.btnSearch.Click += new global::System.EventHandler(this.btnSearch_Click);
			// 
			// frmUnSopShopByReceipt
			// 
			this.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = global::System.Drawing.Color.White;
			this.ClientSize = new global::System.Drawing.Size(500, 220);
			this.Controls.Add(this.btnSearch);
			this.Controls.Add(this.Label5);
			this.Controls.Add(this.Label13);
			this.Controls.Add(this.Label4);
			this.Controls.Add(this.Label3);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblLastCon);
			this.Controls.Add(this.lblScanned);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.lblReceiptNo);
			this.Controls.Add(this.txtConsignment);
			this.Controls.Add(this.Label2);
			this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((global::System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmUnSopShopByReceipt";
			this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "frmUnSopShopByReceipt";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private global::System.ComponentModel.IContainer components = null;
		internal global::System.Windows.Forms.Label Label5;
		internal global::System.Windows.Forms.Label Label13;
		internal global::System.Windows.Forms.Label Label4;
		internal global::System.Windows.Forms.Label Label3;
		internal global::System.Windows.Forms.Button btnCancel;
		internal global::System.Windows.Forms.Label lblLastCon;
		internal global::System.Windows.Forms.Label lblScanned;
		internal global::System.Windows.Forms.Button btnSave;
		internal global::System.Windows.Forms.Label lblReceiptNo;
		internal global::System.Windows.Forms.TextBox txtConsignment;
		internal global::System.Windows.Forms.Label Label2;
		internal global::System.Windows.Forms.Button btnSearch;
	}
}
