// CustomerScanQRCodeViewModel: missing from the first commit, written from its callers (CustomerScanQRCodePage.xaml / .xaml.cs).
using Solletia.Basic.Exceptions;
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppConfiguration;
using GARVETRA.Resources.Language;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Language = GARVETRA.Helpers.Language.Language;

namespace GARVETRA.UI.NavigationViewModel
{
    /// <summary>
    /// CustomerScanQRCodeViewModel - the guest's start page: language, settings, scan of the table's QR code
    /// </summary>
    public class CustomerScanQRCodeViewModel : BaseViewModel
    {
        #region ' Constants '

        /// <summary>
        /// CONST_ClassName
        /// </summary>
        private const string CONST_ClassName = "CustomerScanQRCode";

        /// <summary>
        /// Web page shown on the start page
        /// </summary>
        private const string CONST_UrlGARVETRA = "https://www.company.example";

        /// <summary>
        /// Error numbers of cls_QRCodeData.DecodeQRCodeData
        /// </summary>
        private const int CONST_ErrNumber_QRCodeEmpty = 9200;
        private const int CONST_ErrNumber_QRCodeNoParameters = 9160;

        /// <summary>
        /// Demo mode: the guest's table, one of the demo client's tables
        /// </summary>
        private const int CONST_Demo_TableNumber = 1;

        #endregion

        #region ' Private fields '

        /// <summary>
        /// Command - LogoTouchCommand
        /// </summary>
        private System.Windows.Input.ICommand _LogoTouchCommand = null;

        /// <summary>
        /// Command - OpenPageSettingCommand
        /// </summary>
        private System.Windows.Input.ICommand _OpenPageSettingCommand = null;

        /// <summary>
        /// Command - ScanQRcodeCommand
        /// </summary>
        private System.Windows.Input.ICommand _ScanQRcodeCommand = null;

        /// <summary>
        /// Command - UrlGARVETRACommand
        /// </summary>
        private System.Windows.Input.ICommand _UrlGARVETRACommand = null;

        /// <summary>
        /// Page View
        /// </summary>
        private ContentPage _Page = null;

        /// <summary>
        /// Languages of the UI
        /// </summary>
        private ObservableCollection<Language> prp_Languages = null;

        /// <summary>
        /// Selected language of the UI
        /// </summary>
        private Language prp_SelectedLanguage = null;

        #endregion

        #region ' Commands '

        /// <summary>
        /// Command - LogoTouchCommand
        /// </summary>
        public System.Windows.Input.ICommand LogoTouchCommand
        {
            get => _LogoTouchCommand;
            private set { if (Equals(_LogoTouchCommand, value)) return; _LogoTouchCommand = value; this.OnPropertyChanged(nameof(this.LogoTouchCommand)); }
        }

        /// <summary>
        /// Command - OpenPageSettingCommand
        /// </summary>
        public System.Windows.Input.ICommand OpenPageSettingCommand
        {
            get => _OpenPageSettingCommand;
            private set { if (Equals(_OpenPageSettingCommand, value)) return; _OpenPageSettingCommand = value; this.OnPropertyChanged(nameof(this.OpenPageSettingCommand)); }
        }

        /// <summary>
        /// Command - ScanQRcodeCommand
        /// </summary>
        public System.Windows.Input.ICommand ScanQRcodeCommand
        {
            get => _ScanQRcodeCommand;
            private set { if (Equals(_ScanQRcodeCommand, value)) return; _ScanQRcodeCommand = value; this.OnPropertyChanged(nameof(this.ScanQRcodeCommand)); }
        }

        /// <summary>
        /// Command - UrlGARVETRACommand
        /// </summary>
        public System.Windows.Input.ICommand UrlGARVETRACommand
        {
            get => _UrlGARVETRACommand;
            private set { if (Equals(_UrlGARVETRACommand, value)) return; _UrlGARVETRACommand = value; this.OnPropertyChanged(nameof(this.UrlGARVETRACommand)); }
        }

        #endregion

        #region ' Constructors '

        /// <summary>
        /// Constructor of class
        /// </summary>
        public CustomerScanQRCodeViewModel(ContentPage u_Page, GARVETRA.AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                this._Page = u_Page;

                this.InitializeCommands();

                this.prp_Languages = this._AppEngine.AppConfigurationGARVETRA.SupportLanguages;
                this.prp_SelectedLanguage = this._AppEngine.AppConfigurationGARVETRA.UserSettings.Language_UI;
            }
            catch (Exception ex)
            {
                this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - CustomerScanQRCodeViewModel - Constructor: {ex.Message}.");
            }
        }

