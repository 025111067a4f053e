using System;
using System.Diagnostics;
using System.Threading.Tasks;
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using Xamarin.Forms;

namespace GARVETRA.UI.CustomerViewModels.Bill
{
    /// <summary>
    /// ViewModel for handling customer payment tips, including properties, commands, and navigation logic.
    /// </summary>
    public class CustomerPaymentTipViewModel: BaseViewModel, IDisposable
    {
        private const String CONST_ClassName = "CustomerPaymentTipViewModel";
        /// <summary>
        /// Command for navigating back to the previous page.
        /// </summary>
        public System.Windows.Input.ICommand BackCommand { get; private set; }

        /// <summary>
        /// Command for navigating to the next page in the payment tip workflow.
        /// </summary>
        public System.Windows.Input.ICommand ButtonNextCommand { get; private set; }

        /// <summary>
        /// Module level variable to hold reference to the page.
        /// </summary>
        private ContentPage _Page;

        #region Properties

        private cls_BillOpen prp_BillOpen;
        /// <summary>
        /// Gets or sets the open bill object associated with the customer.
        /// </summary>
        public cls_BillOpen BillOpen
        {
            get
            {
                return prp_BillOpen;
            }
            set
            {
                if (prp_BillOpen == value) { return; }
                prp_BillOpen = value;
                // Both display strings depend on the bill, so they are raised again whenever a
                // different bill is bound.
                OnPropertyChanged(nameof(Show_TotalPriceWithTip));
                OnPropertyChanged(nameof(Show_TipValue));
                OnPropertyChanged(nameof(BillOpen));
            }
        }
        /// <summary>
        /// Gets the formatted string for total price with tip added, including currency code.
        /// </summary>
        public String Show_TotalPriceWithTip
        {
            get
            {
                try
                {
                    if (BillOpen == null) { return String.Empty; }
                    // Example: a TotalPrice of 42.50 with a tip of 4.25 gives 46.75, shown as
                    // "46.75" followed by the currency mark. "0.00" rounds to two decimals and
                    // uses the current culture's separator.
                    var tmp_Price = BillOpen.TotalPrice + prp_TipValue;
                    return $"{tmp_Price.ToString("0.00")} {BillOpen.Show_CurrencyCodeMark}";
                }
                catch (Exception)
                {
                    // Any failure here yields an empty string, while Show_TipValue rethrows.
                    return String.Empty;
                }
            }
        }


