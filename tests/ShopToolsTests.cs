/*
 * Drives the ShopToolsServerless unsop-by-receipt screen, the program's startup and the master
 * data lookup against a local API process that all tests of the class share. It also checks the
 * ini reader, the log file, masking, the HTTP post helper and the JSON check. Screen tests set the
 * static MasterModel.sBranchId before building a screen. Each click runs inside a DialogCloser,
 * and the dialog texts it reports in Seen are what the asserts compare. Tests that change a static
 * MasterModel value restore it in a finally block, because the other tests read the same statics.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ShopToolsServerless.Extensions;
using ShopToolsServerless.Functions;
using ShopToolsServerless.Helpers;
using ShopToolsServerless.Log;
using ShopToolsServerless.Models;
using ShopToolsServerless.Views.frmMenu3;
using Xunit;

namespace ShopTools.Tests
{
    /// <summary>
    /// Starts the API stand-in where App.config's ApiUrl points, for the tests of ShopToolsServerless.
    /// </summary>
    public sealed class ShopApiFixture : IDisposable
    {
        /// <summary>
        /// The port comes from the Uri of MasterModel.sUrlApi, so the process listens where the app
        /// will send its requests. A URL written without a port gives the scheme's default, for
        /// example 80 for http.
        /// </summary>
        private readonly StubProcess api = new StubProcess("shop_api.py", "", new Uri(MasterModel.sUrlApi).Port);

        /// <summary>
        /// xUnit disposes a class fixture once, after every test of ShopToolsTests has run, so the
        /// API process lives across all of them and keeps its data between tests.
        /// </summary>
        public void Dispose()
        {
            api.Dispose();
        }
    }

    /// <summary>
    /// IClassFixture makes xUnit build one ShopApiFixture and start the API before the first test
    /// of this class.
    /// </summary>
    public class ShopToolsTests : IClassFixture<ShopApiFixture>
    {
        /// <summary>
        /// Returns the dialog texts collected while the closer was alive, so an empty array means
        /// the click raised no dialog. The array is copied before the closer is disposed.
        /// </summary>
        private static string[] Click(Button button)
        {
            using (DialogCloser closer = new DialogCloser())
            {
                button.PerformClick();
                return closer.Seen.ToArray();
            }
        }

        /// <summary>
        /// The branch goes into the static MasterModel.sBranchId before the screen is constructed,
        /// so anything the screen reads then or on later clicks sees it. Show is needed because
        /// PerformClick raises Click only on a button that can be selected, which requires a
        /// visible form.
        /// </summary>
        private static frmUnSopShopByReceipt ShowScreen(string branchId)
        {
            MasterModel.sBranchId = branchId;
            frmUnSopShopByReceipt screen = new frmUnSopShopByReceipt();
            screen.Show();
            return screen;
        }

        [Fact]
        public void Program_StartsTheUnsopScreenForTheBranchOfItsFirstArgument()
        {
            string shown = null;
            // A WinForms timer ticks only while a message loop is pumping on this thread, so its
            // ticks land while the entry point is running. Closing the screen from the tick is
            // what lets the Invoke call finish.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.OfType<frmUnSopShopByReceipt>().ToList())
                {
                    shown = form.Name + " " + MasterModel.sBranchId;
                    form.Close();
                }
            };
            timer.Start();
            // Arguments are given as the updater passes them, branch first and user second. The
            // expected text checks that the first argument ended up in MasterModel.sBranchId.
            typeof(frmUnSopShopByReceipt).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "B002", "someuser" } });
            // Disposing the timer stops it, so it cannot close screens opened by later tests.
            timer.Dispose();

            Assert.Equal("frmUnSopShopByReceipt B002", shown);
        }

        [Fact]
        public void Search_EnablesUnsopOnlyForAScannedOutReceiptOfTheBranch()
        {
            using (frmUnSopShopByReceipt screen = ShowScreen("B001"))
            {
                // The server answers this partial number with the warning dialog. Each collected
                // entry reads as form name, header, message and button text, joined by " | ".
                screen.txtConsignment.Text = "RB00120261";
                Assert.Equal(new[] { "frmWarningDialog: กรุณาตรวจสอบ | กรุณากรอกเลขที่ใบเสร็จ | OK" }, Click(screen.btnSearch));

                // This number has the full layout but starts with RB002, and the server refuses it
                // for branch B001 with a 404 whose code and description appear in the dialog.
                screen.txtConsignment.Text = "RB00220261215001";
                Assert.Contains("Code:404 | Desc:Receipt not found for this branch", Click(screen.btnSearch).Single());
                Assert.False(screen.btnSave.Enabled);

                screen.txtConsignment.Text = "RB00120261215001";
                // No dialog together with an enabled Save means the search found a receipt of this
                // branch that can be unsopped.
                Assert.Empty(Click(screen.btnSearch));
                Assert.True(screen.btnSave.Enabled);

                screen.txtConsignment.Text = "RB00120261215009";
                // Changing the text alone, without a search, already disables Save, so Save is not
                // left enabled for a number that was not looked up.
                Assert.False(screen.btnSave.Enabled);
            }
        }

        [Fact]
        public void Search_WarnsWhenTheServerDoesNotAnswer()
        {
            string url = MasterModel.sUrlApi;
            // The static URL is pointed at a loopback port the fixture does not use. The finally
            // block restores it so the other tests keep reaching the fixture's API.
            MasterModel.sUrlApi = "http://127.0.0.1:9";
            try
            {
                using (frmUnSopShopByReceipt screen = ShowScreen("B001"))
                {
                    screen.txtConsignment.Text = "RB00120261215001";
                    // The failed request yields exactly one dialog carrying the no-response text,
                    // and Save stays disabled.
                    Assert.Contains("ไม่ได้รับการตอบกลับจาก Server", Click(screen.btnSearch).Single());
                    Assert.False(screen.btnSave.Enabled);
                }
            }
            finally
            {
                MasterModel.sUrlApi = url;
            }
        }

        [Fact]
        public void Unsop_CancelsTheScanOutOnceAndClearsTheBox()
        {
            using (frmUnSopShopByReceipt screen = ShowScreen("B001"))
            using (frmUnSopShopByReceipt other = ShowScreen("B001"))
            {
                // Both screens search the same receipt before either one saves. Both therefore
                // start with Save enabled, and the second save meets a receipt the first has
                // already changed.
                screen.txtConsignment.Text = other.txtConsignment.Text = "RB00120261215002";
                Assert.Empty(Click(screen.btnSearch));
                Assert.Empty(Click(other.btnSearch));

                Assert.Equal(new[] { "frmSuccessDialog: ทำรายการสำเร็จ | ยกเลิกสแกนออกเรียบร้อย | OK" }, Click(screen.btnSave));
                // After a successful save the screen shows lblScanned and copies the number into
                // lblLastCon. It also empties the box and disables Save until the next search.
                Assert.True(screen.lblScanned.Visible);
                Assert.Equal("RB00120261215002", screen.lblLastCon.Text);
                Assert.Equal("", screen.txtConsignment.Text);
                Assert.False(screen.btnSave.Enabled);

                // The server answers 409 both to the second cancel and to a fresh search of the
                // same receipt, so a receipt can be cancelled only once. The second screen then
                // keeps Save disabled.
                Assert.Contains("Code:409", Click(other.btnSave).Single());
                Assert.Contains("Code:409", Click(other.btnSearch).Single());
                Assert.False(other.btnSave.Enabled);
            }
        }

        [Fact]
        public void Cancel_ClosesTheScreen()
        {
            frmUnSopShopByReceipt screen = ShowScreen("B001");
            // Closing a form that was shown with Show disposes it, which is what IsDisposed
            // confirms.
            screen.btnCancel.PerformClick();
            Assert.True(screen.IsDisposed);
        }

        [Fact]
        public void GetMasterData_ReturnsTheBranchProfileForTheAppOfConfigIni()
        {
            // MasterModel.appId must already hold SHOPTOOLS from the configuration before the
            // lookup. The profile returned for B001 carries that branch's company name.
            Assert.Equal("SHOPTOOLS", MasterModel.appId);
            MasterModel.sBranchId = "B001";
            Assert.Equal("Shop B001 Co., Ltd.", new Master().GetMasterData().profile.taxinvoiceCompanyName);

            string appKey = MasterModel.appKey;
            // A wrong appKey makes the lookup return an object whose profile is null, rather than
            // throwing. The key is restored so later lookups still authenticate.
            MasterModel.appKey = "WRONG";
            try
            {
                Assert.Null(new Master().GetMasterData().profile);
            }
            finally
            {
                MasterModel.appKey = appKey;
            }
        }

        [Fact]
        public void IniHelper_FindsSectionAndKeyInAnyCaseAndGivesEmptyForWhatIsMissing()
        {
            // The lookup must succeed whatever case the section and key are written in. A key
            // absent from its section reads as the empty string, not null.
            Assert.Equal("ReceiptPrinter", IniHelper.ReadIniString("printer", "RECEIPT"));
            Assert.Equal("", IniHelper.ReadIniString("PRINTER", "Label"));
        }

        [Fact]
        public void FileLogService_WritesMaskedMessagesToTheFileOfAppConfig()
        {
            // Calling Configure with no arguments loads the log4net settings from the test host's
            // application config. Those settings decide the file that GetLogFileName reports.
            log4net.Config.XmlConfigurator.Configure();
            ILogService log = new FileLogService(typeof(ShopToolsTests));
            string file = log.GetLogFileName();
            Assert.EndsWith(Path.Combine("Logs", "ShopToolsServerless.log"), file);

            // A fresh GUID marks this run's lines, so entries already in the shared log file are
            // filtered out and exactly two lines are expected.
            string marker = Guid.NewGuid().ToString("N");
            log.Info(marker + " {\"userId\":\"u1\",\"password\":\"secret1\"}");
            log.Error(marker + " appId=A05&appKey=secret2", new InvalidOperationException("failed"));

            string[] lines = File.ReadAllLines(file).Where(l => l.Contains(marker)).ToArray();
            Assert.Equal(2, lines.Length);
            // In JSON text only the password value becomes ****, while the userId stays. In query
            // text both the appId and appKey values are hidden.
            Assert.Contains("\"userId\":\"u1\",\"password\":\"****\"", lines[0]);
            Assert.Contains("appId=****&appKey=****", lines[1]);
        }

        [Theory]
        [InlineData("{\"PassWord\":\"x1\",\"branchId\":\"B001\"}", "{\"PassWord\":\"****\",\"branchId\":\"B001\"}")]
        [InlineData("{ \"appKey\" : \"k\" }", "{ \"appKey\" : \"****\" }")]
        [InlineData("no secrets here", "no secrets here")]
        public void Masking_HidesOnlyTheSecretValues(string text, string masked)
        {
            // Key names match in any case and with spaces around the colon. Only the quoted value
            // is replaced with ****, while other keys such as branchId and plain text are left as
            // they are.
            Assert.Equal(masked, text.Masking());
        }

        [Fact]
        public void WebApiPost_SendsJsonWithTheAppHeadersAndReturnsTheBody()
        {
            // An HttpListener on a fixed loopback port answers exactly one request on a worker
            // thread. Join waits until that answer is sent, so received is set before the asserts
            // read it.
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:5081/");
                listener.Start();
                string received = null;
                Thread server = new Thread(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    using (StreamReader reader = new StreamReader(context.Request.InputStream))
                    {
                        // Method, path, appId header and body go into one string. The path
                        // /Tool/Save shows that WEBApiPost appends its second and third arguments
                        // to the base URL.
                        received = context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + context.Request.Headers["appId"] + " " + reader.ReadToEnd();
                    }
                    byte[] body = Encoding.UTF8.GetBytes("{\"statusCode\":\"200\"}");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                });
                server.Start();

                // The Thai letter in the body checks that the JSON goes out as UTF-8, since the
                // server side reads it with StreamReader's default UTF-8 encoding and must get it
                // back unchanged.
                string result = new APIHelper().WEBApiPost("http://127.0.0.1:5081", "Tool", "Save", "A05", "K", "{\"receiptNo\":\"ร1\"}");
                server.Join();

                Assert.Equal("{\"statusCode\":\"200\"}", result);
                Assert.Equal("POST /Tool/Save A05 {\"receiptNo\":\"ร1\"}", received);
                // When no server answers, WEBApiPost returns the empty string instead of throwing.
                Assert.Equal("", new APIHelper().WEBApiPost("http://127.0.0.1:9", "Tool", "Save", "", "", "{}"));
            }
        }

        [Theory]
        [InlineData("{\"a\":1}", true)]
        [InlineData(" [1,2] ", true)]
        [InlineData("{\"a\":}", false)]
        [InlineData("42", false)]
        [InlineData("", false)]
        public void IsValidJson_AcceptsOnlyObjectsAndArrays(string text, bool valid)
        {
            // Only text that parses as a JSON object or array passes, and surrounding whitespace
            // is allowed. A bare number, a broken object and the empty string all fail.
            Assert.Equal(valid, FunctionHelper.IsValidJson(text));
        }
    }
}
