/*
 * Backs the waiter settings page. Each bindable property mirrors one value in the app engine's
 * UserSettings, and setting it through the property writes the new value and saves the settings at
 * once, logging any failure through TrackError. The constructor fills the properties from
 * UserSettings in Load_Controls, mostly by writing the backing fields so that loading neither
 * saves nor notifies, and then creates the back command. The payment terminal switch works
 * differently: switching it on starts a background connection check, z_PaymentTerminal_Verify, and
 * only that check's result is stored. While a check is running, further toggles are ignored.
 */
using CommunityToolkit.Mvvm.Input;
using Solletia.Basic.Exceptions;
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppConfiguration;
using GARVETRA.Helpers.WaiterSettings;
using GARVETRA.Resources.Language;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace GARVETRA.UI.SettingViewModels
{
    /// <summary>
    /// Each settings setter skips equal values, raises PropertyChanged, then writes UserSettings
    /// and saves. If that write throws, the exception is logged and the new value stays shown even
    /// though it may not have been stored.
    /// </summary>
    public class WaiterSettingsViewModel : BaseViewModel
    {
        /// <summary>
        /// Prefix for every TrackError message written by this class.
        /// </summary>
        private const string CONST_ClassName = "WaiterSettingsViewModel";

        #region Commands

        private ICommand _BackCommand;
        /// <summary>
        /// Set once in InitializeCommands; the private setter keeps the view from replacing it.
        /// </summary>
        public ICommand BackCommand
        {
            get
            {
                return _BackCommand;
            }

            private set
            {
                if (object.Equals(_BackCommand, value))
                {
                    return;
                }
                _BackCommand = value;
                OnPropertyChanged(nameof(BackCommand));
            }
        }
        #endregion

        #region Fields

        /// <summary>
        /// Starts as an already completed task so the first toggle of Waiter_PaymentTerminal passes
        /// the IsCompleted guard. It is replaced by the running check each time the terminal is
        /// switched on.
        /// </summary>
        private Task _Waiter_PaymentTerminal_Verify_Task = Task.CompletedTask;

        #endregion

        #region References

        /// <summary>
        /// Page used to show the alerts raised by the payment terminal setting and its check.
        /// </summary>
        private readonly ContentPage _Page;

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Errors from loading or command setup are logged rather than thrown, so the page still
        /// gets a view model, possibly with default values.
        /// </summary>
        public WaiterSettingsViewModel(ContentPage u_Page, AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                _Page = u_Page;
                // _AppEngine has to be set before Load_Controls, because that method and the
                // setters it calls read and save UserSettings through it.
                _AppEngine = u_AppEngine;

                Load_Controls();
                InitializeCommands();
            }
            catch (Exception m_Exception)
            {
                _AppEngine.TrackError(m_Exception, System.Diagnostics.TraceEventType.Error, 3, CONST_ClassName + " - AboutViewModel Constructor: " + m_Exception.Message + ".");
            }
        }

        #endregion

        #region UI Properties

        #region Waiter Vollbildmodus

        private WaiterTablesSpan _SelectedWaiterTableSpan;
        /// <summary>
        /// Selected column count for the table view; choosing an entry stores its SpanCount in
        /// UserSettings and saves.
        /// </summary>
        public WaiterTablesSpan SelectedWaiterTableSpan
        {
            get
            {
                return _SelectedWaiterTableSpan;
            }

            set
            {
                if (object.Equals(_SelectedWaiterTableSpan, value))
                {
                    return;
                }
                _SelectedWaiterTableSpan = value;
                OnPropertyChanged(nameof(SelectedWaiterTableSpan));
                try
                {
                    // A null selection is shown but never written to the settings.
                    if (_SelectedWaiterTableSpan == null)
                    {
                        return;
                    }

                    // Only SpanCount of the selected entry is persisted, not the entry itself;
                    // Load_Controls maps the stored count back to a list entry.
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_TablesSpanCount = _SelectedWaiterTableSpan.SpanCount;
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Save();
                }
                catch (Exception m_Exception)
                {
                    _AppEngine.TrackError(m_Exception, System.Diagnostics.TraceEventType.Error, 3, CONST_ClassName + " - Waiter_TablesSpanCount: Property " + m_Exception.Message + ".");
                }
            }
        }

        private ObservableCollection<WaiterTablesSpan> _WaiterTablesSpan_List;
        /// <summary>
        /// Choices offered for the table span, built once in Load_Controls.
        /// </summary>
        public ObservableCollection<WaiterTablesSpan> WaiterTablesSpan_List
        {
            get
            {
                return _WaiterTablesSpan_List;
            }

            set
            {
                if (object.Equals(_WaiterTablesSpan_List, value))
                {
                    return;
                }
                _WaiterTablesSpan_List = value;
                OnPropertyChanged(nameof(WaiterTablesSpan_List));
            }
        }

        #endregion

        #region Einstellungsbutton

        private bool _WaiterBillMenuPositionLeft;
        /// <summary>
        /// Bound as a switch: true stores enm_Waiter_BillMenuPosition.Left, false stores Right, and
        /// the settings are then saved.
        /// </summary>
        public bool WaiterBillMenuPositionLeft
        {
            get
            {
                return _WaiterBillMenuPositionLeft;
            }

            set
            {
                if (_WaiterBillMenuPositionLeft == value)
                {
                    return;
                }
                _WaiterBillMenuPositionLeft = value;
                OnPropertyChanged(nameof(WaiterBillMenuPositionLeft));
                OnPropertyChanged("SelectedWaiterBillMenuPositionLeft");
                try
                {
                    if (value == false)
                    {
                        _AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_BillMenuPositionLeft = UserSettings.enm_Waiter_BillMenuPosition.Right;
                    }
                    else
                    {
                        _AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_BillMenuPositionLeft = UserSettings.enm_Waiter_BillMenuPosition.Left;
                    }

                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Save();
                }
                catch (Exception m_Exception)
                {
                    _AppEngine.TrackError(m_Exception, System.Diagnostics.TraceEventType.Error, 3, CONST_ClassName + " - WaiterBillMenuPosition: Property " + m_Exception.Message + ".");
                }
            }
        }

        private ObservableCollection<WaiterBillMenuPosition> _WaiterBillMenuPosition_List;
        public ObservableCollection<WaiterBillMenuPosition> WaiterBillMenuPosition_List
        {
            get
            {
                return _WaiterBillMenuPosition_List;
            }

            set
            {
                if (object.Equals(_WaiterBillMenuPosition_List, value))
                {
                    return;
                }
                _WaiterBillMenuPosition_List = value;
                OnPropertyChanged(nameof(WaiterBillMenuPosition_List));
            }
        }
        
        #endregion

        #region Kategorien

        private bool _Waiter_ShowCategoriesName;
        /// <summary>
        /// Whether category names are shown; stored under the same name in UserSettings and saved
        /// on each change.
        /// </summary>
        public bool Waiter_ShowCategoriesName
        {
            get
            {
                return _Waiter_ShowCategoriesName;
            }

            set
            {
                if (_Waiter_ShowCategoriesName == value)
                {
                    return;
                }
                _Waiter_ShowCategoriesName = value;
                OnPropertyChanged(nameof(Waiter_ShowCategoriesName));
                try
                {
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_ShowCategoriesName = value;
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Save();
                }
                catch (Exception m_Exception)
                {
                    _AppEngine.TrackError(m_Exception, System.Diagnostics.TraceEventType.Error, 3, CONST_ClassName + " - " + nameof(Waiter_ShowCategoriesName) + ": Property " + m_Exception.Message + ".");
                }
            }
        }

        #endregion

        #region Verkauf

        private bool _Waiter_QuickSale_ShowSideDishMenu;
        /// <summary>
        /// Whether the side dish menu opens in quick sale; stored under the same name in
        /// UserSettings and saved on each change.
        /// </summary>
        public bool Waiter_QuickSale_ShowSideDishMenu
        {
            get
            {
                return _Waiter_QuickSale_ShowSideDishMenu;
            }

            set
            {
                if (_Waiter_QuickSale_ShowSideDishMenu == value)
                {
                    return;
                }
                _Waiter_QuickSale_ShowSideDishMenu = value;
                OnPropertyChanged(nameof(Waiter_QuickSale_ShowSideDishMenu));
                try
                {
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_QuickSale_ShowSideDishMenu = value;
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Save();
                }
                catch (Exception m_Exception)
                {
                    _AppEngine.TrackError(m_Exception, System.Diagnostics.TraceEventType.Error, 3, CONST_ClassName + " - " + nameof(Waiter_QuickSale_ShowSideDishMenu) + ": Property " + m_Exception.Message + ".");
                }
            }
        }

        #endregion

        #region Zahlungen

        private bool _Waiter_PaymentTerminal;
        /// <summary>
        /// The setter never sets this flag to true directly; only z_PaymentTerminal_Verify does,
        /// after a successful connection.
        /// </summary>
        public bool Waiter_PaymentTerminal
        {
            get
            {
                return _Waiter_PaymentTerminal;
            }

            set
            {
                try
                {
                    if (_Waiter_PaymentTerminal == value)
                    {
                        return;
                    }
                    // While a verification is still running, any toggle is ignored, and the
                    // finally block re-notifies so the switch shows the unchanged value again.
                    if (_Waiter_PaymentTerminal_Verify_Task.IsCompleted == false)
                    {
                        return;
                    }

                    if (value == true)
                    {
                        // Only Android goes on to the check. iOS and every other platform show a
                        // not-available message and return, leaving the flag false.
                        switch (Device.RuntimePlatform)
                        {
                            case Device.Android:
                                {

                                    break;
                                }

                            case Device.iOS:
                                {
                                    _Page.DisplayAlert("GARVETRA", AppResources.msg_WaiterSettings_TerminalNotAvailableOniOS, "OK");
                                    return;
                                }

                            default:
                                {
                                    _Page.DisplayAlert("GARVETRA", AppResources.msg_WaiterSettings_TerminalNotAvailable, "OK");
                                    return;
                                }
                        }
                    }

                    if (value == false)
                    {
                        // Switching off disconnects the terminal and then falls through to store
                        // false and save.
                        _AppEngine.RunTimeData.PaymentTerminal.Disconnect();
                    }
                    else
                    {
                        // Switching on starts the check in the background and returns without
                        // storing anything, so the backing field stays false until the check
                        // reports success.
                        _Waiter_PaymentTerminal_Verify_Task = Task.Run(async () =>
                        {
                            await z_PaymentTerminal_Verify();
                        });
                        return;
                    }

                    // Reached only when switching off, since every switch-on path returns earlier.
                    _Waiter_PaymentTerminal = value;
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_PaymentTerminal = value;
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Save();
                }
                catch (Exception m_Exception)
                {
                    _AppEngine.TrackError(m_Exception, System.Diagnostics.TraceEventType.Error, 3, CONST_ClassName + " - " + nameof(Waiter_PaymentTerminal) + ": Property " + m_Exception.Message + ".");
                }
                finally
                {
                    // Raised on every path, including rejected and pending changes, so a bound
                    // switch snaps back to the value actually held in _Waiter_PaymentTerminal.
                    // Example: the user turns it on under iOS, the alert appears, and the switch
                    // returns to off.
                    OnPropertyChanged(nameof(Waiter_PaymentTerminal));
                }
            }
        }

        #endregion

        #region Pin

        private string _Waiter_PIN;
        /// <summary>
        /// Changes are compared ordinally and stored as entered, including empty text, then saved
        /// at once.
        /// </summary>
        public string Waiter_PIN
        {
            get
            {
                return _Waiter_PIN;
            }

            set
            {
                if (string.Equals(_Waiter_PIN, value, StringComparison.Ordinal))
                {
                    return;
                }

                _Waiter_PIN = value;
                OnPropertyChanged(nameof(Waiter_PIN));
                try
                {
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_PIN = _Waiter_PIN;
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Save();
                }
                catch (Exception m_Exception)
                {
                    _AppEngine.TrackError(m_Exception, System.Diagnostics.TraceEventType.Error, 3, CONST_ClassName + " - WaiterPIN: Property " + m_Exception.Message + ".");
                }
            }
        }

        #endregion

        #region Einstellungen

        private bool _Waiter_MergeItems;
        /// <summary>
        /// Plain on/off preference, stored under the same name in UserSettings and saved on each
        /// change; the next two properties follow the same pattern.
        /// </summary>
        public bool Waiter_MergeItems
        {
            get
            {
                return _Waiter_MergeItems;
            }

            set
            {
                if (_Waiter_MergeItems == value)
                {
                    return;
                }

                _Waiter_MergeItems = value;
                OnPropertyChanged(nameof(Waiter_MergeItems));
                try
                {
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_MergeItems = _Waiter_MergeItems;
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Save();
                }
                catch (Exception m_Exception)
                {
                    _AppEngine.TrackError(m_Exception, System.Diagnostics.TraceEventType.Error, 3, CONST_ClassName + " - " + nameof(Waiter_MergeItems) + ": Property " + m_Exception.Message + ".");
                }
            }
        }

        private bool _Waiter_ClosePageAfterSearch;
        public bool Waiter_ClosePageAfterSearch
        {
            get
            {
                return _Waiter_ClosePageAfterSearch;
            }

            set
            {
                if (_Waiter_ClosePageAfterSearch == value)
                {
                    return;
                }

                _Waiter_ClosePageAfterSearch = value;
                OnPropertyChanged(nameof(Waiter_ClosePageAfterSearch));
                try
                {
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_ClosePageAfterSearch = value;
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Save();
                }
                catch (Exception m_Exception)
                {
                    _AppEngine.TrackError(m_Exception, System.Diagnostics.TraceEventType.Error, 3, CONST_ClassName + " - " + nameof(Waiter_ClosePageAfterSearch) + ": Property " + m_Exception.Message + ".");
                }
            }
        }

        private bool _Waiter_ShowImages;
        public bool Waiter_ShowImages
        {
            get
            {
                return _Waiter_ShowImages;
            }

            set
            {
                if (_Waiter_ShowImages == value)
                {
                    return;
                }

                _Waiter_ShowImages = value;
                OnPropertyChanged(nameof(Waiter_ShowImages));
                try
                {
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_ShowImages = value;
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Save();
                }
                catch (Exception m_Exception)
                {
                    _AppEngine.TrackError(m_Exception, System.Diagnostics.TraceEventType.Error, 3, CONST_ClassName + " - " + nameof(Waiter_ShowImages) + ": Property " + m_Exception.Message + ".");
                }
            }
        }

        #endregion

        #endregion

        #region METHODS

        private void InitializeCommands()
        {
            try
            {
                // The command runs GoBack, which logs its own errors, so none reach the command.
                this.BackCommand = new Command(async () => await GoBack());
            }
            catch (Exception m_Exception)
            {
                _AppEngine.TrackError(m_Exception, System.Diagnostics.TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(InitializeCommands)}: {m_Exception.Message}.");
            }
        }

        /// <summary>
        /// Each block has its own try, so a failure in one group of settings still lets the later
        /// groups load.
        /// </summary>
        private void Load_Controls()
        {
            try
            {
                WaiterTablesSpan_List = new ObservableCollection<WaiterTablesSpan>()
                {
                    new WaiterTablesSpan("2", "b"),
                    new WaiterTablesSpan("3", "c"),
                };

                // Goes through the property setter, so a match is also written back and saved. If
                // the stored count matches neither entry, FirstOrDefault gives null and the setter
                // returns early, leaving no selection.
                SelectedWaiterTableSpan = WaiterTablesSpan_List.FirstOrDefault(pro => pro.SpanCount == _AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_TablesSpanCount);
            }
            catch (Exception m_Exception)
            {
                _AppEngine.TrackError(m_Exception, System.Diagnostics.TraceEventType.Error, 3, CONST_ClassName + " - " + nameof(Load_Controls) + ": WaiterTablesSpan " + m_Exception.Message + ".");
            }

            try
            {
                // Also goes through the setter. A stored Left turns the field from false to true
                // and saves again, while Right equals the default false, so the setter returns
                // before saving.
                if (_AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_BillMenuPositionLeft == UserSettings.enm_Waiter_BillMenuPosition.Left)
                {
                    WaiterBillMenuPositionLeft = true;
                }
                else
                {
                    WaiterBillMenuPositionLeft = false;
                }
            }
            catch (Exception m_Exception)
            {
                _AppEngine.TrackError(m_Exception, System.Diagnostics.TraceEventType.Error, 3, CONST_ClassName + " - " + nameof(Load_Controls) + ": Waiter_BillMenuPosition " + m_Exception.Message + ".");
            }

            try
            {
                // These write the backing fields directly, so loading neither raises
                // PropertyChanged nor saves again.
                _Waiter_ShowCategoriesName = _AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_ShowCategoriesName;

                _Waiter_QuickSale_ShowSideDishMenu = _AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_QuickSale_ShowSideDishMenu;

                // Loads the stored terminal flag without running a connection check.
                _Waiter_PaymentTerminal = _AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_PaymentTerminal;
                _Waiter_PIN = _AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_PIN;

                _Waiter_MergeItems = _AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_MergeItems;
                _Waiter_ClosePageAfterSearch = _AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_ClosePageAfterSearch;
                _Waiter_ShowImages = _AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_ShowImages;
            }
            catch (Exception m_Exception)
            {
                _AppEngine.TrackError(m_Exception, System.Diagnostics.TraceEventType.Error, 3, CONST_ClassName + " - Other Settings: " + m_Exception.Message + ".");
            }
        }

        #region Einstellungsbutton 

        /// <summary>
        /// Connects only as a probe and disconnects right away; the outcome of ConnectAsync decides
        /// the setting.
        /// </summary>
        private async Task z_PaymentTerminal_Verify()
        {
            try
            {
                // Only its Result flag is used; it is what gets stored.
                ZalvonoException m_MyEx = await _AppEngine.RunTimeData.PaymentTerminal.ConnectAsync();

                _AppEngine.RunTimeData.PaymentTerminal.Disconnect();
                // UI changes and the alert are marshalled to the main thread because this runs
                // inside Task.Run.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        // The backing field is written directly so the setter's check is not
                        // started again. Example: the switch is turned on and ConnectAsync reports
                        // true, so the field becomes true, the switch shows on, and true is saved.
                        // If it reports false, the field stays false, nothing is saved, and the
                        // not-installed alert is shown.
                        if (_Waiter_PaymentTerminal != m_MyEx.Result)
                        {
                            _Waiter_PaymentTerminal = m_MyEx.Result;
                            OnPropertyChanged(nameof(Waiter_PaymentTerminal));

                            _AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_PaymentTerminal = _Waiter_PaymentTerminal;
                            _AppEngine.AppConfigurationGARVETRA.UserSettings.Save();
                        }

                        if (m_MyEx.Result == false)
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_WaiterSettings_TerminalNotInstalled, "OK");
                        }
                    }
                    catch (Exception)
                    {

                    }
                });
            }
            catch (Exception)
            {

            }
        }

        #endregion

        /// <summary>
        /// Public so it can be called outside BackCommand too; navigation errors are logged, not
        /// thrown.
        /// </summary>
        public async Task GoBack()
        {
            try
            {
                await _AppEngine.GARVETRANavigation.GoBack(true);
            }
            catch (Exception m_Exception)
            {
                _AppEngine.TrackError(m_Exception, System.Diagnostics.TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(GoBack)}: {m_Exception.Message}.");
            }
        }



        #endregion
    }
}
