/*
 * Shows the tables of one zone in a Syncfusion list and refreshes them whenever the engine's
 * runtime data raises a LoadTables change. The constructor subscribes to DataChanges and then
 * calls the handler once itself, so the list is filled at start. The handler posts each refresh to
 * the main thread. Dispose unsubscribes and drops the list, so the view keeps receiving events
 * until it is disposed.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Syncfusion.ListView.XForms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GARVETRA.AppEngine;

namespace GARVETRA.UI.WaiterViews.Tables
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class Table_View : ContentView, IDisposable
    {
        private const string CONST_ClassName = "Table_View";

        private AppEngine.AppEngine _AppEngine;
        /// <summary>
        /// Read on every refresh, so a new value set after construction takes effect at the next
        /// LoadTables event.
        /// </summary>
        public string Zone;

        // --- IDisposable ---
        private bool disposedValue;

        public Table_View (AppEngine.AppEngine u_AppEngine, string u_Zone)
		{
            try
            {
                InitializeComponent();

                _AppEngine = u_AppEngine;

                Zone = u_Zone;

                _AppEngine.RunTimeData.DataChanges += eh_DataChanges;

                // A direct call with a LoadTables argument fills the list now rather than waiting
                // for the first event.
                eh_DataChanges(new AppEngine.RunTimeData.cls_DataChangesEventArgs(AppEngine.RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.LoadTables));
            }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, string.Format("{0} - Constructor: {1}.", CONST_ClassName, e.Message));
            }
        }

        // eh_DataChanges ----------------------------------------------------------------------
        private void eh_DataChanges(AppEngine.RunTimeData.cls_DataChangesEventArgs DataChangesEventArgs)
        {
            try
            {
                if (DataChangesEventArgs.DataChangeEvidence == AppEngine.RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.LoadTables)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // The posted action can run after Dispose, which clears the list
                        // reference, so both are checked here.
                        if (disposedValue || fro_ListView_Tables == null)
                            return;
                        fro_ListView_Tables.ItemsSource = _AppEngine.RunTimeData.WaiterTablesFeatures.GetTables(Zone);
                        await Task.Delay(0);
                    });
                }
            }
            catch (Exception e)
            {
                _AppEngine.TrackError(e, TraceEventType.Error, 3, string.Format("{0} - eh_DataChanges: {1}.", CONST_ClassName, e.Message));
            }
        }

        // IDisposable ---------------------------------------------------------------------------
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        fro_ListView_Tables = null;
                    }
                    // Unsubscribing happens whether or not disposing is true, so the engine stops
                    // calling this view.
                    _AppEngine.RunTimeData.DataChanges -= eh_DataChanges;
                }
                catch (Exception e)
                {
                    _AppEngine.TrackError(e, TraceEventType.Error, 3, string.Format("{0} - Dispose: {1}.", CONST_ClassName, e.Message));
                }
                // Set even when unsubscribing threw, so a second Dispose call does nothing.
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Call Dispose(bool disposing) 
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
