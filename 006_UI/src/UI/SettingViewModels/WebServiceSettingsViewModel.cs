/*
 * Edits the web service connection settings. The address, user name, password and SSL flag start
 * from WebServiceSettings and are held only in this view model until Connect. The values can be
 * typed or filled from a scanned waiter login QR code: z_QRCodeScan leaves the scanned text in
 * lc_QRCodeData and z_QRCodeDataDecode parses it. ConnectCommand runs Connection on a background
 * thread, which saves the values, clears runtime data, turns demo mode off and connects through
 * the app engine. It then either shows the error or navigates to the work page.
 */
using CommunityToolkit.Mvvm.Input;
using Solletia.Basic.Exceptions;
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppConfiguration;
using GARVETRA.Resources.Language;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Xamarin.Forms;
using static GARVETRA.AppEngine.AppEngine;
using static GARVETRA.AppEngine.AppNavigation;

namespace GARVETRA.UI.SettingViewModels
{
    public class WebServiceSettingsViewModel : BaseViewModel
    {
        #region fields

        /// <summary>
        /// Used as the prefix of TrackError messages and passed to the base class.
        /// </summary>
        private const string CONST_ClassName = "Connection";

        /// <summary>
        /// Text of the last scan. Empty means nothing was scanned, which is how the scan command
        /// decides whether to decode.
        /// </summary>
        private string lc_QRCodeData = string.Empty;

        #endregion

        #region Commands

        private ICommand _BackCommand;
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

        private ICommand _ScanQRcodeCommand;
        public ICommand ScanQRcodeCommand
        {
            get
            {
                return _ScanQRcodeCommand;
            }
            private set
            {
                if (object.Equals(_ScanQRcodeCommand, value))
                {
                    return;
                }
                _ScanQRcodeCommand = value;
                OnPropertyChanged(nameof(ScanQRcodeCommand));
            }
        }

        private ICommand _ConnectCommand;
        public ICommand ConnectCommand
        {
            get
            {
                return _ConnectCommand;
            }
            private set
            {
                if (object.Equals(_ConnectCommand, value))
                {
                    return;
                }
                _ConnectCommand = value;
                OnPropertyChanged(nameof(ConnectCommand));
            }
        }

        #endregion

        #region References

        private readonly ContentPage _Page;

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// InitializeCommands runs before the values load, so the commands exist even if reading
        /// WebServiceSettings throws.
        /// </summary>
        public WebServiceSettingsViewModel(ContentPage u_Page, AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                _Page = u_Page;

                InitializeCommands();

                // Backing fields are set directly, so loading raises no PropertyChanged.
                prp_IPAddress = _AppEngine.AppConfigurationGARVETRA.WebServiceSettings.IPAddress;
                prp_UserName = _AppEngine.AppConfigurationGARVETRA.WebServiceSettings.UserName;
                prp_Password = _AppEngine.AppConfigurationGARVETRA.WebServiceSettings.UserPassword;
                prp_SSL = _AppEngine.AppConfigurationGARVETRA.WebServiceSettings.SSL;
            }
            catch (Exception m_Exception)
            {
                _AppEngine.TrackError(m_Exception, System.Diagnostics.TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(WebServiceSettingsViewModel)}: Constructor {m_Exception.Message}.");
            }
        }

        #endregion

        #region UI Properties

        private string prp_IPAddress;
        /// <summary>
        /// These four setters only store the value and notify; nothing reaches WebServiceSettings
        /// until Connection calls z_SaveUserCredentials.
        /// </summary>
        public string IPAddress
        {
            get
            {
                return prp_IPAddress;
            }

            set
            {
                if (string.Equals(prp_IPAddress, value, StringComparison.Ordinal))
                {
                    return;
                }
                prp_IPAddress = value;
                OnPropertyChanged(nameof(IPAddress));
            }
        }

        private string prp_UserName;
        public string UserName
        {
            get
            {
                return prp_UserName;
            }

            set
            {
                if (string.Equals(prp_UserName, value, StringComparison.Ordinal))
                {
                    return;
                }
                prp_UserName = value;
                OnPropertyChanged(nameof(UserName));
            }
        }

