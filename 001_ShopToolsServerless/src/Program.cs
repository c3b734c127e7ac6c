using System;
using System.Windows.Forms;
using ShopToolsServerless.Models;
using ShopToolsServerless.Views.frmMenu3;

namespace ShopToolsServerless
{
	static class Program
	{
		/// <summary>
		/// The updater starts the app with the branch as the first argument and the user login as
		/// the second.
		/// </summary>
		[STAThread]
		static void Main (string[] args)
		{
			if (args.Length != 0) {
				MasterModel.sBranchId = args[0];
			}
			log4net.Config.XmlConfigurator.Configure();

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new frmUnSopShopByReceipt());
		}
	}
}
