/*
 * Backs the main settings page: it reads the UI language, the supported languages and the
 * dark-mode flag from the user settings, and exposes commands that open the sub-settings pages or
 * close the app. The constructor loads values first and then builds the commands. Each open
 * command raises IsRunning, navigates through the app engine, and then clears it. Setting DarkMode
 * or SelectedLanguage writes the choice back to the user settings at once. Going back either
 * returns to the previous page or, in demo mode, clears runtime data, reconnects and opens the
 * after-connect page. Every failure is logged through TrackError rather than thrown.
 */
using Solletia.Basic.Exceptions;
using GARVETRA.AppEngine;
using static GARVETRA.AppEngine.RunTimeData;
using GARVETRA.Helpers.Language;
using GARVETRA.Interfaces.CloseApplication;
using GARVETRA.UI.NavigationPages;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
namespace GARVETRA.UI.SettingViewModels
{
	public class MainSettingsViewModel : BaseViewModel
	{
		/// <summary>
		/// Passed to the base class and used as the prefix of every error message logged here.
		/// </summary>
		private const String CONST_ClassName = "Settings";


		#region " Declarations "

		private ICommand _BackCommand;
		private ICommand _OpenWebServiceSettingsCommand;
		private ICommand _OpenLoggingSettingsCommand;
		private ICommand _OpenSettingsDemoCommand;
		private ICommand _OpenAboutCommand;
		private ICommand _OpenNFCSettingsCommand;
		private ICommand _OpenUserSettingsCommand;
		private ICommand _OpenSelectLanguageCommand;


		/// <summary>
		/// Kept only so GoBack can show the connection-failure alert on this page.
		/// </summary>
		private ContentPage _Page;
		private Boolean _DarkMode;
		private ObservableCollection<Language> _Languages;
		/// <summary>
		/// Filled straight from the user settings in Load_Controls, bypassing the setter, so
		/// loading does not call SetLanguage.
		/// </summary>
		private Language prp_SelectedLanguage;
		#endregion

		#region " Constructors "
		/// <summary>
		/// Load_Controls runs before InitializeCommands, so values are set before any command
		/// exists; if either throws, the error is logged and the remaining commands stay null.
		/// </summary>
		public MainSettingsViewModel(ContentPage u_Page, AppEngine.AppEngine u_AppEngine)
			: base(u_AppEngine, CONST_ClassName)
		{
			try
			{
				_Page = u_Page;
				Load_Controls();
				InitializeCommands();
			}
			catch (Exception Exc)
			{
				_AppEngine.TrackError(Exc, TraceEventType.Error, 3,
					($"{CONST_ClassName} - MainSettingsViewModel: Constructor {Exc.Message}."));
			}
		}
		#endregion

