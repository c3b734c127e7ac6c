/*
 * Builds the poll request for an APM scale and pulls a weight out of its reply. A reply counts
 * only when it holds an STX with a CR somewhere after it. The last non-blank piece between those
 * markers must be five characters, read as two whole and three decimal places. The weight field is
 * static, so an unreadable reply returns the last good weight from any earlier call.
 */
using System;
using System.Data;
using System.Linq;
using Microsoft.VisualBasic;

namespace WeightLibrary
{
    class APM : IDisposable
    {
        private bool disposedValue = false;

        #region Inherited

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {

                }

                disposedValue = true;
            }
        }

        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region RequestMessageModelAPM

        public string GenRequestMessageModelAPM()
        {
            return TMsgConst.STX.ToString() + "W" + TMsgConst.ETX.ToString();
        }

        #endregion

        #region ExtractMessageModelAPM

        string messageData = string.Empty;

        private static double weight = 0.00;

        public double ExtractMessageModelAPM(string messageData, ref bool isProcess)
        {
            int intStx = Strings.InStr(messageData, TMsgConst.STX.ToString(), CompareMethod.Text);
            // InStr is 1-based and returns 0 when nothing is found, so the CR search starts just
            // past the STX.
            int intCr = Strings.InStr((intStx + 1), messageData, TMsgConst.CR.ToString(), CompareMethod.Text);
            if (intStx > 0 && intCr > intStx)
            {
                var fields = messageData.Split(new char[] { TMsgConst.STX, TMsgConst.CR }).Where(x => !string.IsNullOrWhiteSpace(x)).ToList();
                using (Utility util = new Utility())
                {
                    if (util.isNumber(fields.LastOrDefault()) && Strings.Len(fields.LastOrDefault()) == 5)
                    {
                        // For example "01234" becomes "01.234", which parses to 1.234.
                        string weightText = Strings.Left(fields.LastOrDefault(), 2) + "." + Strings.Right(fields.LastOrDefault(), 3);
                        weight = util.ParseStringToDouble(weightText);
                    }
                    // Set for any framed reply, even when the value was not usable and the old
                    // weight stays.
                    isProcess = true;

                }
            }

            return weight;
        }
#endregion
    }
}
