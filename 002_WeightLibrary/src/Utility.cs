/*
 * Small conversion helpers that swallow failures and return a fallback (empty string, 0 or false)
 * instead of throwing. The weight readers pair isNumber with ParseStringToDouble, both on the
 * invariant culture, so a reading is tested and converted under the same rules.
 */
using System;
using System.Globalization;
using System.Text;

namespace WeightLibrary
{
    class Utility : IDisposable
    {
        private bool disposedValue = false;
        #region Inherited

        /// <summary>
        /// No resources are held, so disposal only sets the flag; the explicit interface form means
        /// callers reach it through IDisposable, as the using blocks elsewhere do.
        /// </summary>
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

        #region ParseObjectTostring/ ParseStringToBigInteger/ ParseStringToDouble

        public string ParseObjectTostring(object text)
        {
            try
            {
                // A null argument throws here and comes back as an empty string.
                return text.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Parses with the invariant culture, so a scale's decimal point reads the same whatever
        /// the machine's settings. Unparsable text gives 0.
        /// </summary>
        public double ParseStringToDouble(string text)
        {
            try
            {
                return Convert.ToDouble(text, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public bool isNumber(string text)
        {
            try
            {
                Convert.ToDouble(text, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public int ParseStringToInteger(string text) { try { return Convert.ToInt32(text); } catch (Exception) { return 0; } }
        /// <summary>
        /// Unlike isNumber, this uses the current culture, so which decimal and group separators
        /// pass depends on the machine's settings.
        /// </summary>
        public bool IsNumber(string text)
        {
            try { Convert.ToDouble(text); return true; }
            catch { return false; }
        }
        /// <summary>
        /// Returns the trimmed element, or an empty string when Index is at or past the end.
        /// </summary>
        public string GetStrInArrayString(string[] ArrayString, int Index) => Index < ArrayString.Length ? ArrayString[Index].Trim() : "";
        public string ByteArrayToHexString(byte[] data)
        {
            StringBuilder sb = new StringBuilder(data.Length * 3);
            foreach (byte b in data)
                sb.Append(Convert.ToString(b, 16).PadLeft(2, '0').PadRight(3, ' '));
            return sb.ToString();
        }
        #endregion
    }
}