        /// <summary>
        /// Gets the formatted string for tip value, including currency code.
        /// </summary>
        public String Show_TipValue
        {
            get
            {
                try
                {
                    if (BillOpen == null) { return String.Empty; }                   
                    return $"{prp_TipValue.ToString("0.00")} {BillOpen.Show_CurrencyCodeMark}";
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        private Decimal prp_TipValue;
        /// <summary>
        /// Gets or sets the tip value set by the customer.
        /// </summary>
        public Decimal TipValue
        {
            get
            {
                return prp_TipValue;
            }
            set
            {
                // The equality check also ends the recursion between this setter and the checkbox
                // setters: clearing both flags sets TipValue to zero again, which returns here.
                if (prp_TipValue == value) { return; }
                prp_TipValue = value;
                OnPropertyChanged(nameof(TipValue));

                // Keeps the tip and the checkboxes consistent. A zero tip clears both boxes. A
                // non-zero tip with neither box checked turns both on. A tip with one box checked
                // leaves the boxes as they are.
                if(prp_TipValue == Decimal.Zero)
                {
                    IsTipService = false;
                    IsTipPrepare = false;
                }
                else
                { 
                    if(!IsTipService && !IsTipPrepare)
                    {
                        IsTipService = true;
                        IsTipPrepare = true;
                    }
                }
                
                // Raised last so the display strings reflect the final tip after the checkbox
                // cascade.
                OnPropertyChanged(nameof(Show_TipValue));
                OnPropertyChanged(nameof(Show_TotalPriceWithTip));
            }
        }

        private Boolean prp_IsTipService;
        /// <summary>
        /// Gets or sets whether Service tip is to be applied.
        /// </summary>
        public Boolean IsTipService
        {
            get
            {
                return prp_IsTipService;
            }
            set
            {
                try
                {
                    if (prp_IsTipService == value)
                    {
                        return;
                    }
                    // The field is assigned before the rules below so they see the new state. The
                    // change notification is raised only after any cascading tip change.
                    prp_IsTipService = value;
                    // Rule: If ambas todos los checkbox estan desactivados el tip es cero.
                    if (!IsTipService && !IsTipPrepare)
                    {
                        TipValue = Decimal.Zero;
                    }
                    // Rule: If el SliderValue y el Tip es cero, y se activa algun chekbox colocar el nuevo value del slider.
                    if (((IsTipService | IsTipPrepare) & SliderValue != 0) & TipValue == Decimal.Zero)
                    { 
                        // Re-checking a box after the tip went to zero restores the tip from the
                        // current slider position. For example: slider at 3, both boxes cleared,
                        // then Service checked, and the tip is derived again from 3.
                        SetTipSliderValue(SliderValue);
                    }
                    OnPropertyChanged(nameof(IsTipService));
                }
                catch (Exception)  {  }
            }
        }

        private Boolean prp_IsTipPrepare;
        /// <summary>
        /// Gets or sets whether Prepared tip is to be applied.
        /// </summary>
        public Boolean IsTipPrepare
        {
            get
            {
                return prp_IsTipPrepare;
            }
            set
            {
                try
                {
                    if (prp_IsTipPrepare == value)
                    {
                        return;
                    }
                    // Same rules as IsTipService; keep both setters in step.
                    prp_IsTipPrepare = value;
                    // Rule: If ambas todos los checkbox estan desactivados el tip es cero.
                    if (!IsTipService && !IsTipPrepare)
                    {
                        TipValue = Decimal.Zero;
                    }
                    // Rule: If el SliderValue y el Tip es cero, y se activa algun chekbox colocar el nuevo value del slider.
                    if ( ((IsTipService | IsTipPrepare) & SliderValue != 0) & TipValue == Decimal.Zero)
                    { 
                        SetTipSliderValue(SliderValue);
                    }
                    OnPropertyChanged(nameof(IsTipPrepare));
                }
                catch (Exception)  {  }
            }
        }

        private Int32 prp_SliderValue;
        /// <summary>
        /// Gets or sets the slider value used for tip selection.
        /// </summary>
        public Int32 SliderValue
        {
            get
            {
                return prp_SliderValue;
            }
            set
            {
                // Setting SliderValue alone does not change the tip; SetTipSliderValue does.
                if (prp_SliderValue == value) { return; }
                prp_SliderValue = value;
                OnPropertyChanged(nameof(SliderValue));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="CustomerPaymentTipViewModel"/>.
        /// </summary>        
        /// <param name="u_Page">Reference to the content page.</param>
        public CustomerPaymentTipViewModel(ContentPage u_Page, GARVETRA.AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                _Page = u_Page;
                InitializeCommands();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Constructor: {ex.Message}.");
            }
        }


        /// <summary>
        /// Binds the <see cref="BackCommand"/> and <see cref="ButtonNextCommand"/> to their respective action methods.
        /// </summary>
        private void InitializeCommands()
        {
            BackCommand = new Command(async () => await GoBack());
            ButtonNextCommand = new Command(async () => await OpenPagePaymentBill());
        }


        #endregion 

        #region Open Pages ▷

        /// <summary>
        /// Opens the payment bill page for the customer.
        /// </summary>
        private async Task OpenPagePaymentBill()
        {
            try
            {
                // The tip and both flags are stored in BillFeatures before navigating to the
                // payment selection page.
                _AppEngine.RunTimeData.BillFeatures.SetTip(this.TipValue, this.IsTipService, this.IsTipPrepare);
                await _AppEngine.GARVETRANavigation.GoPage(AppEngine.AppNavigation.enm_GARVETRA_PageNumbers.Customer_PaymentSelect);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - OpenPageFoodMenuPayment: {ex.Message}.");
            }
        }

        #endregion

        #region Functions and Procedures


        /// <summary>
        /// Applies a slider position. It stores the position without raising a SliderValue change,
        /// checks both boxes if the slider is non-zero and neither is checked, then derives
        /// TipValue from the slider through BillFeatures.
        /// </summary>
        public void SetTipSliderValue(Int32 u_NewSliderValue)
        {
            try
            {
                prp_SliderValue = u_NewSliderValue;

                // Balance of value of slider with checkboxes
                if (prp_SliderValue != 0 && !IsTipService && !IsTipPrepare)
                {
                    // When the tip is currently zero, this assignment re-enters SetTipSliderValue
                    // through the IsTipService setter. The nested call finds Service checked and
                    // sets the tip, so the assignment below repeats the same value and returns
                    // early.
                    IsTipService = true;
                    IsTipPrepare = true;
                }

                this.TipValue = _AppEngine.RunTimeData.BillFeatures.GetTipValueFromSliderValue(prp_SliderValue);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - SetTipSliderValue: {ex.Message}.");
            }
        }


        /// <summary>
        /// Navigates back to the previous page.
        /// </summary>
        public async Task GoBack()
        {
            try
            {
                await _AppEngine.GARVETRANavigation.GoBack();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - GoBack: {ex.Message}.");
            }
        }

        #endregion Funcrions and procedures

        #region IDisposable

        private Boolean disposedValue;

        /// <summary>
        /// Releases unmanaged and optionally managed resources used by this ViewModel.
        /// </summary>
        /// <param name="disposing">True to also release managed resources.</param>
        protected virtual void Dispose(Boolean disposing)
        {
            // This guard makes repeated Dispose calls no-ops; the bill field is cleared without a
            // change notification.
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        this.prp_BillOpen = null;
                    }
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Dispose: {ex.Message}.");
                }

                disposedValue = true;
            }
        }

        /// <summary>
        /// Disposes this ViewModel and suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable

    }

}
