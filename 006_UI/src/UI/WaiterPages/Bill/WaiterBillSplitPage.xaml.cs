/*
 * Page that shows a bill-splitting view and manages its lifetime. The constructor builds a
 * WaiterBillSplitViewModel from this page and the shared engine and binds it as the page's data
 * context. Each time the page appears, the view model receives the open bill from the engine's
 * runtime data. When the page disappears it disposes itself, which disposes the view model and
 * releases the bill list view. Errors in construction and disposal go to the engine's TrackError,
 * while errors in the appearing and disappearing handlers are only written to the console.
 */
using GARVETRA.AppEngine;
using GARVETRA.UI.WaiterViewModels.Bill;

using System;
using System.Diagnostics;

using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.Bill
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterBillSplitPage : ContentPage, IDisposable
    {
        #region "Constantes de clase"

        /// <summary>'
        /// Nombre de clase
        /// </summary>
        private const string CONST_ClassName = nameof(WaiterBillSplitPage);

        #endregion

        #region "Atributos de clase"

        /// <summary>
        /// Set once cleanup has run, so later Dispose calls do nothing.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// Created in the constructor and used as the BindingContext, so XAML bindings read from
        /// it.
        /// </summary>
        private WaiterBillSplitViewModel _WaiterBillItemsSplitViewModel;

        /// <summary>
        /// Shared engine that supplies runtime bill data and error tracking.
        /// </summary>
        private AppEngine.AppEngine _AppEngine;

        #endregion

        #region "Contructor de la clase"

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public WaiterBillSplitPage(AppEngine.AppEngine u_AppEngine)
        {
            try
            {
                InitializeComponent();

                _AppEngine = u_AppEngine;

                // The view model gets the engine that was just stored, so both read the same
                // runtime data.
                _WaiterBillItemsSplitViewModel = new WaiterBillSplitViewModel(this, _AppEngine);

                BindingContext = _WaiterBillItemsSplitViewModel;
            }
            catch (Exception t_Exception)
            {
                _AppEngine.TrackError(t_Exception, TraceEventType.Error, 3, $"{CONST_ClassName} - Constructor: {t_Exception.Message}.", true);
            }
        }

        #endregion

        #region "Metodos sobreescritos"

        /// <summary>
        /// Metodo sobre-escrito de OnAppearing, para efectos de visulaizaciòn
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            try
            {
                // Reads the bill from runtime data on every appearance, so a bill changed
                // elsewhere shows when the page is displayed again.
                _WaiterBillItemsSplitViewModel.BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;

                //	Busca la cantidad de lineas en la cuenta.
                int t_ItemCount = _AppEngine.RunTimeData.BillFeatures.BillOpen.Items.Count;
            }
            catch (Exception t_Exception)
            {
                System.Console.WriteLine(t_Exception.Message);
            }
        }

        /// <summary>
        /// Metodo sobreescrito de OnDisappearing
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            try
            {
                // Disappearing disposes the page, so its view model is released as soon as the
                // page leaves the screen.
                Dispose();
            }
            catch (Exception t_Exception)
            {
                System.Console.WriteLine(t_Exception.Message);
            }
        }

        #endregion

        #region "bloque IDisposable para recoleccion de basura"

        /// <summary>
        /// Metodo protegido 
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    // Managed objects are released only on this path; the public Dispose always
                    // passes true.
                    if (disposing)
                    {
                        _WaiterBillItemsSplitViewModel.Dispose();

                        // Clears the page's reference to the named XAML list view.
                        fro_ListView_BillItems = null;
                    }
                }
                catch (Exception t_Exception)
                {
                    _AppEngine.TrackError(t_Exception, TraceEventType.Error, 3, $"{CONST_ClassName} - Dispose: {t_Exception.Message}.", true);
                }

                // Set even when cleanup throws, so a failed cleanup is not attempted again.
                disposedValue = true;
            }
        }

        /// <summary>
        /// Metodo publico
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
            // Cleanup has already run, so the garbage collector need not finalize this object.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
