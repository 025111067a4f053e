/*
 * Backs the logging settings page: it lets the user turn file logging on for a one-hour window and
 * upload the collected log files. The LoggingEnabled setter and z_SendLog both go through
 * z_SaveSettings, which turns the on/off state into a stop time, saves it and calls
 * ToggleFileLogger. The constructor rebuilds the on/off state from that stored stop time. Sending
 * starts on a background task, which saves settings and lists the files; the dialogs and uploads
 * are then queued to the main thread. Failures are passed to TrackError instead of being thrown to
 * the caller.
 */
using Solletia.Basic.Exceptions;
using GARVETRA.AppEngine;
using GARVETRA.Resources.Language;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;
using System.IO;
using System.Windows.Input;

namespace GARVETRA.UI.SettingViewModels
{
    public class LoggingSettingsViewModel : BaseViewModel
    {
        // Constants

        const string CONST_ClassName = "Logger";

        // Variables

        ContentPage _Page;

        /// <summary>
        /// Backing field for LoggingEnabled; the constructor writes it directly, which skips the
        /// save and notification the setter would trigger.
        /// </summary>
        bool prp_LoggingEnabled;

        ICommand m_BackCommand;
        ICommand m_SendLogCommand;

        // === Public ================================================================
        // Properties =======================================================

        // Commands ------------------------------------------------
        public ICommand BackCommand
        {
            get { return m_BackCommand; }
            // Assigning the same command instance again raises no change notification.
            private set { if (Equals(m_BackCommand, value)) { return; } m_BackCommand = value; OnPropertyChanged(nameof(BackCommand)); }
        }
        public ICommand SendLogCommand
        {
            get { return m_SendLogCommand; }
            private set { if (Equals(m_SendLogCommand, value)) { return; } m_SendLogCommand = value; OnPropertyChanged(nameof(SendLogCommand)); }
        }

        // Properties ---------------------------------------------------

        public bool LoggingEnabled
        {
            get { return prp_LoggingEnabled; }
            set 
            { 
                // Setting the current value again does nothing, so it neither saves nor restarts
                // the one-hour window.
                if (prp_LoggingEnabled == value)
                    return;

                prp_LoggingEnabled = value;
                OnPropertyChanged(nameof(LoggingEnabled));

                // Save settings
                z_SaveSettings();
            }
        }

        // === Private ===============================================================
        // Constructors ===============================================
        public LoggingSettingsViewModel(ContentPage u_Page, AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                // Logging counts as enabled while the stored stop time is now or later. For
                // example, a stop time set to 15:00 reads as enabled at 14:59 and as disabled at
                // 15:01; the MinValue stored on disable always reads as disabled.
                _Page = u_Page;
                InitializeCommands();

                // Check if file logging is still enabled
                if (_AppEngine.AppConfigurationGARVETRA.UserSettings.FileLoggingStopTime >= DateTime.Now)
                    prp_LoggingEnabled = true;
                else
                    prp_LoggingEnabled = false;
            }

            catch (System.Exception Ex)
            {
                _AppEngine.TrackError(Ex, TraceEventType.Error, 3, String.Format("{0} - LoggingSettingsViewModel: Constructor {1}.", CONST_ClassName, Ex.Message));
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

                SendLogCommand = new Command(async () =>
                {
                    try
                    {
                        // z_SendLog's task finishes once the confirmation dialog is queued, not
                        // when the uploads end, so the upload path sets IsRunning itself.
                        IsRunning = true;
                        await z_SendLog();
                        IsRunning = false;
                    }

                    catch (System.Exception Ex)
                    {
                        _AppEngine.TrackError(Ex, TraceEventType.Error, 3, String.Format("{0} - SendLog: {1}.", CONST_ClassName, Ex.Message));
                    }
                });
            }

            catch (System.Exception Ex)
            {
                _AppEngine.TrackError(Ex, TraceEventType.Error, 3, String.Format("{0} - InitializeCommands: {1}.", CONST_ClassName, Ex.Message));
            }
        }

        // Functions -------------------------------------------------
        public async Task GoBack()
        {
            try
            {
                // Navigation failures are logged here and not rethrown, so BackCommand never sees
                // them.
                await _AppEngine.GARVETRANavigation.GoBack(true);
            }

            catch (System.Exception Ex)
            {
                _AppEngine.TrackError(Ex, TraceEventType.Error, 3, String.Format("{0} - GoBack: {1}.", CONST_ClassName, Ex.Message));
            }
        }

