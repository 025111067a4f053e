using System;

using Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen;

namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
    /// <summary>
    /// Features Bills (Open).
    /// </summary>
    public partial class BillFeatures : IDisposable
    {
        #region ### Designed

        /// <summary>Object bol uvoľnený.</summary>
        private Boolean disposedValue;

        /// <summary>
        /// Uvolnenie Object z pamate.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    // ..........
                    if (this.prp_BillOpen != null) { this.prp_BillOpen = null; }
                }
                catch (Exception) { }


                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        #endregion


    }
}
