/*
 * Backs the NFC settings page: it stores whether NFC is turned on in the user settings and lets
 * the user test reading a tag. TestNFC checks device support, attaches the tag handler and starts
 * listening; the handler shows the tag's serial number in an alert. GoBack stops listening and
 * detaches the handler before leaving the page, so no alerts arrive after navigation.
 */
using GARVETRA.AppEngine;
using Plugin.NFC;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace GARVETRA.UI.SettingViewModels
{
	public class NFCSettingsViewModel : BaseViewModel, IDisposable
	{
		private const String CONST_ClassName = "NFCSettings";

		#region " Declarations "

		private ICommand _BackCommand;
		private ICommand _TestNFCCommand;

		private ContentPage _Page;
		#endregion

		#region " Constructors "
		public NFCSettingsViewModel(ContentPage u_Page, AppEngine.AppEngine u_AppEngine)
			: base(u_AppEngine, CONST_ClassName)
		{
			try
			{
				_Page = u_Page;
				// Read into the field, not the property, so construction does not save the setting
				// again.
				prp_NFC_IsEnabled = _AppEngine.AppConfigurationGARVETRA.UserSettings.NFC_IsEnabled;
				InitializeCommands();
			}
			catch (Exception Exc)
			{
				_AppEngine.TrackError(Exc, TraceEventType.Error, 3,
					($"{CONST_ClassName} - NFCSettingsViewModel: Constructor {Exc.Message}."));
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
		public ICommand TestNFCCommand
		{
			get => _TestNFCCommand;
			private set
			{
				if (Equals(_TestNFCCommand, value))
					return;
				_TestNFCCommand = value;
				OnPropertyChanged();
			}
		}
		private bool prp_NFC_IsEnabled;
		public bool NFC_IsEnabled
		{
			get => prp_NFC_IsEnabled;
			// The field changes and the UI is notified before saving, so a failed save still
			// leaves the toggle switched and is only logged.
			set
			{
				if (prp_NFC_IsEnabled == value)
					return;
				prp_NFC_IsEnabled = value;
				OnPropertyChanged();
				try
				{
					_AppEngine.AppConfigurationGARVETRA.UserSettings.NFC_IsEnabled = value;
					_AppEngine.AppConfigurationGARVETRA.UserSettings.Save();
				}
				catch (Exception Exc)
				{
					_AppEngine.TrackError(Exc, TraceEventType.Error, 3,
						($"{CONST_ClassName} - NFC_IsEnabled: Property {Exc.Message}."));
				}
			}
		}
		/// <summary>
		/// True when the plugin reports NFC support and the reader is either available or enabled.
		/// A device whose reader is enabled but not available passes this check, yet TestNFC then
		/// does not start listening.
		/// </summary>
		public bool NFC_isSupported
        {
			get
            {
				if (CrossNFC.IsSupported)
				{
					if (CrossNFC.Current.IsAvailable)
					{
						return true;
					}
					else if (CrossNFC.Current.IsEnabled)
					{
						return true;
					}
					else
                    {
						return false;
					}
				}
				return false;
			}
        }
		#endregion
		#region " Methods "
		private void InitializeCommands()
		{
			try
			{
				BackCommand = new Command(async () =>
				{
					await GoBack();
				});
				TestNFCCommand = new Command(async () =>
				{
					await TestNFC();
				});
			}
			catch (Exception Exc)
			{
				_AppEngine.TrackError(Exc, TraceEventType.Error, 3,
					($"{CONST_ClassName} - InitializeCommands: {Exc.Message}."));
			}
		}
		public async Task GoBack()
		{
			try
			{
				// Listening stops and the handler is detached before navigation, so tags scanned
				// after leaving no longer raise alerts.
				CrossNFC.Current.StopListening();
				CrossNFC.Current.OnMessageReceived -= Current_OnMessageReceived;
				await _AppEngine.GARVETRANavigation.GoBack(true);
			}
			catch (Exception Exc)
			{
				_AppEngine.TrackError(Exc, TraceEventType.Error, 3,
					($"{CONST_ClassName} - GoBack: {Exc.Message}."));
			}
		}
		private async Task TestNFC()
		{
			try
			{
				if (!NFC_isSupported)
				{
					await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(Resources.Language.AppResources.lbl_GARVETRA, Resources.Language.AppResources.msg_NFCNotSupported, "OK");
					return;
				}

				// Detaching before attaching keeps exactly one handler subscription when the test
				// is run repeatedly.
				CrossNFC.Current.OnMessageReceived -= Current_OnMessageReceived;
				CrossNFC.Current.StopListening();
				CrossNFC.Current.OnMessageReceived += Current_OnMessageReceived;
				// Listening starts only when the reader is available; otherwise the handler is
				// attached but no tag is read.
				if (CrossNFC.Current.IsAvailable)
					CrossNFC.Current.StartListening();
			}
			catch (Exception Exc)
			{
				_AppEngine.TrackError(Exc, TraceEventType.Error, 3,
					($"{CONST_ClassName} - TestNFC: {Exc.Message}."));
			}
		}
		/// <summary>
		/// An async void event handler: an empty or null serial number gets a fixed message; any
		/// other tag shows its serial number on the app's main page.
		/// </summary>
		private async void Current_OnMessageReceived(Plugin.NFC.ITagInfo tagInfo)
		{
			if (String.IsNullOrEmpty(tagInfo.SerialNumber))
			{
				await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(Resources.Language.AppResources.lbl_GARVETRA, "Bol zosnímaný nepodporovaný chip", "OK");
				return;
			}
			await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(Resources.Language.AppResources.lbl_GARVETRA, tagInfo.SerialNumber, "OK");
		}
        #endregion

        #region IDisposable Support
        private bool disposedValue = false; // Zistiť nadbytočné volania

        /// <summary>
        /// Only marks the instance as disposed on the first call; later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if(!disposedValue)
            {
                disposedValue = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
