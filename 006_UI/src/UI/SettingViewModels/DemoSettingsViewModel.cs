/*
 * Presents five demo-mode choices as bool properties and persists the chosen one to
 * _AppEngine.AppConfigurationGARVETRA.UserSettings. The constructor reads the saved DemoMode once
 * and sets exactly one backing field directly, bypassing the setters, so nothing is saved or
 * notified during construction. Afterwards, setting a property to true writes the matching enum
 * value and calls Save immediately. Setting it to false only updates the field and raises
 * PropertyChanged. Each setter touches only its own field and the shared DemoMode setting.
 */
using GARVETRA.AppEngine;
using AppConfiguration = GARVETRA.AppEngine.AppConfiguration;
using GARVETRA.Resources.Language;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;
using System.Windows.Input;

namespace GARVETRA.UI.SettingViewModels
{
    public class DemoSettingsViewModel : BaseViewModel
    {
        // Constants

        const string CONST_ClassName = "WaiterSettingsViewModel";

        // Variables

        ContentPage _Page;

        ICommand m_BackCommand;

        /// <summary>
        /// Backing fields for the five choices; right after construction exactly one of them is
        /// true.
        /// </summary>
        bool prp_DemoMode_None;
        bool prp_DemoMode_MobileWaiter;
        bool prp_DemoMode_ReadOnly;
        bool prp_DemoMode_WithOrders;
        bool prp_DemoMode_FoodDelivery;

        // === Public ================================================================
        // Properties =======================================================

        // Commands ------------------------------------------------
        public ICommand BackCommand
        {
            get { return m_BackCommand; }
            private set { if (Equals(m_BackCommand, value)) { return; } m_BackCommand = value; OnPropertyChanged(nameof(BackCommand)); }
        }

        // Properties ---------------------------------------------------

        public bool DemoMode_None
        {
            get { return prp_DemoMode_None; }
            set 
            {
                // Returning early on an unchanged value avoids a redundant Save and notification
                // when a binding writes back the same value.
                if (prp_DemoMode_None == value)
                    return;

                prp_DemoMode_None = value;
                // Only selecting a mode writes the setting. For example, moving from None to
                // MobileWaiter: DemoMode_MobileWaiter = true saves MobileWaiter. A following
                // DemoMode_None = false changes only its field, so the stored mode stays
                // MobileWaiter whichever order the two writes arrive in.
                if (value == true)
                {
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.DemoMode = AppConfiguration.UserSettings.enm_DemoMode.DemoDisabled;
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Save();
                }

                OnPropertyChanged(nameof(DemoMode_None));
            }
        }
        public bool DemoMode_MobileWaiter
        {
            get { return prp_DemoMode_MobileWaiter; }
            set 
            {
                if (prp_DemoMode_MobileWaiter == value)
                    return;

                prp_DemoMode_MobileWaiter = value;
                if (value == true)
                {
                    // Each write is saved at once, so the choice survives even if the page is left
                    // without any further action.
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.DemoMode = AppConfiguration.UserSettings.enm_DemoMode.MobileWaiter;
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Save();
                }

                OnPropertyChanged(nameof(DemoMode_MobileWaiter));
            }
        }
        public bool DemoMode_ReadOnly
        {
            get { return prp_DemoMode_ReadOnly; }
            set 
            {
                if (prp_DemoMode_ReadOnly == value)
                    return;

                prp_DemoMode_ReadOnly = value;
                if (value == true)
                {
                    // This property maps to the Menu_ReadOnly enum value, not to a value named
                    // ReadOnly.
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.DemoMode = AppConfiguration.UserSettings.enm_DemoMode.Menu_ReadOnly;
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Save();
                }

                OnPropertyChanged(nameof(DemoMode_ReadOnly));
            }
        }