		#region " Properties " 
		public ICommand BackCommand
		{
			get => _BackCommand;
			private set
			{
				if (Equals(_BackCommand, value))
					return;
				_BackCommand = value;
				OnPropertyChanged();
			}
		}
		public ICommand OpenWebServiceSettingsCommand
		{
			get => _OpenWebServiceSettingsCommand;
			private set
			{
				if (Equals(_OpenWebServiceSettingsCommand, value))
					return;
				_OpenWebServiceSettingsCommand = value;
				OnPropertyChanged();
			}
		}
		public ICommand OpenLoggingSettingsCommand
		{
			get => _OpenLoggingSettingsCommand;
			private set
			{
				if (Equals(_OpenLoggingSettingsCommand, value))
					return;
				_OpenLoggingSettingsCommand = value;
				OnPropertyChanged();
			}
		}
		public ICommand OpenSettingsDemoCommand
		{
			get => _OpenSettingsDemoCommand;
			private set
			{
				if (Equals(_OpenSettingsDemoCommand, value))
					return;
				_OpenSettingsDemoCommand = value;
				OnPropertyChanged();
			}
		}
		public ICommand OpenAboutCommand
		{
			get => _OpenAboutCommand;
			private set
			{
				if (Equals(_OpenAboutCommand, value))
					return;
				_OpenAboutCommand = value;
				OnPropertyChanged();
			}
		}
		public ICommand OpenNFCSettingsCommand
		{
			get => _OpenNFCSettingsCommand;
			private set
			{
				if (Equals(_OpenNFCSettingsCommand, value))
					return;
				_OpenNFCSettingsCommand = value;
				OnPropertyChanged();
			}
		}
		public ICommand OpenUserSettingsCommand
		{
			get => _OpenUserSettingsCommand;
			private set
			{
				if (Equals(_OpenUserSettingsCommand, value))
					return;
				_OpenUserSettingsCommand = value;
				OnPropertyChanged();
			}
		}
		public ICommand OpenSelectLanguageCommand
		{
			get => _OpenSelectLanguageCommand;
			private set
			{
				if (Equals(_OpenSelectLanguageCommand, value))
					return;
				_OpenSelectLanguageCommand = value;
				OnPropertyChanged();
			}
		}
		public ICommand ExitApplicationCommand
		{
			// A new Command is built on each read of this property; if the platform close service
			// throws, the error is logged and the app stays open.
			get => new Command(() =>
			{
				try
				{
					// A phone has no main window: the app closes itself through its platform (on Android its activity finishes).
					DependencyService.Get<ICloseApplication>().CloseApplication();
				}
				catch (Exception Exc)
				{
					_AppEngine.TrackError(Exc, TraceEventType.Error, 3,
						($"{CONST_ClassName} - ExitApplicationCommand: {Exc.Message}."));
				}
			});

		}
		/// <summary>
		/// The field changes and the UI is notified before the value is saved, so a failed save or
		/// theme refresh still leaves the toggle switched; SetUIEnvironment runs after Save so the
		/// theme follows the stored value.
		/// </summary>
		public Boolean DarkMode
		{
			get => _DarkMode;
			set
			{
				if (_DarkMode == value)
					return;
				_DarkMode = value;
				OnPropertyChanged();
				try
				{
					_AppEngine.AppConfigurationGARVETRA.UserSettings.DarkMode = value;
					_AppEngine.AppConfigurationGARVETRA.UserSettings.Save();
					_AppEngine.ThisDevice.SetUIEnvironment();
				}
				catch (Exception Exc)
				{
					_AppEngine.TrackError(Exc, TraceEventType.Error, 3,
						($"{CONST_ClassName} - DarkMode: Property {Exc.Message}."));
				}
			}
		}

