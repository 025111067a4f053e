/*
 * Abstract base for view models: holds the shared AppEngine and an IsRunning flag, and implements
 * INotifyPropertyChanged for bindings. A setter either compares and calls OnPropertyChanged
 * itself, as _AppEngine and IsRunning do, or calls SetProperty, which stores and notifies only
 * when the value differs. Errors thrown by change handlers are reported to the engine's TrackError
 * with event id 3.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GARVETRA.UI
    {
    public abstract class BaseViewModel : INotifyPropertyChanged
        {
        AppEngine.AppEngine prp_AppEngine;
        /// <summary>
        /// Protected, so subclasses can write it directly, which skips the IsRunning notification.
        /// </summary>
        protected bool prp_IsRunning;


        /// <summary>
        /// u_ClassName is used only to label a constructor error. PropertyChanged has no
        /// subscribers yet, so setting _AppEngine here reaches no handler.
        /// </summary>
        public BaseViewModel(AppEngine.AppEngine u_AppEngine, string u_ClassName)
            {
            try
                {
                this._AppEngine = u_AppEngine;
                }
            catch (Exception ex)
                {
                this._AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 3, string.Format("{0} - BaseViewModel - Constructor: {1}.", u_ClassName, ex.Message));
                }
            }


        protected AppEngine.AppEngine _AppEngine
            {
            get { return this.prp_AppEngine; }
            set
                {
                if (object.Equals(this.prp_AppEngine, value))
                    {
                    return;
                    }

                this.prp_AppEngine = value;
                this.OnPropertyChanged("_AppEngine");
                }
            }


        public bool IsRunning
            {
            get { return this.prp_IsRunning; }
            set
                {
                if (this.prp_IsRunning == value)
                    {
                    return;
                    }

                this.prp_IsRunning = value;
                this.OnPropertyChanged("IsRunning");
                }
            }


        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged([CallerMemberName] string name = null)
            {
            try
                {
                // Copying the delegate first means a handler removed on another thread between the
                // null check and the call cannot cause a NullReferenceException.
                var changed = PropertyChanged;

                changed?.Invoke(this, new PropertyChangedEventArgs(name));
                }
            catch (Exception lc_Exception)
                {
                this._AppEngine.TrackError(lc_Exception, System.Diagnostics.TraceEventType.Error, 3, string.Format("BASE - OnPropertyChanged error: {0}.", lc_Exception.Message));
                }
            }


        /// <summary>
        /// Returns true only when the value changed. For example, a field holding 5 and value 5
        /// give false and no event, while value 6 stores 6, raises PropertyChanged for the calling
        /// property and returns true. A blank propertyName stores the value without notifying. An
        /// exception caught here also yields false.
        /// </summary>
        public bool SetProperty<T>(ref T urf_Property, T value, [CallerMemberName] string propertyName = "")
            {
            try
                {
                if (!EqualityComparer<T>.Default.Equals(urf_Property, value))
                    {
                    urf_Property = value;
                    if (!string.IsNullOrWhiteSpace(propertyName))
                        {
                        this.OnPropertyChanged(propertyName);
                        }

                    return true;
                    }
                }
            catch (Exception)
                {
                }

            return false;
            }
        }
    }
