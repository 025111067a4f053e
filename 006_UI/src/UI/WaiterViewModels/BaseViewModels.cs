/*
 * Base for view models that raise change notifications and keep an engine reference for error
 * reporting. Both property setters compare before storing and call OnPropertyChanged only on a
 * real change. Errors thrown by subscribers are reported to the engine rather than passed to the
 * caller.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace GARVETRA.UI.WaiterViewModels
{
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        GARVETRA.AppEngine.AppEngine ain;
        protected GARVETRA.AppEngine.AppEngine _AppEngine
        {
            get => ain;
            set
            {
                // Static Equals also covers null on either side, so assigning the same engine
                // again raises nothing.
                if (Equals(this.ain, value))
                {
                    return;
                }

                this.ain = value;
                this.OnPropertyChanged("_AppEngine");
            }
        }
        public BaseViewModel(GARVETRA.AppEngine.AppEngine u_AppEngine, string u_ClassName)
        {
            try
            {
               _AppEngine = u_AppEngine;
            }
            catch (Exception ex)
            {
               _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - BaseViewModel - Constructor: {1}.", u_ClassName, ex.Message), true, null);
            }
        }

        /// <summary>
        /// Derived classes writing this field directly skip the IsRunning notification.
        /// </summary>
        protected bool prp_IsRunning;       
        public bool IsRunning
        {
            get { return this.prp_IsRunning; }
            set
            {
                if (this.prp_IsRunning == value)
                    return;

                this.prp_IsRunning = value;

                this.OnPropertyChanged("IsRunning");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string name)
        {
            try
            {
                // The local copy keeps the null check and the call on the same delegate even if a
                // handler unsubscribes in between.
                PropertyChangedEventHandler changed = this.PropertyChanged;

                if (changed == null)
                    return;

                changed(this, new PropertyChangedEventArgs(name));
            }
            catch (Exception ex)
            {
               // A throwing subscriber stops the remaining handlers in the chain; the error is
               // logged, not rethrown.
               _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("BASE - OnPropertyChanged error: {0}.", ex.Message), true, null);
            }
        }
    }
}
