/*
 * Backs a language selection page by exposing the language list from the engine's run-time data
 * and two commands that bindings can call. Picking a language writes its code into the user
 * settings, saves them and pops the current page from the navigation stack. Going back instead
 * writes an empty language code, saves, and asks the app navigation to go back. The constructor
 * stores the page, builds the commands and then reads the list. Every path catches its own
 * exceptions and reports them through the engine's TrackError instead of letting them propagate.
 */
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppConfiguration;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using static GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses.LanguagesFeatures;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Forms;
using static GARVETRA.AppEngine.AppEngine;

namespace GARVETRA.UI.NavigationViewModel
{
    /// <summary>
    /// SelectLanguageViewModel
    /// </summary>
    public class SelectLanguageViewModel : BaseViewModel
    {
        #region constants

        /// <summary>
        /// CONST_ClassName
        /// </summary>
        private const string CONST_ClassName = "SelectLanguage";

        #endregion

        #region private fields

        /// <summary>
        /// Command - BackCommand
        /// </summary>
        private System.Windows.Input.ICommand _BackCommand = null;

        /// <summary>
        /// Command - LanguageTouchDownCommand
        /// </summary>
        private System.Windows.Input.ICommand _LanguageTouchDownCommand = null;

        /// <summary>
        /// Page View
        /// </summary>
        private ContentPage _Page = null;

        /// <summary>
        /// Languages
        /// </summary>
        private ObservableCollection<cls_Language> prp_Items = null;
        #endregion
        #region public properties

        /// <summary>
        /// Command - BackCommand
        /// </summary>
        public System.Windows.Input.ICommand BackCommand
        {
            get => _BackCommand;
            // The setter is private and returns early when the new command equals the current one,
            // so PropertyChanged is raised only on a real change.
            private set { if (Equals(_BackCommand, value)) return; _BackCommand = value; this.OnPropertyChanged(nameof(this.BackCommand)); }
        }

        /// <summary>
        /// Command - LanguageTouchDownCommand
        /// </summary>
        public System.Windows.Input.ICommand LanguageTouchDownCommand { get => _LanguageTouchDownCommand; set { if (Equals(_LanguageTouchDownCommand, value)) return; _LanguageTouchDownCommand = value; this.OnPropertyChanged(nameof(this.LanguageTouchDownCommand)); } }
        #endregion
        #region constructors
        /// <summary>
        /// Constructor of class
        /// </summary>
        public SelectLanguageViewModel(ContentPage u_Page, GARVETRA.AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                this._Page = u_Page;

                this.InitializeCommands();

                // The collection reference is read once, at construction. If run-time data later
                // swaps in another collection, this view model will not see it, but changes made
                // inside this collection still reach bindings through ObservableCollection
                // notifications.
                this.prp_Items = this._AppEngine.RunTimeData.LanguagesFeatures.Items;
            }
            catch (Exception ex)
            {
                // A failure here is only logged, so the object still exists but may have no
                // commands or no items.
                this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - SelectLanguageViewModel - Constructor: {ex.Message}.");
            }
        }
        #endregion
        #region public properties
        /// <summary>
        /// This is read-only and raises no change notification, so bindings see whatever was
        /// captured in the constructor.
        /// </summary>
        public ObservableCollection<cls_Language> Items { get => this.prp_Items; }
        #endregion
        #region private methods

        /// <summary>
        /// Initialize Commands
        /// </summary>
        private void InitializeCommands()
        {
            try
            {
                this.BackCommand = new Command(async () =>
                {
                    await this.GoBack();
                });
                // The parameter is the tapped cls_Language. Its code is saved before the page is
                // popped. A null parameter throws on LangCode, the catch below logs it, and the
                // page stays open.
                this.LanguageTouchDownCommand = new Command<cls_Language>(async (q) =>
                {
                    try
                    {
                        this._AppEngine.AppConfigurationGARVETRA.UserSettings.LanguageCI_Data = q.LangCode;
                        this._AppEngine.AppConfigurationGARVETRA.UserSettings.Save();

                        await this._AppEngine.GARVETRANavigation.Navigation.PopAsync();
                    }
                    catch (Exception ex)
                    {
                        this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - TableTouchUpCommand: {ex.Message}.");
                    }
                });
            }
            catch (Exception ex)
            {
                this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Initialize_Commands: {ex.Message}.");
            }
        }

        public async Task GoBack()
        {
            try
            {
                // IsRunning stays true for the whole save-and-navigate sequence, and the finally
                // block resets it even when saving or navigation throws.
                this.IsRunning = true;
                // Unlike a selection, leaving this way stores an empty string as the language code
                // rather than keeping the previous value.
                this._AppEngine.AppConfigurationGARVETRA.UserSettings.LanguageCI_Data = "";
                this._AppEngine.AppConfigurationGARVETRA.UserSettings.Save();
                await this._AppEngine.GARVETRANavigation.GoBack(true);
            }
            catch (Exception ex)
            {
                this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - GoBack: {ex.Message}.");
            }
            finally
            {
                this.IsRunning = false;
            }
        }
        #endregion
    }
}