        Task z_SendLog()
        {
            // Listing runs on the thread pool; every page dialog is marshalled back with
            // Device.BeginInvokeOnMainThread.
            return Task.Run(() =>
            {
                try
                {
                    // Placeholder result that each upload call overwrites; the loop checks only
                    // the latest one.
                    var myEx = ZalvonoException.GetDefault();

                    // Save settings
                    z_SaveSettings();

                    // Get files to upload
                    FileInfo[] dirFiles = null;
                    DirectoryInfo dirInfo = new DirectoryInfo(_AppEngine.LogDirectory);
                    // Takes every file in the log directory whose name contains this text, not
                    // only the current log.
                    dirFiles = dirInfo.GetFiles("*GARVETRAAppLog*");

                    // If there is no log to upload
                    if (dirFiles.Length == 0)
                    {
                        // With no matching files the user is told the log is empty and nothing is
                        // uploaded.
                        Device.BeginInvokeOnMainThread(async () => { await _Page.DisplayAlert(AppResources.msg_Title_UploadLogs, AppResources.UploadLogs_LogIsEmpty, "OK"); });
                        return;
                    }

                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // Uploading only happens if the user answers Yes; No ends the command
                        // silently.
                        if (await _Page.DisplayAlert("GARVETRA", AppResources.UploadLogs_SendLogQuestion, AppResources.msgBox_Yes, AppResources.msgBox_No))
                        {
                            IsRunning = true;
                            Stream fileStream = null;

                            // Upload all files in the log directory
                            try
                            {
                                foreach (FileInfo myFile in dirFiles)
                                {
                                    // Closes the previous file's stream before opening the next,
                                    // so at most one log file is open at a time; the finally block
                                    // closes the last one.
                                    fileStream?.Dispose();
                                    // A file that is gone by the time it is opened throws here and
                                    // ends in the catch below, which shows the exception message.
                                    fileStream = new FileStream(myFile.FullName, FileMode.Open);
                                    myEx = _AppEngine.WebServiceClient.UploadApplicationLog(fileStream);
                                    // The first failed upload stops the loop: files already sent
                                    // stay sent, later ones are not tried, and the service's
                                    // message is shown.
                                    if (myEx.Result == false)
                                    {
                                        Device.BeginInvokeOnMainThread(async () => { await _Page.DisplayAlert(AppResources.msg_Title_UploadLogs, myEx.GetFullMessage(), "OK"); });
                                        // Returning from inside try still runs finally, so the
                                        // stream is closed and IsRunning reset, but the success
                                        // message is skipped.
                                        return;
                                    }
                                }
                            }

                            catch (System.Exception Ex)
                            {
                                _AppEngine.TrackError(Ex, TraceEventType.Error, 3, String.Format("{0} - SendLog: {1}.", CONST_ClassName, Ex.Message));
                                Device.BeginInvokeOnMainThread(async () => { await _Page.DisplayAlert(AppResources.msg_Title_UploadLogs, Ex.Message, "OK"); });
                                return;
                            }

                            finally
                            {
                                IsRunning = false;
                                if (fileStream != null)
                                {
                                    fileStream.Dispose();
                                    fileStream = null;
                                }
                            }

                            // Reached only after every listed file has uploaded without a failed
                            // result.
                            await _Page.DisplayAlert(AppResources.msg_Title_UploadLogs, AppResources.UploadLogs_LogSendOK, "OK");
                            IsRunning = false;
                        }
                    });
                }

                catch (System.Exception Ex)
                {
                    // Covers only the work on the background task; the queued main-thread lambda
                    // runs later, outside this try.
                    _AppEngine.TrackError(Ex, TraceEventType.Error, 3, String.Format("{0} - SendLog: {1}.", CONST_ClassName, Ex.Message));
                }
            });
        }

        /// <summary>
        /// Enabled stores now plus one hour, so enabling at 14:00 keeps logging on until 15:00;
        /// disabled stores DateTime.MinValue. The new time is saved and then ToggleFileLogger is
        /// called.
        /// </summary>
        void z_SaveSettings()
        {
            try
            {
                // Save settings
                if (LoggingEnabled)
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.FileLoggingStopTime = DateTime.Now.AddHours(1);
                else
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.FileLoggingStopTime = DateTime.MinValue;

                _AppEngine.AppConfigurationGARVETRA.UserSettings.Save();

                // Runs after Save, once the new stop time has been written to UserSettings.
                _AppEngine.ToggleFileLogger();
            }

            catch (System.Exception Ex)
            {
                _AppEngine.TrackError(Ex, TraceEventType.Error, 3, String.Format("{0} - z_SaveSettings: {1}.", CONST_ClassName, Ex.Message));
            }
        }
    }
}
