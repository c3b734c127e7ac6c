/*
 * Shows a modal warning or success dialog chosen by a case-insensitive type string, and blocks
 * until the user closes it.
 */
using System;

using System.Windows.Forms;
using ShopToolsServerless.frmDialog;

namespace ShopToolsServerless.Helpers
{
    class DialogHelper
    {
        public static void ShowDialog(string dialogType, string header, string message)
        {
            // Calling ToUpper on a null dialogType throws. Any type other than "WARRING" or
            // "SUCCESS" shows nothing.
            switch (dialogType.ToUpper())
            {
                case "WARRING":
                    frmWarningDialog wDialog = new frmWarningDialog(header,message);
                    wDialog.ShowDialog();
                    break;
                case "SUCCESS":
                    frmSuccessDialog sDialog = new frmSuccessDialog(header, message);
                    sDialog.ShowDialog();
                    break;
                default:
                    break;
            }
           
        }
    }
}
