/*
 * Sends scale requests and replies to the handler for the configured model. Both public methods
 * switch on weightRequest.model: METTLER and CAS share the Mettler handler, and APM uses its own.
 * Each call creates a short-lived handler inside a using block. Any other model gets an empty
 * request string or a weight of 0, with isProcess left as the caller passed it.
 */
using System;

namespace WeightLibrary
{
    class WeightScaleMessage : IDisposable
    {
        #region Declaration

        #region Inherited

        private bool disposedValue = false;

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

        #endregion

        #region Public method

        #region RequestMessage

        public string GenRequestMessage(WeightScale.WeightRequest weightRequest)
        {
            string strMSG = string.Empty;
            // Both handlers build the same STX, W, ETX frame, so only the unlisted models differ
            // here.
            switch (weightRequest.model)
            {
                case WeightScale.Model.METTLER:
                case WeightScale.Model.CAS:
                    using (Mettler mettler = new Mettler())
                    {
                        strMSG = mettler.GenRequestMessageModelMettler();
                    }
                    break;
                case WeightScale.Model.APM:
                    using (APM apm = new APM())
                    {
                        strMSG = apm.GenRequestMessageModelAPM();
                    }
                    break;
                default:
                    break;
            }
            return strMSG;
        }

        #endregion

        #region ExtractMessage

        /// <summary>
        /// The handler sets isProcess true once a reply holds an STX followed by a CR, so a true
        /// value marks a framed reply even when the returned weight is an earlier one.
        /// </summary>
        public double ExtractMessage(WeightScale.WeightRequest weightRequest, string messageData, ref bool isProcess)
        {
            double weightValue = 0;
            switch (weightRequest.model)
            {
                case WeightScale.Model.METTLER:
                case WeightScale.Model.CAS:
                    using (Mettler mettler = new Mettler())
                    {
                        weightValue = mettler.ExtractMessageModelMettler(messageData, ref isProcess);
                    }
                    break;
                case WeightScale.Model.APM:
                    using (APM apm = new APM())
                    {
                        weightValue = apm.ExtractMessageModelAPM(messageData, ref isProcess);
                    }
                    break;
                default:
                    break;
            }
            return weightValue;
        }

        #endregion

        #endregion

    }
}
