/*
 * Builds the poll request and reads a weight from a reply for the scale handled by this class,
 * which the dispatcher also uses for CAS. It uses the same STX-then-CR framing check as APM. It
 * takes the last non-blank piece of the split as the number as it stands, with no length rule or
 * inserted decimal point. The weight is static, so an unreadable reply returns the last good
 * value.
 */
using System;
using System.Data;
using System.Linq;
using Microsoft.VisualBasic;

namespace WeightLibrary
{
    class Mettler : IDisposable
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

        #region RequestMessageModelMettler

        public string GenRequestMessageModelMettler()
        {
            return TMsgConst.STX.ToString() + "W" + TMsgConst.ETX.ToString();
        }

        #endregion

        #region ExtractMessageModelMettler
        private static double weight = 0.00;

        public double ExtractMessageModelMettler(string messageData, ref bool isProcess)
        {
            int intStx = Strings.InStr(messageData, TMsgConst.STX.ToString(), CompareMethod.Text);
            int intCr = Strings.InStr((intStx + 1), messageData, TMsgConst.CR.ToString(), CompareMethod.Text);
            if (intStx > 0 && intCr > intStx)
            {
                var fields = messageData.Split(new char[] { TMsgConst.STX, TMsgConst.CR }).Where(x => !string.IsNullOrWhiteSpace(x)).ToList();

                using (Utility util = new Utility())
                {
                    if (util.isNumber(fields.LastOrDefault()))
                    {
                        weight = util.ParseStringToDouble(fields.LastOrDefault());
                    }
                    isProcess = true;

                }
            }

            return weight;
        }

        #endregion


    }
}
