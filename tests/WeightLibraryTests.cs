/*
 * Tests WeightLibrary's scale reading end to end, through ReadWeight.exe talking to scale.py. It
 * also tests the message layer directly with WeightScaleMessage for the CAS and APM models. One
 * WeightScaleMessage keeps the last good weight across calls and returns it when a frame cannot be
 * used. The ref isProcess flag shows whether a frame closed with CR was handled.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using WeightLibrary;
using Xunit;

namespace ShopTools.Tests
{
    public class WeightLibraryTests
    {
        /// <summary>
        /// Frames sent by the scale start with STX and end with CR.
        /// </summary>
        private const string STX = "\x02", CR = "\r";

        /// <summary>
        /// Reads the scale stand-in through WeightScale with the example program, which runs with the
        /// modem-line shim that the stand-in's pseudo-terminal needs.
        /// </summary>
        private static string ReadWeight(string model, string reading)
        {
            // The port is a fresh temp path, so runs never share a device, and the check passed to
            // StubProcess is that a file exists at that path.
            string port = Path.Combine(Path.GetTempPath(), "scale-" + Guid.NewGuid().ToString("N"));
            using (new StubProcess("scale.py", port + " " + reading, () => File.Exists(port)))
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "ReadWeight.exe") + "\" " + port + " " + model) { UseShellExecute = false, RedirectStandardOutput = true };
                // Only the reader process gets LD_PRELOAD, so the test host itself runs without
                // the shim.
                start.EnvironmentVariables["LD_PRELOAD"] = Path.Combine(dir, "libmodemlines.so");
                using (Process process = Process.Start(start))
                {
                    // Standard output is read to the end before WaitForExit, so a full pipe cannot
                    // stall the child.
                    string output = process.StandardOutput.ReadToEnd().Trim();
                    process.WaitForExit();
                    return output;
                }
            }
        }

        [Fact]
        public void GetWeight_ReadsTheScaleOnItsPort()
        {
            Assert.Equal("12.5", ReadWeight("METTLER", "12.5"));
            // APM sends five digits that read as kilograms with three decimals, so 01234 becomes
            // 1.234.
            Assert.Equal("1.234", ReadWeight("APM", "01234"));
        }

        [Fact]
        public void GetWeight_ReturnsAfterTheTimeoutWhenTheScaleIsSilent()
        {
            Stopwatch watch = Stopwatch.StartNew();
            // An empty reading means the scale never answers. The result is 0, and the call takes
            // at least TimeoutMilliseconds and at most five seconds more.
            Assert.Equal("0", ReadWeight("CAS", ""));
            Assert.InRange(watch.ElapsedMilliseconds, WeightScale.TimeoutMilliseconds, WeightScale.TimeoutMilliseconds + 5000);
        }

        [Fact]
        public void Mettler_TakesTheLastFramedFieldAndKeepsTheWeightForOneThatIsNotANumber()
        {
            WeightScale.WeightRequest cas = new WeightScale.WeightRequest { model = WeightScale.Model.CAS };
            using (WeightScaleMessage message = new WeightScaleMessage())
            {
                bool isProcess = false;
                // The CAS request is W between STX and \x03.
                Assert.Equal(STX + "W" + "\x03", message.GenRequestMessage(cas));
                // A space before the number does not stop it parsing, and the result is 7.5.
                Assert.Equal(7.5, message.ExtractMessage(cas, STX + " 7.5" + CR, ref isProcess));
                Assert.True(isProcess);

                isProcess = false;
                // A field that is not a number keeps the previous 7.5, but the frame still counts
                // as processed.
                Assert.Equal(7.5, message.ExtractMessage(cas, STX + "ABC" + CR, ref isProcess));
                Assert.True(isProcess);

                isProcess = false;
                // Without the closing CR the frame is incomplete, so isProcess stays false and the
                // previous weight is returned.
                Assert.Equal(7.5, message.ExtractMessage(cas, STX + "12.5", ref isProcess));
                Assert.False(isProcess);
            }
        }

        [Fact]
        public void Apm_ReadsFiveDigitsAsKilogramsWithThreeDecimalsAndKeepsTheWeightOtherwise()
        {
            WeightScale.WeightRequest apm = new WeightScale.WeightRequest { model = WeightScale.Model.APM };
            using (WeightScaleMessage message = new WeightScaleMessage())
            {
                bool isProcess = false;
                // 12345 gives 12.345. Four digits, or a letter among five, are rejected and the
                // previous 12.345 is kept.
                Assert.Equal(12.345, message.ExtractMessage(apm, STX + "12345" + CR, ref isProcess));
                Assert.Equal(12.345, message.ExtractMessage(apm, STX + "1234" + CR, ref isProcess));
                Assert.Equal(12.345, message.ExtractMessage(apm, STX + "1234A" + CR, ref isProcess));
                Assert.True(isProcess);
            }
        }

        [Fact]
        public void Readings_KeepTheirDecimalPointWhereTheMachineUsesADecimalComma()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes decimals with a comma, so 1.234 and 12.5 come out right only if parsing
            // ignores the thread culture. The finally block restores the original culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                using (WeightScaleMessage message = new WeightScaleMessage())
                {
                    bool isProcess = false;
                    Assert.Equal(1.234, message.ExtractMessage(new WeightScale.WeightRequest { model = WeightScale.Model.APM }, STX + "01234" + CR, ref isProcess));
                    Assert.Equal(12.5, message.ExtractMessage(new WeightScale.WeightRequest { model = WeightScale.Model.CAS }, STX + "12.5" + CR, ref isProcess));
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