        public bool DemoMode_WithOrders
        {
            get { return prp_DemoMode_WithOrders; }
            set 
            {
                if (prp_DemoMode_WithOrders == value)
                    return;

                prp_DemoMode_WithOrders = value;
                if (value == true)
                {
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.DemoMode = AppConfiguration.UserSettings.enm_DemoMode.Menu_WithOrders;
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Save();
                }

                OnPropertyChanged(nameof(DemoMode_WithOrders));
            }
        }
        public bool DemoMode_FoodDelivery
        {
            get { return prp_DemoMode_FoodDelivery; }
            set 
            {
                if (prp_DemoMode_FoodDelivery == value)
                    return;

                prp_DemoMode_FoodDelivery = value;
                if (value == true)
                {
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.DemoMode = AppConfiguration.UserSettings.enm_DemoMode.Menu_FoodDelivery;
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Save();
                }

                OnPropertyChanged(nameof(DemoMode_FoodDelivery));
            }
        }

        // === Private ===============================================================
        // Constructors ===============================================
        public DemoSettingsViewModel(ContentPage u_Page, AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                _Page = u_Page;
                _AppEngine = u_AppEngine;

                // Maps the stored mode to one flag. For example, Menu_WithOrders sets only
                // prp_DemoMode_WithOrders. DemoDisabled, and any value not listed here, falls to
                // default and selects None.
                switch (_AppEngine.AppConfigurationGARVETRA.UserSettings.DemoMode)
                {
                    case AppConfiguration.UserSettings.enm_DemoMode.Menu_FoodDelivery:
                        // Fields are set directly rather than through the properties, so
                        // construction neither saves nor raises PropertyChanged.
                        prp_DemoMode_FoodDelivery = true;
                        break;

                    case AppConfiguration.UserSettings.enm_DemoMode.Menu_ReadOnly:
                        prp_DemoMode_ReadOnly = true;
                        break;

                    case AppConfiguration.UserSettings.enm_DemoMode.Menu_WithOrders:
                        prp_DemoMode_WithOrders = true;
                        break;

                    case AppConfiguration.UserSettings.enm_DemoMode.MobileWaiter:
                        prp_DemoMode_MobileWaiter = true;
                        break;

                    default:
                        prp_DemoMode_None = true;
                        break;
                }

                // Commands are created after the flags, so a failure in the switch above skips
                // command setup and is logged by the catch.
                InitializeCommands();
            }

            catch (System.Exception Ex)
            {
                _AppEngine.TrackError(Ex, TraceEventType.Error, 3, String.Format("{0} - AboutViewModel Constructor: {1}.", CONST_ClassName, Ex.Message));
            }
        }
        // Commands -----------------------------------------------
        private void InitializeCommands()
        {
            try
            {
                BackCommand = new Command(async () =>
                {
                    await GoBack();
                });
            }

            catch (System.Exception Ex)
            {
                _AppEngine.TrackError(Ex, TraceEventType.Error, 3, String.Format("{0} - InitializeCommands: {1}.", CONST_ClassName, Ex.Message));
            }
        }

        /// <summary>
        /// Saves settings
        /// </summary>
        private void z_SaveSettings()
        {
            try
            {
                _AppEngine.AppConfigurationGARVETRA.UserSettings.Save();
            }

            catch (System.Exception Ex)
            {
                _AppEngine.TrackError(Ex, TraceEventType.Error, 3, String.Format("{0} - z_SaveSettings: {1}.", CONST_ClassName, Ex.Message));
            }
        }

        // Functions -------------------------------------------------
        public async Task GoBack()
        {
            try
            {
                // Unlike the other settings pages, a navigation failure here is logged with the
                // class-name prefix rather than discarded.
                await _AppEngine.GARVETRANavigation.GoBack(true);
            }

            catch (System.Exception Ex) 
            {
                _AppEngine.TrackError(Ex, TraceEventType.Error, 3, String.Format("{0} - GoBack: {1}.", CONST_ClassName, Ex.Message));
            }
        }
    }
}