        private string prp_Password;
        public string Password
        {
            get
            {
                return prp_Password;
            }

            set
            {
                if (string.Equals(prp_Password, value, StringComparison.Ordinal))
                {
                    return;
                }
                prp_Password = value;
                OnPropertyChanged(nameof(Password));
            }
        }

        private bool prp_SSL;
        /// <summary>
        /// Filled from IsSecure when a waiter login QR code is decoded.
        /// </summary>
        public bool SSL
        {
            get
            {
                return prp_SSL;
            }

            set
            {
                if (prp_SSL == value)
                {
                    return;
                }
                prp_SSL = value;
                OnPropertyChanged(nameof(SSL));
            }
        }

        #endregion

        #region METHODS

        private void InitializeCommands()
        {
            try
            {
                this.BackCommand = new Command(async () => await this.GoBack());

                ScanQRcodeCommand = new Command(async () =>
                {
                    try
                    {
                        // The scan runs first. Decoding starts only if the scan produced text, and
                        // IsRunning is true only while decoding.
                        _AppEngine.ThisDevice.Vibrate();
                        await z_QRCodeScan();

                        if (string.IsNullOrEmpty(lc_QRCodeData) == false)
                        {
                            IsRunning = true;
                            await z_QRCodeDataDecode(lc_QRCodeData);
                            IsRunning = false;
                        }
                    }
                    catch (Exception m_Exception)
                    {
                        _AppEngine.TrackError(m_Exception, System.Diagnostics.TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(InitializeCommands)} - OpenSettingsCommand: {m_Exception.Message}.");
                    }
                });

                ConnectCommand = new Command(async () =>
                {
                    try
                    {
                        // IsRunning stays true while Connection runs. Connection logs its own
                        // errors, so the flag is reset afterwards.
                        IsRunning = true;
                        await Connection();
                        IsRunning = false;
                    }
                    catch (Exception m_Exception)
                    {
                        _AppEngine.TrackError(m_Exception, System.Diagnostics.TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(InitializeCommands)}: {m_Exception.Message}.");
                    }
                });
            }
            catch (Exception m_Exception)
            {
                _AppEngine.TrackError(m_Exception, System.Diagnostics.TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(InitializeCommands)}: {m_Exception.Message}.");
            }
        }

        /// <summary>
        /// Same back navigation as the waiter settings page; errors are logged.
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

        #region Scan QR Code 

        private async Task z_QRCodeScan()
        {
            try
            {
                // Both are cleared first so a cancelled scan cannot leave an earlier result to be
                // decoded again.
                _AppEngine.RunTimeData.QRCodeData.Clear();
                lc_QRCodeData = string.Empty;

                // Restricts the scanner to QR codes and asks it to decode each frame more
                // thoroughly.
                var t_Scanner = new ZXing.Mobile.MobileBarcodeScanningOptions
                {
                    PossibleFormats = new List<ZXing.BarcodeFormat>
                    {
                        ZXing.BarcodeFormat.QR_CODE
                    },
                    TryHarder = true,
                };

                var t_scannerPage = new ZXing.Mobile.MobileBarcodeScanner
                {
                    CancelButtonText = "Späť",
                };

                t_scannerPage.AutoFocus();

                // A null result leaves lc_QRCodeData empty, so the command skips decoding.
                var t_Result = await t_scannerPage.Scan(t_Scanner);
                if (t_Result != null)
                {
                    lc_QRCodeData = t_Result.ToString();
                    _AppEngine.ThisDevice.Vibrate();
                }
            }
            catch (Exception m_Exception)
            {
                _AppEngine.TrackError(m_Exception, System.Diagnostics.TraceEventType.Error, 3, $"{CONST_ClassName} - z_ScanQRCode: {m_Exception.Message}.");
            }
        }

