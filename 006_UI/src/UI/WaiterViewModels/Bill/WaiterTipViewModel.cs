/*
 * Backs a tip screen in Xamarin.Forms navigation. The constructor keeps the hosting page, wires a
 * back command and builds TipOptions from the engine's open bill. The view binds to BackCommand
 * and TipOptions, whose setters raise change notifications only when the value actually changes.
 * Errors are reported through the engine's error tracker instead of being thrown.
 */
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace GARVETRA.UI.WaiterViewModels.Bill
{
    public class WaiterTipViewModel : BaseViewModel, IDisposable
    {
        #region Private Fields

        private const string CONST_ClassName = "WaiterTipViewModel";
        ICommand prp_BackCommand;
        private ContentPage _Page = null;
        TipOptions prp_TipOptions;

        #endregion Private Fields

        #region INotifyPropertyChanged Interface Elements Supplements
        public ICommand BackCommand { get => prp_BackCommand; private set { if (object.Equals(prp_BackCommand, value)) { return; } prp_BackCommand = value; OnPropertyChanged(); } }
        #endregion

        #region Constructors

        public WaiterTipViewModel(ContentPage _Page, GARVETRA.AppEngine.AppEngine _AppEngine) : base(_AppEngine, "WaiterTipViewModel")
        {
            try
            {
                // Stored before the command is wired because GoBack navigates through this page.
                this._Page = _Page;
                InitializeCommands();
                // If reading the open bill throws, the catch below logs it and TipOptions stays
                // null for the binding.
                prp_TipOptions = new TipOptions(this._AppEngine.RunTimeData.BillFeatures.BillOpen);
            }
            catch (Exception ex)
            {
                this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} BillPaymentViewModel - Constructor: {ex.Message}.", true);
            }
        }
        #endregion Constructors

        #region Public Properties

        public TipOptions TipOptions
        {
            get => prp_TipOptions;
            set
            {
                // object.Equals treats two nulls as equal, so re-assigning the same instance or
                // null again raises no PropertyChanged.
                if (object.Equals(prp_TipOptions, value))
                {
                    return;
                }
                prp_TipOptions = value;
                OnPropertyChanged();
            }
        }

        #endregion Public Properties

        private void InitializeCommands()
        {
            // The Command runs an async void lambda, so GoBack catches its own exceptions rather
            // than letting them escape the handler.
            BackCommand = new Command(async () => await GoBack());
        }

        #region Public Functions

        public async Task GoBack()
        {
            try
            {
                await _Page.Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - GoBack: {ex.Message}.", true);
            }
        }

        #endregion Public Functions

        #region IDisposable Support

        private bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes every Dispose call after the first a no-op.
            if (!disposedValue)
            {
                try { }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Dispose: {ex.Message}.", true);
                }
                disposedValue = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime not to run a finalizer for this instance once it has been
            // disposed.
            GC.SuppressFinalize(this);
        }
        #endregion  IDisposable Support
    }
}