		/// <summary>
		/// Stays null when the configuration has no supported languages, since Load_Controls skips
		/// the assignment in that case.
		/// </summary>
		public ObservableCollection<Language> Languages
		{
			get => _Languages;
			set
			{
				if (Equals(Languages, value))
					return;
				_Languages = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// SetLanguage runs before the field changes, so if it throws, the old selection stays and
		/// no change is raised.
		/// </summary>
		public Language SelectedLanguage
		{
			get => prp_SelectedLanguage;
			set
			{
				if (Equals(prp_SelectedLanguage, value))
					return;
				try
				{
					_AppEngine.AppConfigurationGARVETRA.UserSettings.SetLanguage(value);
					prp_SelectedLanguage = value;
					OnPropertyChanged("SelectedLanguage");
				}
				catch (Exception Exc)
				{
					_AppEngine.TrackError(Exc, TraceEventType.Error, 3,
						($"{CONST_ClassName} - SelectedLanguage: Property {Exc.Message}."));
				}
			}
		}
		#endregion

		#region " Methods "
		/// <summary>
		/// Each command after BackCommand is built in its own try block, so a failure creating one
		/// still lets the later ones be created.
		/// </summary>
		private void InitializeCommands()
		{
			// IsRunning is reset in both the success and catch paths, so the busy indicator drops
			// even when GoBack throws.
			BackCommand = new Command(async () =>
			{
				try
				{
					IsRunning = true;
					await GoBack();
					IsRunning = false;
				}
				catch (Exception Exc)
				{
					_AppEngine.TrackError(Exc, System.Diagnostics.TraceEventType.Error, 3,
						String.Format("{0} - InitializeCommands - GoBack: {1}.", CONST_ClassName, Exc.Message));
					IsRunning = false;
				}
			});
			try
			{
				OpenWebServiceSettingsCommand = new Command(async () =>
				{
					await OpenWebServiceSettings();
				});
			}
			catch (Exception Exc)
			{
				_AppEngine.TrackError(Exc, System.Diagnostics.TraceEventType.Error, 3,
					String.Format("{0} - InitializeCommands: {1}.", CONST_ClassName, Exc.Message));
			}
			try
			{
				OpenSettingsDemoCommand = new Command(async () =>
				{
					IsRunning = true;
					await _AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.Settings_DemoSettings, true);
					IsRunning = false;
				});
				// The data languages that the server sent with the app's data; the next login asks for the data in the chosen one.
				OpenSelectLanguageCommand = new Command(async () =>
				{
					IsRunning = true;
					await _AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.SelectLanguage, true);
					IsRunning = false;
				});
			}
			catch (Exception Exc)
			{
				_AppEngine.TrackError(Exc, System.Diagnostics.TraceEventType.Error, 3,
					String.Format("{0} - InitializeCommands: {1}.", CONST_ClassName, Exc.Message));
			}
			try
			{
				OpenLoggingSettingsCommand = new Command(async () =>
				{
					await OpenLoggingSettings();
				});
			}
			catch (Exception Exc)
			{
				_AppEngine.TrackError(Exc, System.Diagnostics.TraceEventType.Error, 3,
					String.Format("{0} - InitializeCommands: {1}.", CONST_ClassName, Exc.Message));
			}
			try
			{
				OpenUserSettingsCommand = new Command(async () =>
				{
					await OpenUserSettings();
				});
			}
			catch (Exception Exc)
			{
				_AppEngine.TrackError(Exc, System.Diagnostics.TraceEventType.Error, 3,
					String.Format("{0} - InitializeCommands: {1}.", CONST_ClassName, Exc.Message));
			}
			try
			{
				OpenAboutCommand = new Command(async () =>
				{
					await OpenAbout();
				});
			}
			catch (Exception Exc)
			{
				_AppEngine.TrackError(Exc, System.Diagnostics.TraceEventType.Error, 3,
					String.Format("{0} - InitializeCommands: {1}.", CONST_ClassName, Exc.Message));
			}
			try
			{
				OpenNFCSettingsCommand = new Command(async () =>
				{
					await OpenNFCSettings();
				});
			}
			catch (Exception Exc)
			{
				_AppEngine.TrackError(Exc, System.Diagnostics.TraceEventType.Error, 3,
					String.Format("{0} - InitializeCommands: {1}.", CONST_ClassName, Exc.Message));
			}
		}
		/// <summary>
		/// The language part and the dark-mode part are in separate try blocks, so a failure
		/// reading languages still lets DarkMode load.
		/// </summary>
		private void Load_Controls()
		{
			try
			{
				if (_AppEngine.AppConfigurationGARVETRA.SupportLanguages != null)
				{
					Languages = _AppEngine.AppConfigurationGARVETRA.SupportLanguages;
				}
				prp_SelectedLanguage = _AppEngine.AppConfigurationGARVETRA.UserSettings.Language_UI;
			}
			catch (Exception Exc)
			{
				_AppEngine.TrackError(Exc, TraceEventType.Error, 3,
					($"{CONST_ClassName} - Load_Controls: Lanuage {Exc.Message}."));
			}
			try
			{
				// Written to the field, not the property, so loading does not save the setting or
				// refresh the theme again.
				_DarkMode = _AppEngine.AppConfigurationGARVETRA.UserSettings.DarkMode;
			}
			catch (Exception Exc)
			{
				_AppEngine.TrackError(Exc, TraceEventType.Error, 3,
					($"{CONST_ClassName} - Load_Controls: DarkMode {Exc.Message}."));
			}
		}
		public async Task OpenWebServiceSettings()
		{
			try
			{
				IsRunning = true;
				await _AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.Settings_WebServiceSettings, true);
				IsRunning = false;
			}
			catch (Exception Exc)
			{
				_AppEngine.TrackError(Exc, TraceEventType.Error, 3,
					($"{CONST_ClassName} - OpenWebServiceSettings: {Exc.Message}."));
			}
		}
		public async Task OpenLoggingSettings()
		{
			try
			{
				IsRunning = true;
				await _AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.Settings_Logs, true);
				IsRunning = false;
			}
			catch (Exception Exc)
			{
				_AppEngine.TrackError(Exc, TraceEventType.Error, 3,
					($"{CONST_ClassName} - OpenLoggingSettings: {Exc.Message}."));
			}
		}
		public async Task OpenAbout()
		{
			try
			{
				IsRunning = true;
				await _AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.Settings_AboutBox, true);
				IsRunning = false;
			}
			catch (Exception Exc)
			{
				_AppEngine.TrackError(Exc, TraceEventType.Error, 3,
					($"{CONST_ClassName} - OpenAbout: {Exc.Message}."));
			}
		}
		public async Task OpenUserSettings()
		{
			try
			{
				IsRunning = true;
				await _AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.Setting_User, true);
				IsRunning = false;
			}
			catch (Exception Exc)
			{
				_AppEngine.TrackError(Exc, TraceEventType.Error, 3,
					($"{CONST_ClassName} - OpenUserSettings: {Exc.Message}."));
			}
		}
		/// <summary>
		/// Unlike the other open methods, IsRunning is cleared in finally, so it drops whether
		/// navigation succeeds or throws.
		/// </summary>
		public async Task OpenNFCSettings()
		{
			try
			{
				IsRunning = true;
				await _AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.Settings_NFC, true);
			}
			catch (Exception Exc)
			{
				_AppEngine.TrackError(Exc, TraceEventType.Error, 3,
					($"{CONST_ClassName} - OpenNFCSettings: {Exc.Message}."));
			}
			finally
			{
				IsRunning = false;
			}
		}
		/// <summary>
		/// GoBack first tears down any open tabbed page, then picks one of two paths depending on
		/// whether demo mode is active.
		/// </summary>
		public async Task GoBack()
		{
			try
			{
				if (_AppEngine.GARVETRANavigation.TabbedPage != null)
				{
					// A tabbed page that is not a WaiterTabbedPage is treated as the customer one;
					// the matching dispose event is raised before the reference is cleared.
					if (_AppEngine.GARVETRANavigation.TabbedPage is WaiterTabbedPage)
					{
						_AppEngine.RunTimeData.OnDataChanges(new cls_DataChangesEventArgs(cls_DataChangesEventArgs.enm_DataChangeEvidence.Dispose_WaiterTabbedPage));
					}
					else
					{
						_AppEngine.RunTimeData.OnDataChanges(new cls_DataChangesEventArgs(cls_DataChangesEventArgs.enm_DataChangeEvidence.Dispose_CustomerTabbedPage));
					}

					_AppEngine.GARVETRANavigation.TabbedPage = null;
				}

				// Any demo mode other than DemoDisabled takes the reconnect path and returns
				// without the normal back navigation.
				if (_AppEngine.AppConfigurationGARVETRA.UserSettings.DemoMode != GARVETRA.AppEngine.AppConfiguration.UserSettings.enm_DemoMode.DemoDisabled)
				{
					_AppEngine.RunTimeData.Clear();

					ZalvonoException App_Result = ZalvonoException.GetDefault();
					// Connect is waited on synchronously, so this method blocks until the
					// connection attempt ends; the default result is replaced by Connect's result.
					Task<ZalvonoException> _App_Result =  _AppEngine.Connect();
                    _App_Result.Wait();
								App_Result=_App_Result.Result;

					if (!App_Result.Result)
					{
						// The alert is queued on the main thread and not awaited, so GoBack
						// returns and BackCommand clears IsRunning before the alert closes.
						Device.BeginInvokeOnMainThread(async () =>
						{
							await _Page.DisplayAlert(Resources.Language.AppResources.msg_Title_ConnectToWebservice, App_Result.Message, "OK");
						});
						return;
					}
					// The navigation is queued on the main thread and not awaited, so GoBack
					// returns before the WorkAfterConnect page opens.
					Device.BeginInvokeOnMainThread(async () =>
					{
						await _AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.WorkAfterConnect, true);
					});
					return;
				}
				// Reached only when demo mode is DemoDisabled.
				await _AppEngine.GARVETRANavigation.GoBack(true);
			}
			catch (Exception Exc)
			{
				_AppEngine.TrackError(Exc, TraceEventType.Error, 3,
					($"{CONST_ClassName} - GoBack: {Exc.Message}."));
			}
		}
		#endregion
	}
}