        #endregion

        #region ' Public properties '

        /// <summary>
        /// Languages of the UI
        /// </summary>
        public ObservableCollection<Language> Languages
        {
            get { return this.prp_Languages; }
        }

        /// <summary>
        /// Selected language of the UI: the choice switches the app's language (as in the settings)
        /// </summary>
        public Language SelectedLanguage
        {
            get { return this.prp_SelectedLanguage; }
            set
            {
                if (value == null || Equals(this.prp_SelectedLanguage, value)) return;
                try
                {
                    this._AppEngine.AppConfigurationGARVETRA.UserSettings.SetLanguage(value);
                    this.prp_SelectedLanguage = value;
                    this.OnPropertyChanged(nameof(this.SelectedLanguage));
                    this.OnPropertyChanged(nameof(this.Button_ScanQRCode_Text));
                }
                catch (Exception ex)
                {
                    this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - SelectedLanguage: {ex.Message}.");
                }
            }
        }

        /// <summary>
        /// Text of the button: in demo mode the app connects to its own demo data without a QR code
        /// </summary>
        public string Button_ScanQRCode_Text
        {
            get { return this.z_IsDemoMode() ? AppResources.btn_Demo : AppResources.btn_ScanQRCode; }
        }

        /// <summary>
        /// The web link is shown in demo mode
        /// </summary>
        public bool WWWLinkShow
        {
            get { return this.z_IsDemoMode(); }
        }

        /// <summary>
        /// Refresh of the values that the settings may have changed
        /// </summary>
        public void RefreshUI()
        {
            try
            {
                this.prp_SelectedLanguage = this._AppEngine.AppConfigurationGARVETRA.UserSettings.Language_UI;
                this.OnPropertyChanged(nameof(this.SelectedLanguage));
                this.OnPropertyChanged(nameof(this.Button_ScanQRCode_Text));
                this.OnPropertyChanged(nameof(this.WWWLinkShow));
            }
            catch (Exception ex)
            {
                this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - RefreshUI error: {ex.Message}.");
            }
        }

        #endregion

        #region ' Private methods '

