/*
 * Lets a user look up a receipt number through the web API and then send a cancellation request
 * for it from a borderless window. Search sends the box text as receiptNo to
 * GetConsignmentForUnSOP, and only a 200 status enables the save button. Any edit to the box
 * disables save again, so save sends the number that was last searched. Save PUTs the branch, the
 * receipt number and isCutOff false to CancelSOPToCutOff; on 200 it shows the success label,
 * copies the number into lblLastCon and clears the box.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ShopToolsServerless.Helpers;
using ShopToolsServerless.Models;

namespace ShopToolsServerless.Views.frmMenu3
{
	public partial class frmUnSopShopByReceipt : Form
	{

		#region Variable

		/// <summary>
		/// Both values are read from MasterModel once, when the form is created; later changes
		/// there are not seen by this form.
		/// </summary>
		private string branchId = MasterModel.sBranchId;
		private string urlApi = MasterModel.sUrlApi;

		private APIHelper _apiHelp = new APIHelper();

		#endregion


		#region Constructor
		public frmUnSopShopByReceipt ()
		{
			this.InitializeComponent();

			this.btnSave.Enabled = false;
			this.lblScanned.Visible = false;
			// The designer leaves this label visible with placeholder text, so it is hidden until
			// a cancellation succeeds.
			this.lblLastCon.Visible = false;

		}
		#endregion


		#region Events

		private void btnSearch_Click (object sender, EventArgs e)
		{
			btnSave.Enabled = false;
			// Needs at least 11 characters; with the box's MaxLength of 20, accepted input is 11
			// to 20 characters, so "1234567890" is rejected.
			if (txtConsignment.Text.Length > 10) {
				if (FunctionHelper.CheckInternetConnection()) {
					Hashtable parameter = new Hashtable();
					parameter.Add("receiptNo", txtConsignment.Text);
					string apiRES = _apiHelp.WEBApiGet(urlApi, "Tool", "GetConsignmentForUnSOP", "", "", branchId, parameter);
					if (!string.IsNullOrEmpty(apiRES)) {
						JObject jRES = JObject.Parse(apiRES);
						string sCode = jRES["statusCode"].ToString();
						string statusDesc = jRES["statusDesc"].ToString();
						if ((sCode == "200")) {
							// Save stays disabled until a search returns status 200, and only for the
							// number in the box then.
							btnSave.Enabled = true;
						}
						else {
							DialogHelper.ShowDialog("WARRING", "ทำรายการไม่สำเร็จ", "กรุณาติดต่อเจ้าหน้าที่ " + "\r\n" + " Code:" + sCode + " | Desc:" + statusDesc);
						}
					}
					else {
						DialogHelper.ShowDialog("WARRING", "ทำรายการไม่สำเร็จ", "กรุณาติดต่อเจ้าหน้าที่ " + "\r\n" + " ไม่ได้รับการตอบกลับจาก Server");
					}
				}
				else {
					DialogHelper.ShowDialog("WARRING", "กรุณาตรวจสอบ", "Internet ไม่สามารถใช้งานได้");
				}
			}
			else {
				DialogHelper.ShowDialog("WARRING", "กรุณาตรวจสอบ", "กรุณากรอกเลขที่ใบเสร็จ");
			}
		}

		private void btnSave_Click (object sender, EventArgs e)
		{
			// isCutOff is always sent as false from this form.
			var cSop = new { branchId = branchId, receiptNo = txtConsignment.Text, isCutOff = false };
			string Request = JsonConvert.SerializeObject(cSop);
			string apiRES = _apiHelp.WEBApiPut(urlApi, "Tool", "CancelSOPToCutOff", "", "", Request);
			if (!string.IsNullOrEmpty(apiRES)) {
				JObject jRES = JObject.Parse(apiRES);
				string sCode = jRES["statusCode"].ToString();
				string statusDesc = jRES["statusDesc"].ToString();
				if ((sCode == "200")) {
					DialogHelper.ShowDialog("SUCCESS", "ทำรายการสำเร็จ", "ยกเลิกสแกนออกเรียบร้อย");
					lblScanned.Visible = true;
					lblLastCon.Text = txtConsignment.Text;
					lblLastCon.Visible = true;
					// Clearing the box fires TextChanged, which disables save, so the same receipt
					// cannot be sent again without a new search.
					txtConsignment.Text = "";
				}
				else {
					DialogHelper.ShowDialog("WARRING", "ทำรายการไม่สำเร็จ", "กรุณาติดต่อเจ้าหน้าที่ " + "\r\n" + " Code:" + sCode + " | Desc:" + statusDesc);
				}
			}
			else {
				DialogHelper.ShowDialog("WARRING", "ทำรายการไม่สำเร็จ", "กรุณาติดต่อเจ้าหน้าที่ " + "\r\n" + " ไม่ได้รับการตอบกลับจาก Server");
			}
		}

		private void txtConsignment_TextChanged (object sender, EventArgs e)
		{
			btnSave.Enabled = false;
		}

		private void btnCancel_Click (object sender, EventArgs e)
		{
			this.Close();
		}
		#endregion

	}
}
