/*
 * Backs the waiter's payment screen for one open bill. It keeps the amounts entered for cash,
 * stationery and payment card both as display strings and as parsed decimals, keeps them in step
 * with a PaymentTenders calculator, and registers the bill through the app engine. BillOpen must
 * be set and PreparePageObjectsForBillRegister called before the user edits amounts; after that,
 * UpdateTender and CalculateTipValue recompute the tender split and the change. There are three
 * registration paths: z_BillRegister sends the entered tenders and may first drive the bank
 * terminal, while z_BillRegister_InternalEvidence and z_BillRegister_HotelAccount post the whole
 * total under one payment type after a confirmation dialog. Results are stored in
 * BillOpen.IsRegisteredResult and Show_StatusText, which drive the status icon and its color.
 */
using Solletia.OBERON.CashRegister.PaymentTypes;
using GARVETRA.AppEngine;
using Syncfusion.SfPopupLayout.XForms;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace GARVETRA.UI.WaiterViewModels.Bill
{
    /// <summary>
    /// Implements IDisposable only to release its reference to the bill; all real work happens in
    /// the command handlers, most of which run on thread-pool threads via Task.Run.
    /// </summary>
    public class WaiterPaymentViewModel : BaseViewModel, IDisposable
    {
        #region protected

        #region Constants

        /// <summary>
        /// Passed to the base view model and used as the prefix of every TrackError message in this
        /// class.
        /// </summary>
        private const string CONST_ClassName = "WaiterBillViewModel";

        #endregion Constants

        #region Internel Variables

        /// <summary>
        /// Set by z_BillRegister before its worker starts and cleared in that worker's finally
        /// block. While it is true, UpdateTender, the three touch handlers and the value seeding in
        /// PreparePageObjectsForBillRegister return early, so the amounts cannot change under a
        /// registration in flight.
        /// </summary>
        private bool lc_BillRegisterInProgress = false;

        #endregion Internel Variables

        #region Commands

        private ICommand prp_BackCommand;

        /// <summary>
        /// Each command property is assigned once in InitializeCommands. The private setter skips
        /// the change notification when the same instance is assigned again.
        /// </summary>
        public ICommand BackCommand
        {
            get { return prp_BackCommand; }

            private set
            {
                if (Equals(prp_BackCommand, value)) return;
                prp_BackCommand = value;
                OnPropertyChanged(nameof(BackCommand));
            }
        }

        private ICommand prp_RefreshCommand;

        public ICommand RefreshCommand
        {
            get { return prp_RefreshCommand; }

            private set
            {
                if (Equals(prp_RefreshCommand, value)) return;
                prp_RefreshCommand = value;
                OnPropertyChanged(nameof(RefreshCommand));
            }
        }

        private ICommand prp_BillRegisterCommand;

        /// <summary>
        /// Runs z_BillRegister, which itself drops a second tap while the first registration is
        /// still in progress.
        /// </summary>
        public ICommand BillRegisterCommand
        {
            get { return prp_BillRegisterCommand; }

            private set
            {
                if (Equals(prp_BillRegisterCommand, value)) return;
                prp_BillRegisterCommand = value;
                OnPropertyChanged(nameof(BillRegisterCommand));
            }
        }

        private ICommand prp_PaymentTypeItemTouchUpCommand;

        /// <summary>
        /// Receives the tapped cls_PaymentType as its command parameter and registers the whole
        /// bill to it as a non-fiscal payment.
        /// </summary>
        public ICommand PaymentTypeItemTouchUpCommand
        {
            get { return prp_PaymentTypeItemTouchUpCommand; }

            private set
            {
                if (Equals(prp_PaymentTypeItemTouchUpCommand, value)) return;
                prp_PaymentTypeItemTouchUpCommand = value;
                OnPropertyChanged(nameof(PaymentTypeItemTouchUpCommand));
            }
        }

        private ICommand prp_HotelAccountTouchUpCommand;

        /// <summary>
        /// Receives the tapped cls_HotelAccounts as its parameter and charges the whole bill to
        /// that account after confirmation.
        /// </summary>
        public ICommand HotelAccountTouchUpCommand
        {
            get { return prp_HotelAccountTouchUpCommand; }

            private set
            {
                if (Equals(prp_HotelAccountTouchUpCommand, value)) return;
                prp_HotelAccountTouchUpCommand = value;
                OnPropertyChanged(nameof(HotelAccountTouchUpCommand));
            }
        }

        private ICommand prp_PaymentTypeCashCommand;

        /// <summary>
        /// Puts the full amount due into the cash tender and clears the other tenders.
        /// </summary>
        public ICommand PaymentTypeCashCommand
        {
            get { return prp_PaymentTypeCashCommand; }

            private set
            {
                if (Equals(prp_PaymentTypeCashCommand, value)) return;
                prp_PaymentTypeCashCommand = value;
                OnPropertyChanged(nameof(PaymentTypeCashCommand));
            }
        }

        private ICommand prp_PaymentTypeStationeryCommand;

        public ICommand PaymentTypeStationeryCommand
        {
            get { return prp_PaymentTypeStationeryCommand; }

            private set
            {
                if (Equals(prp_PaymentTypeStationeryCommand, value)) return;
                prp_PaymentTypeStationeryCommand = value;
                OnPropertyChanged(nameof(PaymentTypeStationeryCommand));
            }
        }

        private ICommand prp_PaymentTypePaymentCardCommand;

        public ICommand PaymentTypePaymentCardCommand
        {
            get { return prp_PaymentTypePaymentCardCommand; }

            private set
            {
                if (Equals(prp_PaymentTypePaymentCardCommand, value)) return;
                prp_PaymentTypePaymentCardCommand = value;
                OnPropertyChanged(nameof(PaymentTypePaymentCardCommand));
            }
        }

        private ICommand prp_PaymentTypeStatusInfoCommand;

        /// <summary>
        /// Acts on the status area. After a registration it leaves the payment screen; otherwise it
        /// clears the stored result so the status returns to its empty state.
        /// </summary>
        public ICommand PaymentTypeStatusInfoCommand
        {
            get { return prp_PaymentTypeStatusInfoCommand; }

            private set
            {
                if (Equals(prp_PaymentTypeStatusInfoCommand, value)) return;
                prp_PaymentTypeStatusInfoCommand = value;
                OnPropertyChanged(nameof(PaymentTypeStatusInfoCommand));
            }
        }

        private ICommand prp_OpenTipPageCommand;

        public ICommand OpenTipPageCommand
        {
            get { return prp_OpenTipPageCommand; }

            private set
            {
                if (Equals(prp_OpenTipPageCommand, value)) return;
                prp_OpenTipPageCommand = value;
                OnPropertyChanged(nameof(OpenTipPageCommand));
            }
        }

        #endregion Commands

        #region Objects

        /// <summary>
        /// Supplied by the constructor. It owns every alert dialog shown here, and OpenTipPage
        /// pushes onto its navigation stack.
        /// </summary>
        private ContentPage _Page;

        #endregion Objects

        /// <summary>
        /// Created lazily by z_InitializePaymentTenders, so PreparePageObjectsForBillRegister must
        /// run before the touch handlers, UpdateTender or CalculateTipValue, which all dereference
        /// it. Tender ids "1", "2" and "3" map to cash, stationery and card.
        /// </summary>
        private PaymentTenders lc_PaymentTenders;

        /// <summary>
        /// Backing field of BillOpen; Dispose sets it to null.
        /// </summary>
        private AppEngine.AppEngineClasses.RunTimeDataClasses.cls_BillOpen prp_BillOpen;

        /// <summary>
        /// Each entered amount is kept twice: the string the view binds to, and the decimal parsed
        /// from it by the matching Show_ setter. z_BillRegister and CalculateTipValue read the
        /// decimals directly for arithmetic.
        /// </summary>
        private string prp_Show_CashValueString;
        private decimal prp_Show_CashValueDecimal;

        private string prp_Show_StationeryValueString;
        private decimal prp_Show_StationeryValueDecimal;

        private string prp_Show_PaymentCardValueString;
        private decimal prp_Show_PaymentCardValueDecimal;

        /// <summary>
        /// Editable total including tip. CalculateTipValue derives both the tip and the new amount
        /// due from its decimal.
        /// </summary>
        private string prp_Show_TotalPriceWithTipValueString;
        private decimal prp_Show_TotalPriceWithTipValueDecimal;

        /// <summary>
        /// Tip and change are stored only as decimals; their string properties format them with two
        /// decimals when read.
        /// </summary>
        private decimal prp_Show_TipValue;
        private decimal prp_Show_CashReturnValue;

        #endregion protected

        #region Constructor

        /// <summary>
        /// The three tender strings start empty rather than null, so the setters' ordinal
        /// comparisons and the bound fields begin from a blank value. The decimals start at zero by
        /// default. Exceptions during setup are logged, not rethrown.
        /// </summary>
        public WaiterPaymentViewModel(ContentPage u_Page, GARVETRA.AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                this._Page = u_Page;

                prp_Show_CashValueString = string.Empty;
                prp_Show_StationeryValueString = string.Empty;
                prp_Show_PaymentCardValueString = string.Empty;

                InitializeCommands();
            }
            catch (Exception myEx)
            {
                _AppEngine.TrackError(myEx, TraceEventType.Error, 3, CONST_ClassName + " BillPaymentViewModel - Constructor: " + myEx.Message + ".");
            }
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// A reference comparison suppresses redundant notifications. Assigning a new bill raises
        /// change events for the total and all three status properties, because each of them reads
        /// BillOpen.
        /// </summary>
        public AppEngine.AppEngineClasses.RunTimeDataClasses.cls_BillOpen BillOpen
        {
            get
            {
                return prp_BillOpen;
            }
            set
            {
                if (prp_BillOpen == value)
                    return;
                prp_BillOpen = value;

                OnPropertyChanged(nameof(Show_PriceTotal_WithTips_WithCurrency));
                OnPropertyChanged(nameof(Show_StatusIsResult));
                OnPropertyChanged(nameof(Show_StatusIcon));
                OnPropertyChanged(nameof(Show_StatusIconColor));

                OnPropertyChanged(nameof(BillOpen));
            }
        }

        /// <summary>
        /// Falls back to the plain text 0.00, without a currency, while no bill is set.
        /// </summary>
        public string Show_PriceTotal_WithTips_WithCurrency
        {
            get
            {
                if (BillOpen == null)
                    return "0.00";
                return BillOpen.Show_PriceTotal_WithTips_WithCurrency;
            }
        }

        public string Show_CashValue
        {
            get
            {
                return prp_Show_CashValueString;
            }

            set
            {
                if (string.Equals(prp_Show_CashValueString, value, StringComparison.Ordinal))
                    return;

                prp_Show_CashValueString = value;

                // An empty or null string resets the decimal to zero; anything else is parsed by
                // Solletia.Basic.Numerics.ValDec. Only the string property is notified, because
                // nothing binds to the decimal.
                if (string.IsNullOrEmpty(prp_Show_CashValueString))
                    prp_Show_CashValueDecimal = decimal.Zero;
                else
                    prp_Show_CashValueDecimal = Solletia.Basic.Numerics.ValDec(value);
                OnPropertyChanged(nameof(Show_CashValue));
            }
        }

        /// <summary>
        /// Same string-plus-decimal scheme as Show_CashValue; the decimal counts toward the payment
        /// total in z_BillRegister.
        /// </summary>
        public string Show_StationeryValue
        {
            get
            {
                return prp_Show_StationeryValueString;
            }

            set
            {
                if (string.Equals(prp_Show_StationeryValueString, value, StringComparison.Ordinal))
                    return;

                prp_Show_StationeryValueString = value;

                if (string.IsNullOrEmpty(prp_Show_StationeryValueString))
                    prp_Show_StationeryValueDecimal = decimal.Zero;
                else
                    prp_Show_StationeryValueDecimal = Solletia.Basic.Numerics.ValDec(value);
                OnPropertyChanged(nameof(Show_StationeryValue));
            }
        }

        /// <summary>
        /// Same scheme. A non-zero decimal here is what makes z_BillRegister consider the bank
        /// terminal.
        /// </summary>
        public string Show_PaymentCardValue
        {
            get
            {
                return prp_Show_PaymentCardValueString;
            }

            set
            {
                if (string.Equals(prp_Show_PaymentCardValueString, value, StringComparison.Ordinal))
                    return;

                prp_Show_PaymentCardValueString = value;

                if (string.IsNullOrEmpty(prp_Show_PaymentCardValueString))
                    prp_Show_PaymentCardValueDecimal = decimal.Zero;
                else
                    prp_Show_PaymentCardValueDecimal = Solletia.Basic.Numerics.ValDec(value);
                OnPropertyChanged(nameof(Show_PaymentCardValue));
            }
        }

        /// <summary>
        /// Same scheme. Only the cash branch of PreparePageObjectsForBillRegister seeds this value;
        /// CalculateTipValue reads its decimal.
        /// </summary>
        public string Show_TotalPriceWithTipValue
        {
            get
            {
                return prp_Show_TotalPriceWithTipValueString;
            }

            set
            {
                if (string.Equals(prp_Show_TotalPriceWithTipValueString, value, StringComparison.Ordinal))
                    return;

                prp_Show_TotalPriceWithTipValueString = value;

                if (string.IsNullOrEmpty(prp_Show_TotalPriceWithTipValueString))
                    prp_Show_TotalPriceWithTipValueDecimal = decimal.Zero;
                else
                    prp_Show_TotalPriceWithTipValueDecimal = Solletia.Basic.Numerics.ValDec(value);
                OnPropertyChanged(nameof(Show_TotalPriceWithTipValue));
            }
        }

        /// <summary>
        /// The getter formats with the custom pattern 0.00, using the current culture's decimal
        /// separator; for example, 1.5 reads back as 1.50. The setter compares against that
        /// formatted text, so assigning the same two-decimal text again raises nothing.
        /// </summary>
        public string Show_TipValue
        {
            get
            {
                return prp_Show_TipValue.ToString("0.00");
            }

            set
            {
                if (string.Equals(this.Show_TipValue, value, StringComparison.Ordinal))
                    return;

                if (string.IsNullOrEmpty(value))
                    prp_Show_TipValue = decimal.Zero;
                prp_Show_TipValue = Solletia.Basic.Numerics.ValDec(value);
                OnPropertyChanged(nameof(Show_TipValue));
            }
        }

        /// <summary>
        /// Set by UpdateTender from the calculator's AmountChange. It uses the same formatting and
        /// comparison as Show_TipValue.
        /// </summary>
        public string Show_CashReturnValue
        {
            get
            {
                return prp_Show_CashReturnValue.ToString("0.00");
            }

            set
            {
                if (string.Equals(this.Show_CashReturnValue, value, StringComparison.Ordinal))
                    return;

                if (string.IsNullOrEmpty(value))
                    prp_Show_CashReturnValue = decimal.Zero;
                prp_Show_CashReturnValue = Solletia.Basic.Numerics.ValDec(value);
                OnPropertyChanged(nameof(Show_CashReturnValue));
            }
        }

        private bool prp_PullToRefreshIsRunning;

        /// <summary>
        /// Serves both as the refresh indicator for the view and as the re-entry guard in
        /// HotelAccounts_LoadList.
        /// </summary>
        public bool PullToRefreshIsRunning
        {
            get { return prp_PullToRefreshIsRunning; }
            set
            {
                if (prp_PullToRefreshIsRunning == value)
                    return;
                prp_PullToRefreshIsRunning = value;
                OnPropertyChanged(nameof(PullToRefreshIsRunning));
            }
        }

        /// <summary>
        /// True whenever the bill carries a registration result, whether success or failure; false
        /// when there is no bill or no result.
        /// </summary>
        public bool Show_StatusIsResult
        {
            get
            {
                if (BillOpen == null)
                    return false;
                if (BillOpen.IsRegisteredResult == null)
                    return false;

                return true;
            }
        }

        private string prp_Show_StatusText;

        /// <summary>
        /// Besides its own change, it re-raises the three status properties. The registration paths
        /// set IsRegisteredResult on the bill and then assign this text, so this setter is where
        /// the icon and color are refreshed in this class.
        /// </summary>
        public string Show_StatusText
        {
            get
            {
                return prp_Show_StatusText;
            }
            set
            {
                if (string.Equals(prp_Show_StatusText, value, System.StringComparison.Ordinal))
                    return;
                prp_Show_StatusText = value;
                OnPropertyChanged(nameof(Show_StatusText));

                OnPropertyChanged(nameof(Show_StatusIsResult));
                OnPropertyChanged(nameof(Show_StatusIcon));
                OnPropertyChanged(nameof(Show_StatusIconColor));
            }
        }

        /// <summary>
        /// Empty when there is no bill or no result; A for a successful result and R for a failed
        /// one.
        /// </summary>
        public string Show_StatusIcon
        {
            get
            {
                if (BillOpen == null)
                    return string.Empty;

                if (BillOpen.IsRegisteredResult == null)
                    return string.Empty;

                if (BillOpen.IsRegisteredResult.Result)
                    return "A";

                // Value is false.
                return "R";
            }
        }

        /// <summary>
        /// The same fixed RGB color covers both the no-bill and the no-result cases; green marks
        /// success and red marks failure. The type is System.Drawing.Color, not
        /// Xamarin.Forms.Color.
        /// </summary>
        public System.Drawing.Color Show_StatusIconColor
        {
            get
            {
                if (BillOpen == null)
                    return System.Drawing.Color.FromArgb(26, 26, 26);

                if (BillOpen.IsRegisteredResult == null)
                    return System.Drawing.Color.FromArgb(26, 26, 26);

                if (BillOpen.IsRegisteredResult.Result)
                    return System.Drawing.Color.Green;

                // Value is false.
                return System.Drawing.Color.Red;
            }
        }

        #endregion Properties

        #region Methods

        private void InitializeCommands()
        {
            // Each command wraps an async method in an async lambda, so Execute returns at the
            // first await. Exceptions are handled only by the try/catch blocks inside the called
            // methods.
            this.BackCommand = new Command(async () => await GoBack());

            // Pull-to-refresh reloads the hotel account list, not the bill.
            this.RefreshCommand = new Command(async () => await HotelAccounts_LoadList());

            this.BillRegisterCommand = new Command(async () => await z_BillRegister());

            this.PaymentTypeItemTouchUpCommand = new Command<AppEngine.AppEngineClasses.RunTimeDataClasses.PaymentTypesFeatures.cls_PaymentType>(async (u_PaymentType) => await z_BillRegister_InternalEvidence(u_PaymentType));
            this.HotelAccountTouchUpCommand = new Command<AppEngine.AppEngineClasses.RunTimeDataClasses.HotelAccountsFeatures.cls_HotelAccounts>(async (u_HotelAccount) => await z_BillRegister_HotelAccount(u_HotelAccount));

            this.PaymentTypeCashCommand = new Command(async () => await z_PaymentType_TouchCash());
            this.PaymentTypeStationeryCommand = new Command(async () => await z_PaymentType_TouchStationery());
            this.PaymentTypePaymentCardCommand = new Command(async () => await z_PaymentType_TouchPaymentCard());

            this.OpenTipPageCommand = new Command(async () => await OpenTipPage());

            // Reads BillOpen without a null check, so it assumes a bill has already been assigned.
            this.PaymentTypeStatusInfoCommand = new Command(async () =>
            {
                try
                {
                    // Once the bill is registered, MobileWaiter mode returns to the tables page
                    // and every other web service mode goes to the customer category menu.
                    if (BillOpen.IsRegistered == true)
                    {
                        if (_AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppEngine.AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter)
                        {
                            await _AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.Waiter_Tables, false);
                        }
                        else
                        {
                            await _AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.Customer_CategoryMenu, false);
                        }
                    }
                    else
                    {
                        // Clearing the result and the status text re-raises the status properties
                        // through Show_StatusText's setter, which empties the icon. RefreshUI is
                        // then called on the bill itself.
                        BillOpen.IsRegisteredResult = null;
                        Show_StatusText = string.Empty;
                        BillOpen.RefreshUI();
                    }

                }
                catch (Exception myEx)
                {
                    _AppEngine.TrackError(myEx, TraceEventType.Error, 3, CONST_ClassName + " - PaymentTypeStatusInfoCommand: " + myEx.Message + ".");
                }
            });
        }

        /// <summary>
        /// Reuses one PaymentTenders instance and rebuilds its three tenders on every call, so
        /// earlier entries are discarded. Tender 1 uses RoundFiveCentsNearest, and tenders 2 and 3
        /// use RoundEndDecimalNearest. Index 0, the first tender added, is the default.
        /// </summary>
        private void z_InitializePaymentTenders()
        {
            try
            {
                if (lc_PaymentTenders == null)
                    lc_PaymentTenders = new PaymentTenders();

                lc_PaymentTenders.ClearTenders();

                // The currency is fixed to EUR regardless of the bill.
                lc_PaymentTenders.CurrencyCode = "EUR";

                lc_PaymentTenders.DefaultTenderIndex = 0; // Nastavenie základného Tendra - platby v hotovosti.
                lc_PaymentTenders.AddTender("1", "Hotovosť", "", decimal.Zero, 0, false, PaymentTenders.enm_RoundingMode.RoundFiveCentsNearest, 0, false);
                lc_PaymentTenders.AddTender("2", "Cenina", "", decimal.Zero, 0, true, PaymentTenders.enm_RoundingMode.RoundEndDecimalNearest, 0, false);
                lc_PaymentTenders.AddTender("3", "Karta", "", decimal.Zero, 0, false, PaymentTenders.enm_RoundingMode.RoundEndDecimalNearest, 0, false);
            }
            catch (Exception myEx)
            {
                _AppEngine.TrackError(myEx, TraceEventType.Error, 3, CONST_ClassName + " - z_InitializePaymentTenders: " + myEx.Message + ".");
            }
        }

        /// <summary>
        /// The flag is checked and set on the calling thread before Task.Run, so a second tap
        /// returns a completed task instead of queuing another run. All further work runs off the
        /// UI thread, which is why every dialog goes through Device.BeginInvokeOnMainThread. The
        /// steps run in this order: validate, require a non-zero tender, build the items, reject
        /// underpayment, trim overpayment, optionally use the bank terminal, then register and
        /// report.
        /// </summary>
        private Task z_BillRegister()
        {
            if (lc_BillRegisterInProgress == true)
                return Task.CompletedTask;
            lc_BillRegisterInProgress = true;

            return Task.Run(async () =>
            {
                try
                {
                    Solletia.Basic.Exceptions.ZalvonoException myEx = null;

                    myEx = Solletia.Basic.Exceptions.ZalvonoException.GetDefault();

                    lc_BillRegisterInProgress = true;

                    myEx = z_BillRegister_Validation();
                    // The dialog is only queued on the main thread and the worker returns at once
                    // without waiting for it. The finally block still clears the in-progress flag
                    // and re-enables sleep.
                    if (myEx.Result == false)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                        return;
                    }

                    // At least one tender must be non-zero; all three at zero is reported as "no
                    // payment type".
                    if (prp_Show_CashValueDecimal == decimal.Zero && prp_Show_StationeryValueDecimal == decimal.Zero && prp_Show_PaymentCardValueDecimal == decimal.Zero)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", Resources.Language.AppResources.msg_BilRegisterErr_NotPaymentType, "OK");
                        });
                        return;
                    }

                    var tmp_BillRegisterArg = new AppEngine.Communication.WebServiceClientBase.cls_BillRegisterArg();
                    tmp_BillRegisterArg.IDNumBillOpen = BillOpen.IDNum;
                    tmp_BillRegisterArg.PaymentTypes = new System.Collections.Generic.List<AppEngine.Communication.WebServiceClientBase.cls_BillRegisterPaymentTypeItem>();

                    AppEngine.Communication.WebServiceClientBase.cls_BillRegisterPaymentTypeItem tmp_PaymentTypeItem = null;
                    AppEngine.Communication.WebServiceClientBase.cls_BillRegisterPaymentTypeItem tmp_PaymentTypeItemPaymentCard = null;

                    // One item is built per non-zero tender, in cash, stationery, card order. Each
                    // item's name comes from the payment type catalogue entry with the matching
                    // register type, or from a fixed fallback when none exists. Both price fields
                    // start at the entered amount.
                    if (prp_Show_CashValueDecimal != decimal.Zero)
                    {
                        tmp_PaymentTypeItem = new AppEngine.Communication.WebServiceClientBase.cls_BillRegisterPaymentTypeItem();
                        var tmp_FoundPaymentType_Cash = _AppEngine.RunTimeData.PaymentTypesFeatures.GetPaymentType(AppEngine.AppEngineClasses.RunTimeDataClasses.PaymentTypesFeatures.cls_PaymentType.enm_BillRegisterType.FiscalBill_Cash);
                        if (tmp_FoundPaymentType_Cash == null)
                            tmp_PaymentTypeItem.PaymentType = "Hotovosť";
                        else
                            tmp_PaymentTypeItem.PaymentType = tmp_FoundPaymentType_Cash.Name;
                        tmp_PaymentTypeItem.Price_PaymentType_Penny = prp_Show_CashValueDecimal;
                        tmp_PaymentTypeItem.Price_Payment = prp_Show_CashValueDecimal;
                        tmp_BillRegisterArg.PaymentTypes.Add(tmp_PaymentTypeItem);
                    }

                    if (prp_Show_StationeryValueDecimal != decimal.Zero)
                    {
                        tmp_PaymentTypeItem = new AppEngine.Communication.WebServiceClientBase.cls_BillRegisterPaymentTypeItem();
                        var tmp_FoundPaymentType_Stationery = _AppEngine.RunTimeData.PaymentTypesFeatures.GetPaymentType(AppEngine.AppEngineClasses.RunTimeDataClasses.PaymentTypesFeatures.cls_PaymentType.enm_BillRegisterType.FiscalBill_Stationery);
                        if (tmp_FoundPaymentType_Stationery == null)
                            tmp_PaymentTypeItem.PaymentType = "Ceniny";
                        else
                            tmp_PaymentTypeItem.PaymentType = tmp_FoundPaymentType_Stationery.Name;
                        tmp_PaymentTypeItem.Price_PaymentType_Penny = prp_Show_StationeryValueDecimal;
                        tmp_PaymentTypeItem.Price_Payment = prp_Show_StationeryValueDecimal;
                        tmp_BillRegisterArg.PaymentTypes.Add(tmp_PaymentTypeItem);
                    }

                    if (prp_Show_PaymentCardValueDecimal != decimal.Zero)
                    {
                        tmp_PaymentTypeItemPaymentCard = new AppEngine.Communication.WebServiceClientBase.cls_BillRegisterPaymentTypeItem();
                        var tmp_FoundPaymentType_CreditCard = _AppEngine.RunTimeData.PaymentTypesFeatures.GetPaymentType(AppEngine.AppEngineClasses.RunTimeDataClasses.PaymentTypesFeatures.cls_PaymentType.enm_BillRegisterType.FiscalBill_CreditCard);
                        if (tmp_FoundPaymentType_CreditCard == null)
                            tmp_PaymentTypeItemPaymentCard.PaymentType = "Platobná karta";
                        else
                            tmp_PaymentTypeItemPaymentCard.PaymentType = tmp_FoundPaymentType_CreditCard.Name;
                        tmp_PaymentTypeItemPaymentCard.Price_PaymentType_Penny = prp_Show_PaymentCardValueDecimal;
                        tmp_PaymentTypeItemPaymentCard.Price_Payment = prp_Show_PaymentCardValueDecimal;
                        tmp_BillRegisterArg.PaymentTypes.Add(tmp_PaymentTypeItemPaymentCard);
                    }

                    // The sum of the entered decimals is compared against BillOpen.TotalPrice, not
                    // against the total with tip.
                    var tmp_TotalPrice = prp_Show_CashValueDecimal + prp_Show_StationeryValueDecimal + prp_Show_PaymentCardValueDecimal;

                    // Underpayment stops here, before IsRunning is set and before anything is
                    // sent.
                    if (tmp_TotalPrice < BillOpen.TotalPrice)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", Resources.Language.AppResources.msg_BilRegisterErr_PaymentPennySmall, "OK");
                        });
                        return;
                    }

                    // Overpayment is taken off the first item in the list, which is the cash item
                    // whenever cash is non-zero. For example, with a total of 18.40, cash 20.00
                    // and card 0, the sum is 20.00, so Price_Payment becomes 20.00 - 1.60 = 18.40
                    // while Price_PaymentType_Penny stays 20.00.
                    if (tmp_TotalPrice > BillOpen.TotalPrice)
                        tmp_BillRegisterArg.PaymentTypes[0].Price_Payment = tmp_BillRegisterArg.PaymentTypes[0].Price_Payment - (tmp_TotalPrice - BillOpen.TotalPrice);

                    // Set only after all early returns, so rejected input never shows the busy
                    // state.
                    IsRunning = true;

                    bool tmp_DoBillRegister = true;

                    // The bank terminal is used only when a card amount is entered and the bill's
                    // transaction state is not already Complete. A Complete state goes straight to
                    // registration.
                    if (prp_Show_PaymentCardValueDecimal != decimal.Zero && BillOpen.PaymentInfo_TransactionState != Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_PaymentInfo_TransactionState.Complete)
                    {
                        // Device sleep is disabled while the terminal runs; the finally block
                        // re-enables it on every exit of the worker.
                        _AppEngine.IsSleepEnabled = false;
                        var tmp_ZalvonoEx = await _AppEngine.RunTimeData.BillFeatures.SetBillOpenDoBankTerminalAsync(true, prp_Show_CashValueDecimal, prp_Show_PaymentCardValueDecimal, BillOpen);
                        myEx = tmp_ZalvonoEx;
                        if (myEx.Result == false)
                        {
                            // Error numbers 23 and 12 leave tmp_DoBillRegister true, so the bill
                            // is still registered and myEx is overwritten by BillRegister's
                            // result. Any other terminal error is rewrapped with its full message
                            // and its number, and it stops registration.
                            if (myEx.ErrNumber == 23 || myEx.ErrNumber == 12)
                            {
                                // dobyť údaje o platbe nemohol, platbu vykonámu z pokladne. Samostatnou FIS platobnou kartou.
                            }
                            else
                            {
                                myEx = Solletia.Basic.Exceptions.ZalvonoException.Get(myEx.GetFullMessage(), myEx.ErrNumber);
                                tmp_DoBillRegister = false;
                            }
                        }
                        else
                        {
                            // After a successful terminal call the bill is refreshed. A failed
                            // refresh, or a state still in Process, opens PaymentAwaitPage and
                            // waits for it.
                            myEx = _AppEngine.RunTimeData.BillFeatures.BillRefresh(true);   // Načítanie informácií o účtenke % platbe kartou.
                            if (myEx.Result == false || _AppEngine.RunTimeData.BillFeatures.BillOpen.PaymentInfo_TransactionState == Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_PaymentInfo_TransactionState.Process)
                            {
                                // The page is created on this worker thread but pushed on the main
                                // thread. The worker then awaits PageTaskClosed and a further 500
                                // ms before reading IsCanceled.
                                var tmp_PaymentAwaitPage = new GARVETRA.UI.WaiterPages.Bill.PaymentAwaitPage(_AppEngine);

                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await _AppEngine.GARVETRANavigation.Navigation.PushAsync(tmp_PaymentAwaitPage);

                                    try
                                    {
                                        // Exceptions from BankPaymentTestResult are only written
                                        // to the console; they do not reach the worker's catch
                                        // block.
                                        await tmp_PaymentAwaitPage._PaymentAwaitViewModel.BankPaymentTestResult();
                                    }
                                    catch (Exception e)
                                    {
                                        System.Console.WriteLine(e.Message);
                                    }
                                });

                                await tmp_PaymentAwaitPage.PageTaskClosed;
                                await Task.Delay(500);

                                // A cancelled wait becomes error 9175, whose message carries the
                                // bill's PaymentInfo_Text, and registration is skipped.
                                if (tmp_PaymentAwaitPage._PaymentAwaitViewModel.IsCanceled == true)
                                {
                                    var tmp_RetMessage = "Platobná transakcia nebola vykonaná. " + Environment.NewLine + Environment.NewLine + BillOpen.PaymentInfo_Text;
                                    myEx = Solletia.Basic.Exceptions.ZalvonoException.Get(tmp_RetMessage, 9175);
                                    tmp_DoBillRegister = false;
                                }

                            }

                            // Even without cancellation, the engine's current bill must end in
                            // Complete after the refresh; any other state produces the same 9175
                            // error.
                            if (tmp_DoBillRegister && _AppEngine.RunTimeData.BillFeatures.BillOpen.PaymentInfo_TransactionState != Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_PaymentInfo_TransactionState.Complete)
                            {
                                // Aj po čakaní je stav platby iný ako Complete, teda vyhlasujem chybu.
                                var tmp_RetMessage = "Platobná transakcia nebola vykonaná. " + Environment.NewLine + Environment.NewLine + BillOpen.PaymentInfo_Text;
                                myEx = Solletia.Basic.Exceptions.ZalvonoException.Get(tmp_RetMessage, 9175);
                                tmp_DoBillRegister = false;
                            }
                        }
                    }

                    if (tmp_DoBillRegister)
                        myEx = _AppEngine.RunTimeData.BillFeatures.BillRegister(true, tmp_BillRegisterArg);

                    // Stored on every path that reaches here, whether it is a success, a terminal
                    // error or a registration error. The Show_StatusText assignment below then
                    // refreshes the icon and color.
                    BillOpen.IsRegisteredResult = myEx;

                    // On failure the message is shown and the error status label is set; the bill
                    // list is not reloaded.
                    if (myEx.Result == false)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            if (myEx.TraceEventType == TraceEventType.Error && prp_Show_PaymentCardValueDecimal != decimal.Zero)
                            {
                                await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                            }
                            else
                                await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                        Show_StatusText = Resources.Language.AppResources.lbl_BillRegisterStatusText_Err;
                    }
                    else
                    {
                        // A successful result may still carry a message, which is shown as
                        // information.
                        if (string.IsNullOrEmpty(myEx.Message) == false)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                            });
                        }

                        // ExceptionData, when present, is appended in brackets, otherwise [?]; for
                        // example, data 1234 yields the OK label followed by " [1234].".
                        if (myEx.ExceptionData == null)
                            Show_StatusText = Resources.Language.AppResources.lbl_BillRegisterStatusText_OK + " " + "[?]" + ".";
                        else
                            Show_StatusText = Resources.Language.AppResources.lbl_BillRegisterStatusText_OK + " " + "[" + myEx.ExceptionData + "]" + ".";

                        // Open bills are reloaded only after success. The result replaces myEx but
                        // is not checked afterwards.
                        myEx = _AppEngine.RunTimeData.LoadBillsOpen(true, true, false, false);
                    }
                    BillOpen.RefreshUI();
                    // IsRunning is reset here on the normal path and in the catch block on an
                    // exception.
                    IsRunning = false;
                }
                catch (Exception myEx)
                {
                    _AppEngine.TrackError(myEx, TraceEventType.Error, 3, CONST_ClassName + " - z_BillRegister: " + myEx.Message + ".");
                    IsRunning = false;
                }
                finally
                {
                    // Cleared on every exit, including the early validation returns, so editing is
                    // possible again.
                    lc_BillRegisterInProgress = false;
                    _AppEngine.IsSleepEnabled = true;
                }
            });
        }

        /// <summary>
        /// Accepts only payment types whose BillRegisterType is NoFiscalBill. Unlike
        /// z_BillRegister, it ignores the entered tenders and, after a yes/no confirmation, sends
        /// one item for the engine bill's full TotalPrice.
        /// </summary>
        private Task z_BillRegister_InternalEvidence(AppEngine.AppEngineClasses.RunTimeDataClasses.PaymentTypesFeatures.cls_PaymentType u_PaymentType)
        {
            return Task.Run(() =>
            {
                try
                {
                    Solletia.Basic.Exceptions.ZalvonoException myEx = null;
                    myEx = Solletia.Basic.Exceptions.ZalvonoException.GetDefault();

                    // Each rejection below only queues a dialog and ends the worker; nothing has
                    // been sent or marked busy yet.
                    if (u_PaymentType == null)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", "Chyba - parameter typu platby nie je zadaný.", "OK");
                        });
                        return;
                    }

                    if (u_PaymentType.BillRegisterType != AppEngine.AppEngineClasses.RunTimeDataClasses.PaymentTypesFeatures.cls_PaymentType.enm_BillRegisterType.NoFiscalBill)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", "Nesprávny typ platby.", "OK");
                        });
                        return;
                    }

                    myEx = z_BillRegister_Validation();
                    if (myEx.Result == false)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                        return;
                    }

                    // Everything from the confirmation onward, including the BillRegister call,
                    // runs on the main thread. The outer worker ends as soon as this block is
                    // queued, so its catch cannot see these exceptions; the inner catch logs them.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                        // Answering No returns before IsRunning is set, so nothing changes.
                        if (await _Page.DisplayAlert("GARVETRA", string.Format(Resources.Language.AppResources.msg_BilRegister_NoFiscalBill_Question, u_PaymentType.Name), Resources.Language.AppResources.msgBox_Yes, Resources.Language.AppResources.msgBox_No) == false)
                            return;

                        IsRunning = true;
                        var tmp_BillRegisterArg = new AppEngine.Communication.WebServiceClientBase.cls_BillRegisterArg();

                        tmp_BillRegisterArg.IDNumBillOpen = BillOpen.IDNum;
                        tmp_BillRegisterArg.PaymentTypes = new System.Collections.Generic.List<AppEngine.Communication.WebServiceClientBase.cls_BillRegisterPaymentTypeItem>();
                        var tmp_PaymentTypeItem = new AppEngine.Communication.WebServiceClientBase.cls_BillRegisterPaymentTypeItem();
                        tmp_PaymentTypeItem.PaymentType = u_PaymentType.Name;
                        // Both price fields take the engine bill's total, so no change is computed
                        // on this path.
                        tmp_PaymentTypeItem.Price_Payment = _AppEngine.RunTimeData.BillFeatures.BillOpen.TotalPrice;
                        tmp_PaymentTypeItem.Price_PaymentType_Penny = _AppEngine.RunTimeData.BillFeatures.BillOpen.TotalPrice;
                        tmp_BillRegisterArg.PaymentTypes.Add(tmp_PaymentTypeItem);

                        myEx = _AppEngine.RunTimeData.BillFeatures.BillRegister(true, tmp_BillRegisterArg);

                        BillOpen.IsRegisteredResult = myEx;

                        if (myEx.Result == false)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                            });
                            Show_StatusText = Resources.Language.AppResources.lbl_BillRegisterStatusText_Err;
                        }
                        else
                        {
                            if (myEx.ExceptionData == null)
                                Show_StatusText = Resources.Language.AppResources.lbl_BillRegisterStatusText_OK + " " + "[?]" + ".";
                            else
                                Show_StatusText = Resources.Language.AppResources.lbl_BillRegisterStatusText_OK + " " + "[" + myEx.ExceptionData + "]" + ".";

                            myEx = _AppEngine.RunTimeData.LoadBillsOpen(true, true, false, false);
                        }
                        BillOpen.RefreshUI();
                        IsRunning = false;
                        // Returns to the tables page after both success and failure, once the
                        // status is stored.
                        await _AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.Waiter_Tables, true);
                        return;
                        }
                        catch (Exception ex)
                        {
                            _AppEngine.TrackError(ex, TraceEventType.Error, 3, CONST_ClassName + " - z_BillRegister_InternelEvidence: " + ex.Message + ".");
                            IsRunning = false;
                        }
                    });
                }
                catch (Exception myEx)
                {
                    _AppEngine.TrackError(myEx, TraceEventType.Error, 3, CONST_ClassName + " - z_BillRegister_InternelEvidence: " + myEx.Message + ".");
                    IsRunning = false;
                }
            });
        }

        /// <summary>
        /// Same shape as the internal-evidence path, but charged to a hotel account. It requires a
        /// catalogue payment type with register type HotelAccount and sends the account's IDNum
        /// together with one item for the full total.
        /// </summary>
        private Task z_BillRegister_HotelAccount(AppEngine.AppEngineClasses.RunTimeDataClasses.HotelAccountsFeatures.cls_HotelAccounts u_HotelAccount)
        {
            return Task.Run(() =>
            {
                try
                {
                    Solletia.Basic.Exceptions.ZalvonoException myEx = null;
                    myEx = Solletia.Basic.Exceptions.ZalvonoException.GetDefault();

                    // Set before the checks; the finally block resets it when the worker ends,
                    // which happens once the confirmation has been queued.
                    IsRunning = true;
                    if (u_HotelAccount == null)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", "Chyba - parameter hotelový účet nie je zadaný.", "OK");
                        });
                        return;
                    }

                    myEx = z_BillRegister_Validation();
                    if (myEx.Result == false)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                        return;
                    }

                    // Without a HotelAccount payment type in the catalogue, the bill cannot be
                    // charged, so the user is told and nothing is sent.
                    var tmp_FoundPaymentTypeHotel = _AppEngine.RunTimeData.PaymentTypesFeatures.GetPaymentType(AppEngine.AppEngineClasses.RunTimeDataClasses.PaymentTypesFeatures.cls_PaymentType.enm_BillRegisterType.HotelAccount);
                    if (tmp_FoundPaymentTypeHotel == null)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", Resources.Language.AppResources.msg_BilRegister_Hotel_PaymenyNotFound, "OK");
                        });
                        return;
                    }

                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                        if (await _Page.DisplayAlert("GARVETRA", string.Format(Resources.Language.AppResources.msg_BilRegister_Hotel_Question, u_HotelAccount.Name), Resources.Language.AppResources.msgBox_Yes, Resources.Language.AppResources.msgBox_No) == false)
                            return;

                        var tmp_BillRegisterArg = new AppEngine.Communication.WebServiceClientBase.cls_BillRegisterArg();

                        tmp_BillRegisterArg.IDNumBillOpen = BillOpen.IDNum;
                        // The account id is carried on the argument itself, while the payment item
                        // carries the catalogue payment type's name.
                        tmp_BillRegisterArg.IDNumHotelAccount = u_HotelAccount.IDNum;

                        tmp_BillRegisterArg.PaymentTypes = new System.Collections.Generic.List<AppEngine.Communication.WebServiceClientBase.cls_BillRegisterPaymentTypeItem>();
                        var tmp_PaymentTypeItem = new AppEngine.Communication.WebServiceClientBase.cls_BillRegisterPaymentTypeItem();
                        tmp_PaymentTypeItem.PaymentType = tmp_FoundPaymentTypeHotel.Name;
                        tmp_PaymentTypeItem.Price_Payment = _AppEngine.RunTimeData.BillFeatures.BillOpen.TotalPrice;
                        tmp_PaymentTypeItem.Price_PaymentType_Penny = _AppEngine.RunTimeData.BillFeatures.BillOpen.TotalPrice;
                        tmp_BillRegisterArg.PaymentTypes.Add(tmp_PaymentTypeItem);

                        myEx = _AppEngine.RunTimeData.BillFeatures.BillRegister(true, tmp_BillRegisterArg);

                        BillOpen.IsRegisteredResult = myEx;

                        if (myEx.Result == false)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                            });
                            Show_StatusText = Resources.Language.AppResources.lbl_BillRegisterStatusText_Err;
                        }
                        else
                        {
                            if (myEx.ExceptionData == null)
                                Show_StatusText = Resources.Language.AppResources.lbl_BillRegisterStatusText_OK + " " + "[?]" + ".";
                            else
                                Show_StatusText = Resources.Language.AppResources.lbl_BillRegisterStatusText_OK + " " + "[" + myEx.ExceptionData + "]" + ".";

                            myEx = _AppEngine.RunTimeData.LoadBillsOpen(true, true, false, false);
                        }
                        BillOpen.RefreshUI();
                        IsRunning = false;
                        // Returns to the tables page after both success and failure.
                        await _AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.Waiter_Tables, true);
                        return;
                        }
                        catch (Exception ex)
                        {
                            _AppEngine.TrackError(ex, TraceEventType.Error, 3, CONST_ClassName + " - z_BillRegister_HotelAccount: " + ex.Message + ".");
                            IsRunning = false;
                        }
                    });
                }
                catch (Exception myEx)
                {
                    _AppEngine.TrackError(myEx, TraceEventType.Error, 3, CONST_ClassName + " - z_BillRegister_HotelAccount: " + myEx.Message + ".");
                    IsRunning = false;
                }
                finally
                {
                    IsRunning = false;
                }
            });
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure wins: already registered, empty bill,
        /// no items, items not yet sent, items not in the order book. Only the first check reads
        /// the BillOpen property; the rest read the engine's current bill. An exception becomes a
        /// failed result carrying its message, so callers test Result without catching.
        /// </summary>
        private Solletia.Basic.Exceptions.ZalvonoException z_BillRegister_Validation()
        {
            var xRetVal = Solletia.Basic.Exceptions.ZalvonoException.GetDefault();

            try
            {
                if (BillOpen.IsRegistered == true)
                {
                    xRetVal = Solletia.Basic.Exceptions.ZalvonoException.Get(Resources.Language.AppResources.msg_BilRegisterErr_HasRegistered);
                    return xRetVal;
                }

                if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IsEmpty == true)
                {
                    xRetVal = Solletia.Basic.Exceptions.ZalvonoException.Get(Resources.Language.AppResources.msg_BillSendErr_BillIsEmpty);
                    return xRetVal;
                }

                if (_AppEngine.RunTimeData.BillFeatures.BillOpen.Items.Count == 0)
                {
                    xRetVal = Solletia.Basic.Exceptions.ZalvonoException.Get(Resources.Language.AppResources.msg_BilRegisterErr_NoItems);
                    return xRetVal;
                }

                if (_AppEngine.RunTimeData.BillFeatures.BillOpen.GetCountItemsNeedToSend() != 0)
                {
                    xRetVal = Solletia.Basic.Exceptions.ZalvonoException.Get(Resources.Language.AppResources.msg_Bill_NoSendedBillItems);
                    return xRetVal;
                }

                if (_AppEngine.RunTimeData.BillFeatures.BillOpen.GetCountItemsNotOrderBook() != 0)
                {
                    // The message is formatted with the bill's name.
                    xRetVal = Solletia.Basic.Exceptions.ZalvonoException.Get(string.Format(Resources.Language.AppResources.lbl_Waiter_BillItemNotPrinted, BillOpen.Name));
                    return xRetVal;
                }

                xRetVal.Result = true;
                return xRetVal;
            }
            catch (Exception myEx)
            {
                _AppEngine.TrackError(myEx, TraceEventType.Error, 1, CONST_ClassName + " - z_BillRegister_Validation: " + myEx.Message + ".");
                return Solletia.Basic.Exceptions.ZalvonoException.Get(myEx.Message);
            }
        }

        /// <summary>
        /// Skipped while a registration runs or after the bill is registered. Otherwise it clears
        /// all tender prices and puts the full amount due into tender 1. UpdateTender then rewrites
        /// all three fields, so the stationery and card fields read empty.
        /// </summary>
        private Task z_PaymentType_TouchCash()
        {
            return Task.Run(() =>
            {
                try
                {
                    var myEx = Solletia.Basic.Exceptions.ZalvonoException.GetDefault();

                    if (lc_BillRegisterInProgress == true)
                        return;

                    if (BillOpen.IsRegistered == true)
                        return;

                    lc_PaymentTenders.ClearPrices();
                    // AmountDue is turned into text here and parsed back by UpdateTender through
                    // ValDec.
                    UpdateTender("1", lc_PaymentTenders.AmountDue.ToString());
                }
                catch (Exception myEx)
                {
                    _AppEngine.TrackError(myEx, TraceEventType.Error, 3, CONST_ClassName + " - z_PaymentType_TouchCash: " + myEx.Message + ".");
                }
            });
        }

        /// <summary>
        /// Same steps as the cash handler, but fills tender 2, the stationery field.
        /// </summary>
        private Task z_PaymentType_TouchStationery()
        {
            return Task.Run(() =>
            {
                try
                {
                    var myEx = Solletia.Basic.Exceptions.ZalvonoException.GetDefault();

                    if (lc_BillRegisterInProgress == true)
                        return;

                    if (BillOpen.IsRegistered == true)
                        return;

                    lc_PaymentTenders.ClearPrices();
                    UpdateTender("2", lc_PaymentTenders.AmountDue.ToString());
                }
                catch (Exception myEx)
                {
                    _AppEngine.TrackError(myEx, TraceEventType.Error, 3, CONST_ClassName + " - z_PaymentType_TouchCash: " + myEx.Message + ".");
                }
            });
        }

        /// <summary>
        /// Same steps as the cash handler, but fills tender 3, the card field.
        /// </summary>
        private Task z_PaymentType_TouchPaymentCard()
        {
            return Task.Run(() =>
            {
                try
                {
                    var myEx = Solletia.Basic.Exceptions.ZalvonoException.GetDefault();

                    if (lc_BillRegisterInProgress == true)
                        return;

                    if (BillOpen.IsRegistered == true)
                        return;

                    lc_PaymentTenders.ClearPrices();
                    UpdateTender("3", lc_PaymentTenders.AmountDue.ToString());
                }
                catch (Exception myEx)
                {
                    _AppEngine.TrackError(myEx, TraceEventType.Error, 3, CONST_ClassName + " - z_PaymentType_TouchCash: " + myEx.Message + ".");
                }
            });
        }

        /// <summary>
        /// Pushes the tip page onto this page's own navigation stack without animation, whereas
        /// GoBack uses the app's GARVETRA navigation.
        /// </summary>
        private async Task OpenTipPage()
        {
            try
            {
                var tmp_WaiterTipPage = new UI.WaiterPages.Bill.WaiterTipPage(_AppEngine);
                await _Page.Navigation.PushAsync(tmp_WaiterTipPage, false);
            }
            catch (Exception myEx)
            {
                _AppEngine.TrackError(myEx, TraceEventType.Error, 3, CONST_ClassName + " - z_PaymentType_TouchCash: " + myEx.Message + ".");
            }
        }

        /// <summary>
        /// Delegates to GoBackTabbedPage; errors are logged and not rethrown.
        /// </summary>
        public async Task GoBack()
        {
            try
            {
                await _AppEngine.GARVETRANavigation.GoBackTabbedPage();
            }
            catch (Exception myEx)
            {
                _AppEngine.TrackError(myEx, TraceEventType.Error, 3, CONST_ClassName + " - GoBack: " + myEx.Message + ".");
            }
        }

        /// <summary>
        /// Calls GetHotelAccounts with an empty string and only reports failures; this method
        /// stores no list itself. The error dialog is shown on the application's main page rather
        /// than on _Page.
        /// </summary>
        public async Task HotelAccounts_LoadList()
        {
            // Drops overlapping refreshes. The finally block resets the flag even on the early
            // return after an error.
            if (PullToRefreshIsRunning)
                return;

            var myEx = Solletia.Basic.Exceptions.ZalvonoException.GetDefault();

            try
            {
                PullToRefreshIsRunning = true;

                myEx = await _AppEngine.RunTimeData.HotelAccountsFeatures.GetHotelAccounts("");
                if (myEx.Result == false)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("GARVETRA", myEx.Message, "OK");
                    });
                    return;
                }
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 1, CONST_ClassName + " - HotelAccounts_LoadList: " + ex.Message + ".");
            }
            finally
            {
                PullToRefreshIsRunning = false;
            }
        }

        /// <summary>
        /// Rebuilds the tenders and seeds the fields from the engine bill's TotalPriceWithTip. When
        /// the bill's transaction state is Complete or Process, the whole amount goes to the card
        /// field and to tender 3. Otherwise it is shown as cash and as the editable total with tip.
        /// </summary>
        public void PreparePageObjectsForBillRegister()
        {
            Solletia.Basic.Exceptions.ZalvonoException myEx = null;
            try
            {
                myEx = Solletia.Basic.Exceptions.ZalvonoException.GetDefault();
                z_InitializePaymentTenders();

                if (lc_BillRegisterInProgress == true)
                    return;

                lc_PaymentTenders.AmountDue = _AppEngine.RunTimeData.BillFeatures.BillOpen.TotalPriceWithTip;

                if (BillOpen.PaymentInfo_TransactionState == Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_PaymentInfo_TransactionState.Complete || BillOpen.PaymentInfo_TransactionState == Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_PaymentInfo_TransactionState.Process)
                {
                    Show_CashValue = string.Empty;
                    Show_StationeryValue = string.Empty;
                    // In the card branch only tender 3 is written into the calculator, and
                    // Show_TotalPriceWithTipValue is left as it was.
                    Show_PaymentCardValue = lc_PaymentTenders.AmountDue.ToString();
                    myEx = lc_PaymentTenders.UpdateTender("3", lc_PaymentTenders.AmountDue, true);
                    if (myEx.Result == false)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                        return;
                    }
                }
                else
                {
                    // The cash branch sets display strings only and makes no UpdateTender call, so
                    // the calculator holds no entered amount yet.
                    Show_CashValue = lc_PaymentTenders.AmountDue.ToString();
                    Show_StationeryValue = string.Empty;
                    Show_PaymentCardValue = string.Empty;

                    Show_TotalPriceWithTipValue = lc_PaymentTenders.AmountDue.ToString();
                }
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 1, CONST_ClassName + " - PreparePageObjectsForBillRegister: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// Writes one tender by id and then rereads all three tenders from the calculator, so the
        /// fields always mirror what PaymentTenders holds. A zero entry is shown as an empty field;
        /// any other value is formatted with N2, which includes group separators.
        /// </summary>
        public void UpdateTender(string u_Guid, string u_Value)
        {
            Solletia.Basic.Exceptions.ZalvonoException myEx = null;
            try
            {
                myEx = Solletia.Basic.Exceptions.ZalvonoException.GetDefault();

                if (lc_BillRegisterInProgress == true)
                    return;

                if (this.BillOpen.IsRegistered == true)
                    return;

                myEx = lc_PaymentTenders.UpdateTender(u_Guid, Solletia.Basic.Numerics.ValDec(u_Value), true);
                // A rejected update is reported, but the fields and the change are still refreshed
                // from whatever the calculator now holds.
                if (myEx.Result == false)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                    });
                }

                int tmp_Index = -1;
                // IndexOf returns -1 for an unknown id; that field is then left untouched.
                tmp_Index = lc_PaymentTenders.IndexOf("1");
                if (tmp_Index != -1)
                {
                    this.Show_CashValue = (lc_PaymentTenders.Tenders[tmp_Index].Entered == decimal.Zero ? "" : lc_PaymentTenders.Tenders[tmp_Index].Entered.ToString("N2"));
                }

                tmp_Index = lc_PaymentTenders.IndexOf("2");
                if (tmp_Index != -1)
                {
                    this.Show_StationeryValue = (lc_PaymentTenders.Tenders[tmp_Index].Entered == decimal.Zero ? "" : lc_PaymentTenders.Tenders[tmp_Index].Entered.ToString("N2"));
                }

                tmp_Index = lc_PaymentTenders.IndexOf("3");
                if (tmp_Index != -1)
                {
                    this.Show_PaymentCardValue = (lc_PaymentTenders.Tenders[tmp_Index].Entered == decimal.Zero ? "" : lc_PaymentTenders.Tenders[tmp_Index].Entered.ToString("N2"));
                }

                // Change due comes from the calculator's AmountChange after the update.
                Show_CashReturnValue = lc_PaymentTenders.AmountChange.ToString();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 1, CONST_ClassName + " - UpdateTender: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// The tip is the edited total with tip minus the engine bill's TotalPrice, and it is
        /// written back to the bill's TipsService. For example, a total of 18.40 and an entered
        /// 20.00 give a tip of 1.60 and an amount due of 20.00. That amount is then put into the
        /// first non-zero tender in cash, stationery, card order; if all three are zero, no tender
        /// is updated. Exceptions are rethrown to the caller.
        /// </summary>
        public void CalculateTipValue()
        {
            try
            {
                _AppEngine.RunTimeData.BillFeatures.BillOpen.TipsService = (this.prp_Show_TotalPriceWithTipValueDecimal - _AppEngine.RunTimeData.BillFeatures.BillOpen.TotalPrice);
                this.Show_TipValue = _AppEngine.RunTimeData.BillFeatures.BillOpen.TipsService.ToString("0.00");

                lc_PaymentTenders.AmountDue = this.prp_Show_TotalPriceWithTipValueDecimal;

                if (this.prp_Show_CashValueDecimal != decimal.Zero)
                {
                    UpdateTender("1", lc_PaymentTenders?.AmountDue.ToString());
                }
                else
                if (this.prp_Show_StationeryValueDecimal != decimal.Zero)
                {
                    UpdateTender("2", lc_PaymentTenders?.AmountDue.ToString());
                }
                else
                if (this.prp_Show_PaymentCardValueDecimal != decimal.Zero)
                {
                    UpdateTender("3", lc_PaymentTenders?.AmountDue.ToString());
                }

                // Refreshes the bill's formatted total on the view after the tip has changed.
                OnPropertyChanged("Show_PriceTotal_WithTips_WithCurrency");
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion Methods

        #region IDisposable Support

        /// <summary>
        /// Makes repeated Dispose calls do nothing.
        /// </summary>
        private bool disposedValue = false; // Zistit nadbytočné volania

        /// <summary>
        /// Only the bill reference is released, and only when called from Dispose(); an error is
        /// logged and the object is still marked disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        prp_BillOpen = null;
                    }
                }
                catch (Exception myEx)
                {
                    _AppEngine.TrackError(myEx, TraceEventType.Error, 3, CONST_ClassName + " - Dispose: " + myEx.Message + ".");
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Support
    }
}