        /// <summary>
        /// Initialize Commands
        /// </summary>
        private void InitializeCommands()
        {
            try
            {
                this.LogoTouchCommand = new Command(() =>
                {
                });

                this.OpenPageSettingCommand = new Command(async () =>
                {
                    try
                    {
                        this.IsRunning = true;
                        this._AppEngine.Logout(true);
                        await this._AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.Settings_Main, true);
                    }
                    catch (Exception ex)
                    {
                        this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - InitializeCommands - OpenPageSettingCommand: {ex.Message}.");
                    }
                    finally
                    {
                        this.IsRunning = false;
                    }
                });

                this.ScanQRcodeCommand = new Command(async () =>
                {
                    if (this.IsRunning) { return; }
                    try
                    {
                        string ls_QRCodeData = null;

                        // Demo mode: the app's own demo data, no QR code to read.
                        if (!this.z_IsDemoMode())
                        {
                            this._AppEngine.ThisDevice.Vibrate();
                            ls_QRCodeData = await this.z_QRCodeScan();
                            if (ls_QRCodeData == null) { return; }
                        }

                        this.IsRunning = true;
                        await this.z_ConnectTask(ls_QRCodeData);
                    }
                    catch (Exception ex)
                    {
                        this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - InitializeCommands - ScanQRcodeCommand: {ex.Message}.");
                    }
                    finally
                    {
                        this.IsRunning = false;
                    }
                });

                this.UrlGARVETRACommand = new Command(async () =>
                {
                    try
                    {
                        await Launcher.OpenAsync(new Uri(CONST_UrlGARVETRA));
                    }
                    catch (Exception ex)
                    {
                        this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - InitializeCommands - UrlGARVETRACommand: {ex.Message}.");
                    }
                });
            }
            catch (Exception ex)
            {
                this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Initialize_Commands: {ex.Message}.");
            }
        }

        /// <summary>
        /// Demo mode is on
        /// </summary>
        private bool z_IsDemoMode()
        {
            return this._AppEngine.AppConfigurationGARVETRA.UserSettings.DemoMode != UserSettings.enm_DemoMode.DemoDisabled;
        }

        /// <summary>
        /// Scan of the QR code: its text, null when the scan was cancelled
        /// </summary>
        private async Task<string> z_QRCodeScan()
        {
            try
            {
                var ls_Options = new ZXing.Mobile.MobileBarcodeScanningOptions
                {
                    PossibleFormats = new List<ZXing.BarcodeFormat>
                    {
                        ZXing.BarcodeFormat.QR_CODE
                    },
                    TryHarder = true,
                };

                var ls_Scanner = new ZXing.Mobile.MobileBarcodeScanner
                {
                    CancelButtonText = AppResources.msgBox_Close,
                };

                ls_Scanner.AutoFocus();

                var ls_Result = await ls_Scanner.Scan(ls_Options);
                if (ls_Result != null)
                {
                    this._AppEngine.ThisDevice.Vibrate();
                    return ls_Result.Text ?? string.Empty;
                }
            }
            catch (Exception ex)
            {
                this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - z_QRCodeScan: {ex.Message}.");
            }
            return null;
        }

        /// <summary>
        /// The table's QR code: decode, connect to its server, load the data and open the guest's pages
        /// </summary>
        private Task z_ConnectTask(string u_QRCodeData)
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException ls_ZalvonoException = ZalvonoException.GetDefault();

                    GARVETRA.AppEngine.AppEngine.cls_QRCodeData ls_QRCodeData = new GARVETRA.AppEngine.AppEngine.cls_QRCodeData();
                    if (u_QRCodeData != null)
                    {
                        ls_ZalvonoException = ls_QRCodeData.DecodeQRCodeData(u_QRCodeData);
                        if (!ls_ZalvonoException.Result)
                        {
                            this._AppEngine.Logger.TraceEvent(TraceEventType.Warning, 3, "{0} - QR code refused: {1}", CONST_ClassName, ls_ZalvonoException.Message);
                            this.z_ShowMessage(z_GetQRCodeValidationMessage(ls_ZalvonoException));
                            return;
                        }
                    }
                    else
                    {
                        // Demo mode: no code is scanned, the guest gets a demo table as a scanned code would give him his.
                        ls_QRCodeData.TableNumber = CONST_Demo_TableNumber;
                    }

                    // A new guest: the data of the last table goes, Connect() takes the address and the table from the scanned code.
                    this._AppEngine.RunTimeData.Clear();
                    this._AppEngine.RunTimeData.QRCodeData = ls_QRCodeData;

                    Task<ZalvonoException> ls_ConnectTask = this._AppEngine.Connect();
                    ls_ConnectTask.Wait();
                    if (!ls_ConnectTask.Result.Result)
                    {
                        this.z_ShowMessage(ls_ConnectTask.Result.Message);
                        return;
                    }

                    if (this._AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter)
                    {
                        // The server serves waiters: their start page (as the waiter's login does the other way round).
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await this._AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.WorkAfterConnect, true);
                        });
                        return;
                    }

                    ls_ZalvonoException = this._AppEngine.AppDataLoad(true, true);
                    if (!ls_ZalvonoException.Result)
                    {
                        this.z_ShowMessage(ls_ZalvonoException.ErrNumber == 9210 ? AppResources.msg_LoadDataCommon_ErrorTimeout : ls_ZalvonoException.Message);
                        return;
                    }

                    if (this._AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_FoodDelivery)
                    {
                        // A delivery guest has no table: his own bill, sent with his data at the payment.
                        this._AppEngine.RunTimeData.BillFeatures.BillDeliveryNew();
                    }

                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await this._AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.CustomerTabbedPage, true);
                    });
                }
                catch (Exception ex)
                {
                    this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - z_ConnectTask: {ex.Message}.");
                }
            });
        }

        /// <summary>
        /// Message of a refused QR code, in the language of the UI where the resources hold it
        /// </summary>
        private static string z_GetQRCodeValidationMessage(ZalvonoException u_ZalvonoException)
        {
            switch (u_ZalvonoException.ErrNumber)
            {
                case CONST_ErrNumber_QRCodeEmpty:
                    return AppResources.msg_QRCodeValidation_EmptyString;
                case CONST_ErrNumber_QRCodeNoParameters:
                    return AppResources.msg_QRCodeValidation_NoParameters;
                case 0:
                    // The text could not be decrypted: not a code of this app.
                    return AppResources.msg_QRCodeValidation_InvalidFormat;
                default:
                    return u_ZalvonoException.Message;
            }
        }

        /// <summary>
        /// Message to the guest
        /// </summary>
        private void z_ShowMessage(string u_Message)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await this._Page.DisplayAlert("GARVETRA", u_Message, "OK");
            });
        }

        #endregion
    }
}
