/*
 * Drives a loading screen's progress value and description from the application engine's
 * AplicationLoading event. The constructor subscribes eh_AppLoading and then calls it directly
 * with an Initialize step, so the page shows a value before the first real event arrives. Each
 * event turns its step number into a percentage of SegmentCount and copies the step's description
 * text. When the CloseLoadingPage step arrives, the handler unsubscribes and removes this page
 * from the navigation stack on the main thread. A settings command lets the user leave for the
 * settings page while loading is in progress.
 */
using Solletia.Basic.Exceptions;
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppConfiguration;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using GARVETRA.Resources.Language;
using GARVETRA.UI.NavigationPages;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using static GARVETRA.AppEngine.AppNavigation;

namespace GARVETRA.UI.NavigationViewModel
{
    /// <summary>
    /// LoadingScreenViewModel  
    /// </summary>
    public sealed class LoadingScreenViewModel : BaseViewModel
    {
        #region constants

        /// <summary>
        /// CONST_ClassName
        /// </summary>
        private const string CONST_ClassName = "LoadingScreen";

        #endregion

        #region variables

        /// <summary>
        /// Command - OpenSettingCommand
        /// </summary>
        private System.Windows.Input.ICommand _OpenSettingCommand = null;

        /// <summary>
        /// Page View
        /// </summary>
        private ContentPage _Page = null;

        #endregion

        #region public properties

        /// <summary>
        /// Command - OpenSettingCommand
        /// </summary>
        public System.Windows.Input.ICommand OpenSettingCommand
        {
            get => _OpenSettingCommand;
            // Notifies bindings only when a different command instance is assigned, so
            // re-assigning the same command raises no event.
            private set { if (Equals(_OpenSettingCommand, value)) return; _OpenSettingCommand = value; this.OnPropertyChanged(nameof(this.OpenSettingCommand)); }
        }
        #endregion

        #region constructors

        /// <summary>
        /// Constructor of class
        /// </summary>
        public LoadingScreenViewModel(ContentPage u_Page, GARVETRA.AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                // Kept so that eh_AppLoading later removes exactly the page this view model was
                // created for.
                this._Page = u_Page;

                this.InitializeCommands();

                // Subscribing comes before the direct Initialize call, so later engine steps reach
                // the handler once the first value is shown.
                this._AppEngine.AplicationLoading += this.eh_AppLoading;
                this.eh_AppLoading(new GARVETRA.AppEngine.AppEngine.cls_AplicationLoadingEventArgs(GARVETRA.AppEngine.AppEngine.cls_AplicationLoadingEventArgs.enm_AplicationLoading.Initialize));
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the view model can still exist without
                // its command or without its event subscription.
                this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - LoadingScreenViewModel - Constructor: {ex.Message}.");
            }
        }

        #endregion

        #region public variables

        /// <summary>
        /// Count of Steps
        /// </summary>
        public int SegmentCount { get { return 9; } }

        /// <summary>
        /// Progress in Percentage
        /// </summary>
        public int Progress_Percentage
        {
            get { return this.prp_Progress_Percentage; }
            set
            {
                // Skipping equal values avoids redundant PropertyChanged notifications for every
                // repeated step.
                if (this.prp_Progress_Percentage == value)
                    return;
                this.prp_Progress_Percentage = value;
                this.OnPropertyChanged(nameof(this.Progress_Percentage));
            }
        }
        private int prp_Progress_Percentage = 0;


        /// <summary>
        /// Loading Description
        /// </summary>
        public string LoadingDescription
        {
            get { return this.prp_LoadingDescription; }
            set
            {
                if (string.Equals(this.prp_LoadingDescription, value, StringComparison.Ordinal))
                    return;
                this.prp_LoadingDescription = value;
                this.OnPropertyChanged(nameof(this.LoadingDescription));
            }
        }
        private string prp_LoadingDescription = null;

        #endregion

        #region private methods

        /// <summary>
        /// When App is Loading, sets the new step
        /// </summary>
        private void eh_AppLoading(GARVETRA.AppEngine.AppEngine.cls_AplicationLoadingEventArgs u_AplicationLoadingEventArgs)
        {
            try
            {
                // The enum value is cast to decimal before dividing by 9, so integer division does
                // not round it to zero. For example, step value 3 gives 3 / 9 × 100 = 33.33, and
                // the int cast below truncates it to 33. A step value above 9 would give more than
                // 100.
                decimal percentage = (((decimal)((int)u_AplicationLoadingEventArgs.AplicationLoading)) / this.SegmentCount) * 100;
                this.Progress_Percentage = (int)percentage;
                this.LoadingDescription = u_AplicationLoadingEventArgs.LoadingDescription;

                if (u_AplicationLoadingEventArgs.AplicationLoading == GARVETRA.AppEngine.AppEngine.cls_AplicationLoadingEventArgs.enm_AplicationLoading.CloseLoadingPage)
                {
                    // Unsubscribing here means events after the page closes no longer update a
                    // page that has been removed.
                    this._AppEngine.AplicationLoading -= this.eh_AppLoading;
                    // The navigation stack is changed on the UI thread, because the event may be
                    // raised from a background thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // The page is removed only when at least two pages are on the stack and
                        // one of them is a LoadingScreenPage. This keeps the navigation stack from
                        // being emptied.
                        if (this._AppEngine.GARVETRANavigation.Navigation.NavigationStack.Count >= 2)
                            if (this._AppEngine.GARVETRANavigation.Navigation.NavigationStack.Any(p => p is LoadingScreenPage))
                                this._AppEngine.GARVETRANavigation.Navigation.RemovePage(this._Page);
                    });
                }
            }
            catch (Exception ex)
            {
                this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - eh_AppLoading : {ex.Message}.");
            }
        }       

        /// <summary>
        /// Initialize Commands
        /// </summary>
        private void InitializeCommands()
        {
            try
            {
                // The command sets IsRunning around the navigation. OpenSettingsPageAsync sets the
                // same flag again inside.
                this.OpenSettingCommand = new Command(async () =>
                {
                    try
                    {
                        this.IsRunning = true;
                        await OpenSettingsPageAsync();
                        this.IsRunning = false;
                    }
                    catch (Exception ex)
                    {
                        this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - InitializeCommands - OpenSettingCommand: {ex.Message}.");
                    }
                });
            }
            catch (Exception ex)
            {
                this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Initialize_Commands: {ex.Message}.");
            }
        }

        /// <summary>
        /// Go to Settings Page
        /// </summary>
        async Task OpenSettingsPageAsync()
        {
            try
            {
                this.IsRunning = true;

                await this._AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.Settings_Main, true);

                this.IsRunning = false;
            }
            catch (Exception ex)
            {
                this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - OpenSettingsAsync: {ex.Message}.");
            }
        }

        #endregion

    }
}