        /// <summary>
        /// Parses the text on a thread-pool thread; alerts are posted back to the main thread.
        /// </summary>
        private Task z_QRCodeDataDecode(string u_QrCodeData)
        {
            return Task.Run(() =>
            {
                try
                {
                    cls_QRCodeData t_QrCodeData = null;

                    t_QrCodeData = new cls_QRCodeData();

                    ZalvonoException m_MyEx = t_QrCodeData.DecodeQRCodeData(u_QrCodeData);
                    // A parse failure shows the decoder's own message and leaves the fields
                    // unchanged.
                    if (m_MyEx.Result == false)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", m_MyEx.Message, "OK");
                        });
                    }
                    else
                    {
                        // A code that decodes but has another QRCodeType is rejected with
                        // msg_Setting_QRCode_ReadNoWaiter, and the current address and login stay
                        // as they were.
                        if (t_QrCodeData.QRCodeType != cls_QRCodeData.enm_QRCodeType.WebServiceLogin_Waiter)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await _Page.DisplayAlert("GARVETRA", AppResources.msg_Setting_QRCode_ReadNoWaiter, "OK");
                            });
                        }
                        else
                        {
                            // Only here are the fields overwritten. They are not saved until
                            // Connect, so the user can still edit them first.
                            IPAddress = t_QrCodeData.IPAddress;
                            UserName = t_QrCodeData.UserName;
                            Password = t_QrCodeData.Password;
                            SSL = t_QrCodeData.IsSecure;
                        }
                    }
                }
                catch (Exception m_Exception)
                {
                    _AppEngine.TrackError(m_Exception, System.Diagnostics.TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(z_QRCodeDataDecode)}: {m_Exception.Message}.");
                }
            });

        }

        #endregion

        #region Connect 

        /// <summary>
        /// Runs on a thread-pool thread, so the blocking Wait below does not hold the UI thread.
        /// Every UI action is posted back with BeginInvokeOnMainThread.
        /// </summary>
        private Task Connection()
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException m_MyEx = ZalvonoException.GetDefault();

                    // The values on screen are saved first. A save failure is only logged, so the
                    // connect attempt still runs.
                    z_SaveUserCredentials();

                    _AppEngine.RunTimeData.Clear();

                    // Bei Verbindung zu einem Server ist immer im Arbeitsmodus
                    if (_AppEngine.AppConfigurationGARVETRA.UserSettings.DemoMode != UserSettings.enm_DemoMode.DemoDisabled)
                    {
                        // Saved only when demo mode was on, so repeated connects cause no extra
                        // writes.
                        _AppEngine.AppConfigurationGARVETRA.UserSettings.DemoMode = UserSettings.enm_DemoMode.DemoDisabled;
                        _AppEngine.AppConfigurationGARVETRA.UserSettings.Save();
                    }


                    // Wait blocks until the connect task ends; its result carries a Result flag
                    // and a Message.
                    var TaskResult = _AppEngine.Connect();
                    TaskResult.Wait();

                    // On failure, the message is shown under the connect-to-web-service title; on
                    // success, the app moves to the WorkAfterConnect page.
                    if (TaskResult.Result.Result == false)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert(AppResources.msg_Title_ConnectToWebservice, TaskResult.Result.Message, "OK");
                        });
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.WorkAfterConnect, true);
                        });
                    }
                }
                catch (Exception m_Exception)
                {
                    _AppEngine.TrackError(m_Exception, System.Diagnostics.TraceEventType.Error, 3, $"{CONST_ClassName} - Connect: {m_Exception.Message}.");
                }
            });


        }

        /// <summary>
        /// Copies the four bound values into WebServiceSettings and saves them together.
        /// </summary>
        private void z_SaveUserCredentials()
        {
            try
            {
                _AppEngine.AppConfigurationGARVETRA.WebServiceSettings.IPAddress = IPAddress;
                _AppEngine.AppConfigurationGARVETRA.WebServiceSettings.UserName = UserName;
                _AppEngine.AppConfigurationGARVETRA.WebServiceSettings.UserPassword = Password;
                _AppEngine.AppConfigurationGARVETRA.WebServiceSettings.SSL = SSL;

                _AppEngine.AppConfigurationGARVETRA.WebServiceSettings.Save();
            }
            catch (Exception m_Exception)
            {
                _AppEngine.TrackError(m_Exception, System.Diagnostics.TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(z_SaveUserCredentials)}: {m_Exception.Message}.");
            }
        }

        #endregion

        #endregion
    }
}
