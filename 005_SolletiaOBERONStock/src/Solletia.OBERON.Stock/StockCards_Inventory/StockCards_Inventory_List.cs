using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Solletia.Basic.Exceptions;
using Solletia.OBERON.ApplicationEnvironment;
using Solletia.OBERON.Shared.Common.Document;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;

namespace Solletia.OBERON.Stock.StockCards_Inventory
{
    /// <summary> Táto trieda vznikla pre usnadnenie prenosu dát do a z čierneho zoznamu na POS pre účely inventúry. </summary>
    [SuppressMessage("Naming", "MA0048:File name must match type name", Justification = "<Pending>")]
    public class StockCards_Inventory_List : IDisposable
    {
        #region "VARIABLES, PROPERTIES - BASE"
        // Flag: Has Dispose already been called?
        bool disposed = false;
        // Instantiate a SafeHandle instance.
        SafeHandle handle = new SafeFileHandle(IntPtr.Zero, false);

        /// <summary>StockCards</summary>
        public virtual List<StockCards_Inventory> StockCards { get; set; }

        /// <summary>Name of Stock</summary>
        public string StockName;


        /// <summary>AmountEvidenceShow</summary>
        public bool AmountEvidenceShow;
        #endregion

        #region "NEW"
        /// <summary> Konštruktor triedy  </summary>
        public StockCards_Inventory_List()
        {
            // The list starts empty, not null, so callers can add cards right away.
            this.StockCards = new List<StockCards_Inventory>();
        }
        #endregion

        #region "DISPOSE"
        /// <summary>Implement IDisposable.</summary>
        public void Dispose()
        {
            // The finalizer is suppressed because all cleanup runs here, in the managed path.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>Dispose.</summary>
        /// <param name="disposing">disposing.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing.
            if (disposed) return;

            if (disposing)
            {
                // The handle wraps a zero pointer and was created with ownsHandle set to false, so
                // disposing it releases no native resource.
                handle.Dispose();
            }

            disposed = true;
        }
        #endregion
    }
}
