/*
 * Runs the app's engine: it owns the logger, configuration, device, runtime data, navigation and
 * web service client, and drives connecting, login, data loading and periodic refreshes. Connect
 * and CheckCommunication run on the thread pool and share a one-slot semaphore, so at most one of
 * them talks to the server at a time. z_ConnectClient rebuilds the client and steps through ping,
 * version, login, company settings and company info. Login adds a PIN on top of a working
 * connection, AppDataLoad loads what the current mode needs, and a 5-second timer runs one due
 * refresh job per tick while the app is awake.
 */
using Solletia.Basic.Exceptions;
using GARVETRA.AppEngine.AppConfiguration;
using GARVETRA.AppEngine.AppEngineClasses;
using GARVETRA.AppEngine.BackgroundWorker;
using GARVETRA.AppEngine.Communication;
using GARVETRA.Interfaces.Message;
using GARVETRA.Resources.Language;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GARVETRA.AppEngine
{
   public class AppEngine : IDisposable
   {
      #region ' Properties '

      private TraceSource prp_Logger;
      public TraceSource Logger => prp_Logger;

      private AppConfigurationGARVETRA prp_AppConfigurationGARVETRA;
      public AppConfigurationGARVETRA AppConfigurationGARVETRA => prp_AppConfigurationGARVETRA;

      private ThisDevice prp_ThisDevice;
      public ThisDevice ThisDevice => prp_ThisDevice;

      private RunTimeData prp_RunTimeData;
      public RunTimeData RunTimeData => prp_RunTimeData;

      private AppNavigation prp_GARVETRANavigation;
      public AppNavigation GARVETRANavigation => prp_GARVETRANavigation;

      private WebServiceClientBase prp_WebServiceClient;
      public WebServiceClientBase WebServiceClient => prp_WebServiceClient;

      /// <summary>
      /// True only after an accepted PIN login; Connect, Logout and every new Login clear it first.
      /// </summary>
      private bool prp_IsLogin;
      public bool IsLogin => prp_IsLogin;

      /// <summary>
      /// Set only after z_AppDataLoad succeeds within the time-out; the background worker refreshes
      /// tables, stock cards and the active bill only while it is true.
      /// </summary>
      private bool prp_IsAppDataLoad;
      public bool IsAppDataLoad => prp_IsAppDataLoad;

      private bool prp_IsSleepEnabled = true;
      public bool IsSleepEnabled { get => prp_IsSleepEnabled; set => prp_IsSleepEnabled = value; }

      /// <summary>
      /// Each read creates the "Logs" folder under the app data directory if it is missing and
      /// returns its full path; Directory.CreateDirectory returns the existing folder otherwise.
      /// </summary>
      public string LogDirectory => Directory.CreateDirectory(System.IO.Path.Combine(FileSystem.AppDataDirectory, CONST_LogDirectoryName)).FullName;

      /// <summary>
      /// Timing state of the background jobs; AppStart, AppResume, Login, AppDataLoad and
      /// z_ConnectClient call DelayLastExecute on it, and the worker reads its time-out flags.
      /// </summary>
      private cls_BackgroundWorkerData prp_BackgroundWorkerData;

      /// <summary>
      /// Set once by Dispose; the timer tick checks it and ends the timer.
      /// </summary>
      private bool disposedValue;

      #endregion

      #region ' Konštanty '

      private const string CONST_ClassName = "AppEngine";
      private const string CONST_LoggerName = "GARVETRA";
      private const string CONST_LogDirectoryName = "Logs";
      private const string CONST_LogFileName = "GARVETRAAppLog_{0:yyyyMMdd}.log";
      private const string CONST_Demo_IPAddress = "localhost";
      private const int CONST_BackgroundWorkerTickSeconds = 5;
      /// <summary>
      /// In milliseconds: 20 seconds of waiting for the communication lock before a busy error is
      /// returned.
      /// </summary>
      private const int CONST_CheckIsBusyTimeOut = 20000;
      private const int CONST_AppDataLoadTimeOutSeconds = 120;
      private const int CONST_ErrNumber_AppDataLoadTimeOut = 9210;
      private const int CONST_ErrNumber_IsBusy = 9211;
      private const string CONST_MSG_IsBusy = "Aplikácia je zaneprázdnená, zopakujte akciu.";
      private const string CONST_MSG_LicenceNotFound = "Licencia aplikácie GARVETRA pre toto zariadenie ({0}) nebola licenčným serverom pridelená.";

      #endregion

      #region ' Lokálne premenné '

      /// <summary>
      /// One slot, shared by Connect and by CheckCommunication when it is asked to check busy; both
      /// wait up to CONST_CheckIsBusyTimeOut for it.
      /// </summary>
      private readonly SemaphoreSlim lc_CommunicationLock = new SemaphoreSlim(1, 1);
      /// <summary>
      /// True only after z_ConnectClient finishes every step; false sends the next
      /// CheckCommunication through a full reconnect and makes the background worker skip all jobs.
      /// </summary>
      private bool lc_IsConnect;
      /// <summary>
      /// Remembers that an offline notice was shown, so z_SetOnline announces each change of state
      /// once.
      /// </summary>
      private bool lc_IsOfflineNotified;
      /// <summary>
      /// PIN of the current login, kept so z_CheckLogin can repeat the PIN login after the service
      /// has lost the session.
      /// </summary>
      private string lc_LoginPIN;
      /// <summary>
      /// Image choice of the last successful AppDataLoad, reused by the background stock card
      /// refresh.
      /// </summary>
      private bool lc_LoadStockCardsImages = true;
      private TextWriterTraceListener lc_FileTraceListener;
      /// <summary>
      /// Incremented on every start and stop; each timer carries the value from its own start and
      /// ends itself once the counter has moved on.
      /// </summary>
      private int lc_BackgroundWorkerGeneration;
      /// <summary>
      /// 0 or 1, switched by CompareExchange so that at most one DoWork runs at a time.
      /// </summary>
      private int lc_BackgroundWorkerIsBusy;
      /// <summary>
      /// Time of the last AppSleep; DateTime.MinValue before any sleep.
      /// </summary>
      private DateTime lc_SleepDateTime;

      #endregion

      #region ' Udalosti '

      public delegate void AplicationLoadingEventHandler(cls_AplicationLoadingEventArgs u_AplicationLoadingEventArgs);

      public event AplicationLoadingEventHandler AplicationLoading;
      /// <summary>
      /// Handlers are called in order; an exception from one is swallowed, and as with any
      /// multicast invoke the handlers after it are not called.
      /// </summary>
      public virtual void OnAplicationLoading(cls_AplicationLoadingEventArgs u_AplicationLoadingEventArgs)
      {
         try
         {
            AplicationLoading?.Invoke(u_AplicationLoadingEventArgs);
         }
         catch (Exception)
         {

         } // try
      }

      #endregion

      #region ' Constructor '

      /// <summary>
      /// Configuration must load before ToggleFileLogger reads FileLoggingStopTime. If any step
      /// throws, the objects after it are never created and stay null, and the error is logged only
      /// when the logger itself exists.
      /// </summary>
      public AppEngine()
      {
         try
         {
            this.prp_Logger = CreateTraceSource(CONST_LoggerName, SourceLevels.All);
            this.prp_BackgroundWorkerData = new cls_BackgroundWorkerData();

            this.prp_AppConfigurationGARVETRA = new AppConfigurationGARVETRA(this);
            this.prp_AppConfigurationGARVETRA.Load();
            this.ToggleFileLogger();

            this.prp_ThisDevice = new ThisDevice(this);
            this.prp_RunTimeData = new RunTimeData(this);
            this.prp_GARVETRANavigation = new AppNavigation(this);

            this.Logger.TraceEvent(TraceEventType.Information, 0, "{0} - Created, mode {1}, demo {2}.", CONST_ClassName, this.AppConfigurationGARVETRA.CashRegisterWebServiceMode, this.AppConfigurationGARVETRA.UserSettings.DemoMode);
         }
         catch (Exception ex)
         {
            this.prp_Logger?.TraceEvent(TraceEventType.Error, 3, String.Format("{0} - Constructor error: {1}.", CONST_ClassName, ex.Message));
         } // try
      } // Constructor

      /// <summary>
      /// The source passes every level to its listeners, such as the file listener that
      /// ToggleFileLogger adds.
      /// </summary>
      public static TraceSource CreateTraceSource(string u_Name, SourceLevels u_SourceLevels)
      {
         return new TraceSource(u_Name, u_SourceLevels);
      } // public static TraceSource CreateTraceSource(string u_Name, SourceLevels u_SourceLevels)

      #endregion

      #region ' Životný cyklus aplikácie '

      /// <summary>
      /// Starting again without AppSleep still leaves one timer, because the new generation makes
      /// the previous timer end at its next tick.
      /// </summary>
      public void AppStart()
      {
         try
         {
            this.Logger.TraceEvent(TraceEventType.Information, 0, "{0} - AppStart.", CONST_ClassName);
            this.prp_BackgroundWorkerData.DelayLastExecute(true, true, true);
            this.z_BackgroundWorkerStart();
         }
         catch (Exception ex)
         {
            this.TrackError(ex, TraceEventType.Error, 1, String.Format("{0} - AppStart: {1}.", CONST_ClassName, ex.Message));
         } // try
      } // public void AppStart()

      public void AppSleep()
      {
         try
         {
            this.Logger.TraceEvent(TraceEventType.Information, 0, "{0} - AppSleep.", CONST_ClassName);
            // Recorded so AppResume can measure how long the app slept.
            this.lc_SleepDateTime = DateTime.Now;
            // Advancing the generation makes the running timer return false at its next tick,
            // which ends it.
            this.z_BackgroundWorkerStop();
         }
         catch (Exception ex)
         {
            this.TrackError(ex, TraceEventType.Error, 1, String.Format("{0} - AppSleep: {1}.", CONST_ClassName, ex.Message));
         } // try
      } // public void AppSleep()

      public void AppResume()
      {
         try
         {
            // After a long sleep the active bill is refreshed at once, the rest keeps its intervals.
            bool lc_ActiveBillRefresh = DateTime.Now.Subtract(this.lc_SleepDateTime).TotalSeconds > cls_BackgroundWorkerData.CONST_ActiveBillRefreshAfterResume;
            this.Logger.TraceEvent(TraceEventType.Information, 0, "{0} - AppResume (active bill refresh: {1}).", CONST_ClassName, lc_ActiveBillRefresh);
            // The third flag is the negation of the refresh decision, so after a long sleep the
            // active bill is left out of the delay; before any sleep lc_SleepDateTime is MinValue,
            // the difference is huge and the refresh flag is true.
            this.prp_BackgroundWorkerData.DelayLastExecute(true, true, !lc_ActiveBillRefresh);
            this.z_BackgroundWorkerStart();
         }
         catch (Exception ex)
         {
            this.TrackError(ex, TraceEventType.Error, 1, String.Format("{0} - AppResume: {1}.", CONST_ClassName, ex.Message));
         } // try
      } // public void AppResume()

      #endregion

      #region ' Metódy pre WebServices '

      /// <summary>
      /// Forces a fresh connection: login state and the stored PIN are cleared before the lock is
      /// requested, so even a busy result leaves the app logged out. The lock is released in
      /// finally only if it was actually taken.
      /// </summary>
      public Task<ZalvonoException> Connect()
      {
         return Task.Run(() =>
         {
            ZalvonoException ls_ZalvonoException = ZalvonoException.GetDefault();
            bool lc_IsLocked = false;
            try
            {
               this.prp_IsLogin = false;
               this.prp_IsAppDataLoad = false;
               this.lc_LoginPIN = null;

               // Wait(int) gives up after 20 seconds and returns false instead of blocking
               // indefinitely.
               lc_IsLocked = this.lc_CommunicationLock.Wait(CONST_CheckIsBusyTimeOut);
               if (!lc_IsLocked)
               {
                  return ZalvonoException.Get(CONST_MSG_IsBusy, CONST_ErrNumber_IsBusy);
               } // if (!lc_IsLocked)

               ls_ZalvonoException = this.z_ConnectClient();
            }
            catch (Exception ex)
            {
               this.Logger.TraceEvent(TraceEventType.Error, 2, "{0} - Connect error: {1}.", CONST_ClassName, ex.Message);
               ls_ZalvonoException = ZalvonoException.Get(ex.Message);
            }
            finally
            {
               if (lc_IsLocked)
               {
                  this.lc_CommunicationLock.Release();
               } // if (lc_IsLocked)
            } // try
            return ls_ZalvonoException;
         });
      } // public Task<ZalvonoException> Connect()

      /// <summary>
      /// With u_CheckIsBusy false the semaphore is not taken, so the call can overlap with Connect
      /// or another check. A missing, uninitialized or unconnected client gets a full reconnect;
      /// otherwise the client is pinged and the session checked. Either way z_SetOnline receives
      /// the outcome.
      /// </summary>
      public Task<ZalvonoException> CheckCommunication(bool u_CheckIsBusy = true, bool u_ShowAnyMessage = false)
      {
         return Task.Run(() =>
         {
            ZalvonoException ls_ZalvonoException = ZalvonoException.GetDefault();
            bool lc_IsLocked = false;
            try
            {
               if (u_CheckIsBusy)
               {
                  lc_IsLocked = this.lc_CommunicationLock.Wait(CONST_CheckIsBusyTimeOut);
                  if (!lc_IsLocked)
                  {
                     return ZalvonoException.Get(CONST_MSG_IsBusy, CONST_ErrNumber_IsBusy);
                  } // if (!lc_IsLocked)
               } // if (u_CheckIsBusy)

               if (this.prp_WebServiceClient == null || !this.prp_WebServiceClient.IsInitialize || !this.lc_IsConnect)
               {
                  ls_ZalvonoException = this.z_ConnectClient();
               }
               else
               {
                  string ls_IPAddress = null;
                  ls_ZalvonoException = this.prp_WebServiceClient.Ping(ref ls_IPAddress);
                  if (ls_ZalvonoException.Result)
                  {
                     ls_ZalvonoException = this.z_CheckLogin(ls_ZalvonoException);
                  } // if (ls_ZalvonoException.Result)
               } // if

               this.z_SetOnline(ls_ZalvonoException.Result, u_ShowAnyMessage);
            }
            catch (Exception ex)
            {
               this.Logger.TraceEvent(TraceEventType.Error, 2, "{0} - CheckCommunication error: {1}.", CONST_ClassName, ex.Message);
               ls_ZalvonoException = ZalvonoException.Get(ex.Message);
            }
            finally
            {
               if (lc_IsLocked)
               {
                  this.lc_CommunicationLock.Release();
               } // if (lc_IsLocked)
            } // try
            return ls_ZalvonoException;
         });
      } // public Task<ZalvonoException> CheckCommunication(bool u_CheckIsBusy, bool u_ShowAnyMessage)

      public ZalvonoException Login(string u_PIN)
      {
         ZalvonoException ls_ZalvonoException = ZalvonoException.GetDefault();
         try
         {
            this.prp_IsLogin = false;
            this.lc_LoginPIN = null;

            // Blocks the calling thread until CheckCommunication ends, which may include 20
            // seconds of waiting for the lock; the PIN login below runs after that lock has been
            // released.
            Task<ZalvonoException> ls_CheckCommunication = this.CheckCommunication(true, false);
            ls_CheckCommunication.Wait();
            if (!ls_CheckCommunication.Result.Result)
            {
               return ls_CheckCommunication.Result;
            } // if (!ls_CheckCommunication.Result.Result)

            ls_ZalvonoException = this.prp_WebServiceClient.LoginWithPIN(this.ThisDevice.DeviceIdentifier, u_PIN);
            if (!ls_ZalvonoException.Result)
            {
               this.Logger.TraceEvent(TraceEventType.Warning, 2, "{0} - Login refused: {1}", CONST_ClassName, ls_ZalvonoException.Message);
               return ls_ZalvonoException;
            } // if (!ls_ZalvonoException.Result)

            // The PIN is stored only after the service accepts it, so z_CheckLogin repeats only an
            // accepted PIN.
            this.lc_LoginPIN = u_PIN;
            this.prp_IsLogin = true;
            this.prp_BackgroundWorkerData.DelayLastExecute(true, true, true);
            this.Logger.TraceEvent(TraceEventType.Information, 0, "{0} - Login OK.", CONST_ClassName);
         }
         catch (Exception ex)
         {
            this.Logger.TraceEvent(TraceEventType.Error, 2, "{0} - Login error: {1}.", CONST_ClassName, ex.Message);
            ls_ZalvonoException = ZalvonoException.Get(ex.Message);
         } // try
         return ls_ZalvonoException;
      } // public ZalvonoException Login(string u_PIN)

      public void Logout(bool u_Disconnect)
      {
         try
         {
            this.prp_IsLogin = false;
            this.prp_IsAppDataLoad = false;
            this.lc_LoginPIN = null;
            if (u_Disconnect)
            {
               // The next communication connects anew (settings or a scanned code may change the address).
               this.lc_IsConnect = false;
            } // if (u_Disconnect)
            // Clears the open bill only when BillFeatures exists.
            this.RunTimeData.BillFeatures?.BillClear();
            this.Logger.TraceEvent(TraceEventType.Information, 0, "{0} - Logout (disconnect: {1}).", CONST_ClassName, u_Disconnect);
         }
         catch (Exception ex)
         {
            this.TrackError(ex, TraceEventType.Error, 2, String.Format("{0} - Logout: {1}.", CONST_ClassName, ex.Message));
         } // try
      } // public void Logout(bool u_Disconnect)

      public ZalvonoException LicenceTest()
      {
         ZalvonoException ls_ZalvonoException = ZalvonoException.GetDefault();
         try
         {
            // GARVETRA runs under a licence that the OBERON licence server grants to the device. Neither client
            // hands one over (the service contract carries no licence, the demo client holds none) and the app
            // makes and keeps no key of its own: with no licence held, the check refuses.
            ls_ZalvonoException = ZalvonoException.Get(String.Format(CONST_MSG_LicenceNotFound, this.ThisDevice.DeviceIdentifier));
            this.Logger.TraceEvent(TraceEventType.Warning, 1, "{0} - LicenceTest: {1}", CONST_ClassName, ls_ZalvonoException.Message);
         }
         catch (Exception ex)
         {
            this.TrackError(ex, TraceEventType.Error, 1, String.Format("{0} - LicenceTest: {1}.", CONST_ClassName, ex.Message));
            ls_ZalvonoException = ZalvonoException.Get(ex.Message);
         } // try
         return ls_ZalvonoException;
      } // public ZalvonoException LicenceTest()

      #endregion

      #region ' Načítanie údajov '

      /// <summary>
      /// Runs the load on the thread pool and waits at most 120 seconds. A time-out returns error
      /// 9210 but does not stop z_AppDataLoad, which keeps running, and IsAppDataLoad stays false.
      /// Only a successful load records the image choice, sets IsAppDataLoad and postpones the
      /// background jobs.
      /// </summary>
      public ZalvonoException AppDataLoad(bool u_CheckIsBusy, bool u_LoadStockCardsImages)
      {
         ZalvonoException ls_ZalvonoException = ZalvonoException.GetDefault();
         try
         {
            this.prp_IsAppDataLoad = false;

            Task<ZalvonoException> ls_Task = Task.Run(() => this.z_AppDataLoad(u_CheckIsBusy, u_LoadStockCardsImages));
            if (!ls_Task.Wait(TimeSpan.FromSeconds(CONST_AppDataLoadTimeOutSeconds)))
            {
               this.Logger.TraceEvent(TraceEventType.Error, 2, "{0} - AppDataLoad: time-out.", CONST_ClassName);
               return ZalvonoException.Get(AppResources.msg_LoadDataCommon_ErrorTimeout, CONST_ErrNumber_AppDataLoadTimeOut);
            } // if (!ls_Task.Wait)

            ls_ZalvonoException = ls_Task.Result;
            if (ls_ZalvonoException.Result)
            {
               this.lc_LoadStockCardsImages = u_LoadStockCardsImages;
               this.prp_IsAppDataLoad = true;
               this.prp_BackgroundWorkerData.DelayLastExecute(true, true, true);
            } // if (ls_ZalvonoException.Result)
         }
         catch (Exception ex)
         {
            this.Logger.TraceEvent(TraceEventType.Error, 2, "{0} - AppDataLoad error: {1}.", CONST_ClassName, ex.Message);
            ls_ZalvonoException = ZalvonoException.Get(ex.Message);
         } // try
         return ls_ZalvonoException;
      } // public ZalvonoException AppDataLoad(bool u_CheckIsBusy, bool u_LoadStockCardsImages)

      /// <summary>
      /// Forwards to DelayLastExecute; with the defaults only the stock cards flag is true.
      /// </summary>
      public void BackgroundWorkerDelayLastExecute(bool u_Tables = false, bool u_StockCards = true, bool u_ActiveBillOpen = false)
      {
         try
         {
            this.prp_BackgroundWorkerData?.DelayLastExecute(u_Tables, u_StockCards, u_ActiveBillOpen);
         }
         catch (Exception)
         {
         } // try
      } // public void BackgroundWorkerDelayLastExecute

      #endregion

      #region ' Logovanie '

      /// <summary>
      /// Logs the message and the optional data object. With showCrashAlert it queues an alert on
      /// the main thread, shown on the last page of the main page's navigation stack, or on the
      /// main page itself when that stack is empty. The method never throws.
      /// </summary>
      public void TrackError(Exception u_Exception, TraceEventType u_TraceEventType, int u_EventID, string u_Message, bool showCrashAlert = false, object u_Data = null)
      {
         try
         {
            this.Logger.TraceEvent(u_TraceEventType, u_EventID, u_Message);
            if (u_Data != null)
            {
               this.Logger.TraceData(u_TraceEventType, u_EventID, u_Data);
            } // if (u_Data != null)

            if (showCrashAlert)
            {
               Device.BeginInvokeOnMainThread(async () =>
               {
                  try
                  {
                     Page ls_Page = Application.Current?.MainPage;
                     if (ls_Page == null)
                     {
                        return;
                     } // if (ls_Page == null)
                     if (ls_Page.Navigation != null && ls_Page.Navigation.NavigationStack.Count > 0)
                     {
                        ls_Page = ls_Page.Navigation.NavigationStack.Last();
                     } // if
                     await ls_Page.DisplayAlert("GARVETRA", u_Message, "OK");
                  }
                  catch (Exception)
                  {
                  } // try
               });
            } // if (showCrashAlert)
         }
         catch (Exception)
         {
         } // try
      } // public void TrackError

      /// <summary>
      /// Opens or closes the file listener to match FileLoggingStopTime; a call in the matching
      /// state does nothing. Example: a stop time an hour ahead and no listener opens today's
      /// "GARVETRAAppLog_yyyyMMdd.log" in Logs for appending, and once that hour has passed the
      /// background worker calls this again to remove it. The name is fixed at opening, so a
      /// listener open across midnight keeps writing to the earlier day's file.
      /// </summary>
      public void ToggleFileLogger()
      {
         try
         {
            bool lc_FileLogging = this.AppConfigurationGARVETRA.UserSettings.FileLoggingStopTime >= DateTime.Now;
            if (lc_FileLogging && this.lc_FileTraceListener == null)
            {
               Directory.CreateDirectory(this.LogDirectory);
               string ls_FileName = System.IO.Path.Combine(this.LogDirectory, String.Format(CONST_LogFileName, DateTime.Now));
               // FileShare.ReadWrite lets the file be opened elsewhere while this writer holds it,
               // and AutoFlush writes each trace line at once.
               StreamWriter ls_StreamWriter = new StreamWriter(new FileStream(ls_FileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite));
               ls_StreamWriter.AutoFlush = true;
               this.lc_FileTraceListener = new TextWriterTraceListener(ls_StreamWriter);
               this.Logger.Listeners.Add(this.lc_FileTraceListener);
               this.Logger.TraceEvent(TraceEventType.Information, 0, "{0} - File log on until {1}.", CONST_ClassName, this.AppConfigurationGARVETRA.UserSettings.FileLoggingStopTime);
            }
            else if (!lc_FileLogging && this.lc_FileTraceListener != null)
            {
               this.Logger.TraceEvent(TraceEventType.Information, 0, "{0} - File log off.", CONST_ClassName);
               // Removed from the listeners before Close, so no trace goes to a closed writer.
               this.Logger.Listeners.Remove(this.lc_FileTraceListener);
               this.lc_FileTraceListener.Close();
               this.lc_FileTraceListener = null;
            } // if
         }
         catch (Exception ex)
         {
            this.Logger.TraceEvent(TraceEventType.Error, 3, "{0} - ToggleFileLogger: {1}.", CONST_ClassName, ex.Message);
         } // try
      } // public void ToggleFileLogger()

      #endregion

      #region ' Zdielané kúsky '

      /// <summary>
      /// Steps run in a fixed order, and any failure returns at once. lc_IsConnect is cleared first
      /// and set only at the end, so a failure leaves the app unconnected and the next
      /// CheckCommunication starts over. The previous client is disposed before a new one is built.
      /// </summary>
      private ZalvonoException z_ConnectClient()
      {
         ZalvonoException ls_ZalvonoException = ZalvonoException.GetDefault();
         try
         {
            this.lc_IsConnect = false;
            if (this.prp_WebServiceClient != null)
            {
               this.prp_WebServiceClient.Dispose();
               this.prp_WebServiceClient = null;
            } // if (this.prp_WebServiceClient != null)

            // Demo mode talks to the app's own offline client, else the OBERON server at the scanned or saved address.
            bool lc_IsDemo = this.AppConfigurationGARVETRA.UserSettings.DemoMode != UserSettings.enm_DemoMode.DemoDisabled;
            this.z_LoadWebServiceSettings();
            // Demo mode ignores the stored address, uses "localhost" and turns SSL off below.
            string ls_IPAddress = lc_IsDemo ? CONST_Demo_IPAddress : this.RunTimeData.WebServiceSettings.IPAddress;
            // A non-demo connect without an address fails before any client is built, leaving
            // prp_WebServiceClient null.
            if (String.IsNullOrWhiteSpace(ls_IPAddress))
            {
               return ZalvonoException.Get(AppResources.msg_ConnectionInitializeUnspecifiedIP);
            } // if (String.IsNullOrWhiteSpace(ls_IPAddress))

            if (lc_IsDemo)
            {
               this.prp_WebServiceClient = new WebServiceClientDemo(this);
            }
            else
            {
               this.prp_WebServiceClient = new WebServiceClientOBERON(this);
            } // if (lc_IsDemo)

            ls_ZalvonoException = this.prp_WebServiceClient.Initialize(ls_IPAddress, !lc_IsDemo && this.RunTimeData.WebServiceSettings.SSL);
            if (!ls_ZalvonoException.Result)
            {
               return ls_ZalvonoException;
            } // if (!ls_ZalvonoException.Result)

            string ls_PingIPAddress = null;
            ls_ZalvonoException = this.prp_WebServiceClient.Ping(ref ls_PingIPAddress);
            if (!ls_ZalvonoException.Result)
            {
               return ls_ZalvonoException;
            } // if (!ls_ZalvonoException.Result)

            OBERONCashRegisterService.VersionInfo ls_VersionInfo = null;
            // A version failure keeps its error number but gets the version error text in front of
            // its message.
            ls_ZalvonoException = this.prp_WebServiceClient.GetVersion(ref ls_VersionInfo);
            if (!ls_ZalvonoException.Result)
            {
               return ZalvonoException.Get(String.Format("{0} {1}", AppResources.msg_ConnectToWebservice_LLS_ErrorVersion, ls_ZalvonoException.Message), ls_ZalvonoException.ErrNumber);
            } // if (!ls_ZalvonoException.Result)
            this.RunTimeData.ServiceVersionInfo.From(this, ls_VersionInfo);

            // Login comes after ping and version and before company settings and info are
            // requested.
            ls_ZalvonoException = this.z_WebServiceLogin();
            if (!ls_ZalvonoException.Result)
            {
               return ls_ZalvonoException;
            } // if (!ls_ZalvonoException.Result)

            OBERONCashRegisterService.CompanySettings ls_CompanySettings = null;
            ls_ZalvonoException = this.prp_WebServiceClient.GetCompanySettings(ref ls_CompanySettings);
            if (!ls_ZalvonoException.Result)
            {
               return ls_ZalvonoException;
            } // if (!ls_ZalvonoException.Result)
            this.AppConfigurationGARVETRA.FromWsCompanySettings(ls_CompanySettings);

            OBERONCashRegisterService.CompanyInfo ls_CompanyInfo = null;
            ls_ZalvonoException = this.prp_WebServiceClient.GetCompanyInfo(ref ls_CompanyInfo);
            if (!ls_ZalvonoException.Result)
            {
               return ls_ZalvonoException;
            } // if (!ls_ZalvonoException.Result)
            this.RunTimeData.CompanyInfo.FromCompany(this, ls_CompanyInfo);

            this.lc_IsConnect = true;
            // A fresh connection postpones all three background jobs.
            this.prp_BackgroundWorkerData.DelayLastExecute(true, true, true);
            this.Logger.TraceEvent(TraceEventType.Information, 0, "{0} - Connected to {1} ({2}), mode {3}.", CONST_ClassName, ls_IPAddress, ls_PingIPAddress, this.AppConfigurationGARVETRA.CashRegisterWebServiceMode);
            ls_ZalvonoException = ZalvonoException.GetOK(lc_IsDemo ? AppResources.msg_Setting_DemoMode_ON : AppResources.msg_ConnectToWebservice_OK);
         }
         catch (Exception ex)
         {
            this.Logger.TraceEvent(TraceEventType.Error, 2, "{0} - ConnectClient error: {1}.", CONST_ClassName, ex.Message);
            ls_ZalvonoException = ZalvonoException.Get(ex.Message);
         } // try
         return ls_ZalvonoException;
      } // private ZalvonoException z_ConnectClient()

      /// <summary>
      /// Runs on every connect. A QR code with an address sets the address, user, password and SSL
      /// in memory only and saves nothing, so a later connect without the code reloads the saved
      /// values.
      /// </summary>
      private void z_LoadWebServiceSettings()
      {
         cls_QRCodeData ls_QRCodeData = this.RunTimeData.QRCodeData;
         if (ls_QRCodeData != null && !String.IsNullOrWhiteSpace(ls_QRCodeData.IPAddress))
         {
            // A scanned login code brings its own address and user.
            this.RunTimeData.WebServiceSettings.IPAddress = ls_QRCodeData.IPAddress;
            this.RunTimeData.WebServiceSettings.UserName = ls_QRCodeData.UserName;
            this.RunTimeData.WebServiceSettings.UserPassword = ls_QRCodeData.Password;
            this.RunTimeData.WebServiceSettings.SSL = ls_QRCodeData.IsSecure;
         }
         else
         {
            this.RunTimeData.WebServiceSettings.Load();
         } // if
      } // private void z_LoadWebServiceSettings()

      /// <summary>
      /// Example: a scanned table code (any type other than WebServiceLogin_Waiter) logs in as
      /// everyone even when a user name is set; a waiter code or saved settings with a user name
      /// fetch the salt and send the salted hash.
      /// </summary>
      private ZalvonoException z_WebServiceLogin()
      {
         ZalvonoException ls_ZalvonoException = ZalvonoException.GetDefault();
         try
         {
            WebServiceSettings ls_WebServiceSettings = this.RunTimeData.WebServiceSettings;
            cls_QRCodeData ls_QRCodeData = this.RunTimeData.QRCodeData;
            bool lc_IsGuest = ls_QRCodeData != null && !String.IsNullOrWhiteSpace(ls_QRCodeData.IPAddress) && ls_QRCodeData.QRCodeType != cls_QRCodeData.enm_QRCodeType.WebServiceLogin_Waiter;

            // Guests (a scanned table code) and a connection without a user log in as "everybody".
            if (lc_IsGuest || String.IsNullOrEmpty(ls_WebServiceSettings.UserName))
            {
               ls_ZalvonoException = this.prp_WebServiceClient.LoginForEveryone(this.ThisDevice.DeviceIdentifier);
            }
            else
            {
               string ls_Salt = String.Empty;
               ls_ZalvonoException = this.prp_WebServiceClient.GetLoginSalt(ls_WebServiceSettings.UserName, ref ls_Salt);
               if (!ls_ZalvonoException.Result)
               {
                  return ls_ZalvonoException;
               } // if (!ls_ZalvonoException.Result)
               ls_ZalvonoException = this.prp_WebServiceClient.LoginToWebservice(this.ThisDevice.DeviceIdentifier, ls_WebServiceSettings.UserName, z_GetPasswordHash(ls_WebServiceSettings.UserPassword, ls_Salt));
            } // if
         }
         catch (Exception ex)
         {
            this.Logger.TraceEvent(TraceEventType.Error, 2, "{0} - WebServiceLogin error: {1}.", CONST_ClassName, ex.Message);
            ls_ZalvonoException = ZalvonoException.Get(ex.Message);
         } // try
         return ls_ZalvonoException;
      } // private ZalvonoException z_WebServiceLogin()

      private static string z_GetPasswordHash(string u_Password, string u_Salt)
      {
         // Salted hash of the password: SHA-256 over the UTF-8 bytes of salt + password, hex.
         byte[] ls_Hash = SHA256.HashData(Encoding.UTF8.GetBytes((u_Salt ?? String.Empty) + (u_Password ?? String.Empty)));
         // Example: salt "ab" and password "cd" hash the bytes of "abcd", and Convert.ToHexString
         // turns the 32-byte hash into 64 uppercase hex digits; a null part counts as empty.
         return Convert.ToHexString(ls_Hash);
      } // private static string z_GetPasswordHash(string u_Password, string u_Salt)

      /// <summary>
      /// Returns the ping result unchanged when the session probe succeeds or fails with any error
      /// other than AuthentificationNotFound. Only a lost session triggers the service login,
      /// followed by the PIN login when the user was logged in with a stored PIN.
      /// </summary>
      private ZalvonoException z_CheckLogin(ZalvonoException u_PingResult)
      {
         ZalvonoException ls_ZalvonoException = u_PingResult;
         try
         {
            // The service answers: does it still know the session? Error 2 (not logged in) logs in again.
            DateTime ls_LastUpdate = DateTime.MinValue;
            ZalvonoException ls_Session = this.prp_WebServiceClient.GetStockCardsLastUpdate(ref ls_LastUpdate);
            if (ls_Session.Result || ls_Session.ErrNumber != (int)WebServiceClientOBERON.enm_WebServiceErrors.AuthentificationNotFound)
            {
               return ls_ZalvonoException;
            } // if

            this.Logger.TraceEvent(TraceEventType.Warning, 2, "{0} - Session lost, logging in again.", CONST_ClassName);
            ls_ZalvonoException = this.z_WebServiceLogin();
            if (ls_ZalvonoException.Result && this.prp_IsLogin && !String.IsNullOrEmpty(this.lc_LoginPIN))
            {
               ls_ZalvonoException = this.prp_WebServiceClient.LoginWithPIN(this.ThisDevice.DeviceIdentifier, this.lc_LoginPIN);
            } // if
         }
         catch (Exception ex)
         {
            this.Logger.TraceEvent(TraceEventType.Error, 2, "{0} - CheckLogin error: {1}.", CONST_ClassName, ex.Message);
            ls_ZalvonoException = ZalvonoException.Get(ex.Message);
         } // try
         return ls_ZalvonoException;
      } // private ZalvonoException z_CheckLogin(ZalvonoException u_PingResult)

      /// <summary>
      /// Example with u_ShowMessage true: offline shows the offline notice and sets the flag;
      /// offline again shows nothing; online shows the online notice and clears the flag. Offline
      /// results with u_ShowMessage false change nothing, so an online notice only follows a shown
      /// offline notice.
      /// </summary>
      private void z_SetOnline(bool u_IsOnline, bool u_ShowMessage)
      {
         if (!u_IsOnline)
         {
            if (u_ShowMessage && !this.lc_IsOfflineNotified)
            {
               this.lc_IsOfflineNotified = true;
               this.z_Notify(AppResources.msg_Notify_OffLine);
            } // if
         }
         else if (this.lc_IsOfflineNotified)
         {
            this.lc_IsOfflineNotified = false;
            this.z_Notify(AppResources.msg_Notify_OnLine);
         } // if
      } // private void z_SetOnline(bool u_IsOnline, bool u_ShowMessage)

      /// <summary>
      /// Logs the text, then shows a short alert on the main thread through the IMessage dependency
      /// service; if no service is registered, no alert appears.
      /// </summary>
      private void z_Notify(string u_Message)
      {
         this.Logger.TraceEvent(TraceEventType.Information, 0, "{0} - {1}", CONST_ClassName, u_Message);
         Device.BeginInvokeOnMainThread(() =>
         {
            try
            {
               DependencyService.Get<IMessage>()?.ShortAlert(u_Message);
            }
            catch (Exception)
            {
            } // try
         });
      } // private void z_Notify(string u_Message)

      /// <summary>
      /// Loads in this order: languages; tables and bills except in food delivery; stock cards;
      /// payment types except in the read-only menu; delivery rates only in food delivery; the food
      /// menu; and in waiter mode order printer texts and hotel accounts. Any failure except the
      /// hotel accounts ends the load with that error. Only the Initialize stage event is raised
      /// here.
      /// </summary>
      private ZalvonoException z_AppDataLoad(bool u_CheckIsBusy, bool u_LoadStockCardsImages)
      {
         ZalvonoException ls_ZalvonoException = ZalvonoException.GetDefault();
         AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode ls_Mode = this.AppConfigurationGARVETRA.CashRegisterWebServiceMode;

         this.OnAplicationLoading(new cls_AplicationLoadingEventArgs(cls_AplicationLoadingEventArgs.enm_AplicationLoading.Initialize));

         ls_ZalvonoException = this.RunTimeData.LanguagesFeatures.LoadData(u_CheckIsBusy);
         if (!ls_ZalvonoException.Result)
         {
            return ls_ZalvonoException;
         } // if (!ls_ZalvonoException.Result)

         if (ls_Mode != AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_FoodDelivery)
         {
            // Tables: the waiter loads the open bills too, a guest only the table definitions; a fresh load always builds the tables.
            ls_ZalvonoException = this.RunTimeData.LoadBillsOpen(u_CheckIsBusy, ls_Mode == AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter, true, true);
            if (!ls_ZalvonoException.Result)
            {
               return ls_ZalvonoException;
            } // if (!ls_ZalvonoException.Result)
         } // if

         ls_ZalvonoException = this.RunTimeData.LoadStockCards(u_CheckIsBusy, true, u_LoadStockCardsImages, true);
         if (!ls_ZalvonoException.Result)
         {
            return ls_ZalvonoException;
         } // if (!ls_ZalvonoException.Result)

         if (ls_Mode != AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_ReadOnly)
         {
            ls_ZalvonoException = this.RunTimeData.PaymentTypesFeatures.LoadData(u_CheckIsBusy);
            if (!ls_ZalvonoException.Result)
            {
               return ls_ZalvonoException;
            } // if (!ls_ZalvonoException.Result)
         } // if

         if (ls_Mode == AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_FoodDelivery)
         {
            ls_ZalvonoException = this.RunTimeData.DeliveryRatesFeatures.LoadData(u_CheckIsBusy);
            if (!ls_ZalvonoException.Result)
            {
               return ls_ZalvonoException;
            } // if (!ls_ZalvonoException.Result)
         } // if

         ls_ZalvonoException = this.RunTimeData.FoodMenuFeatures.LoadData(u_CheckIsBusy);
         if (!ls_ZalvonoException.Result)
         {
            return ls_ZalvonoException;
         } // if (!ls_ZalvonoException.Result)

         if (ls_Mode == AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter)
         {
            ls_ZalvonoException = this.RunTimeData.OrderPrinterTextsFeatures.LoadData(u_CheckIsBusy);
            if (!ls_ZalvonoException.Result)
            {
               return ls_ZalvonoException;
            } // if (!ls_ZalvonoException.Result)

            // Hotel accounts are only a payment option: without them the waiter still works.
            ZalvonoException ls_HotelAccounts = this.RunTimeData.HotelAccountsFeatures.LoadData(u_CheckIsBusy).Result;
            if (!ls_HotelAccounts.Result)
            {
               this.Logger.TraceEvent(TraceEventType.Warning, 2, "{0} - AppDataLoad hotel accounts: {1}", CONST_ClassName, ls_HotelAccounts.Message);
            } // if (!ls_HotelAccounts.Result)
         } // if

         // Reached only when every required step succeeded.
         ls_ZalvonoException.Result = true;
         return ls_ZalvonoException;
      } // private ZalvonoException z_AppDataLoad(bool u_CheckIsBusy, bool u_LoadStockCardsImages)

      #endregion

      #region ' Background worker '

      /// <summary>
      /// Device.StartTimer repeats the callback while it returns true, and the generation captured
      /// here ties this timer to this start. Example: AppStart gives generation 1; AppSleep raises
      /// it to 2, so timer 1 ends at its next tick; AppResume raises it to 3 and starts timer 3.
      /// </summary>
      private void z_BackgroundWorkerStart()
      {
         int lc_Generation = Interlocked.Increment(ref this.lc_BackgroundWorkerGeneration);
         Device.StartTimer(TimeSpan.FromSeconds(CONST_BackgroundWorkerTickSeconds), () => this.z_BackgroundWorkerTick(lc_Generation));
      } // private void z_BackgroundWorkerStart()

      private void z_BackgroundWorkerStop()
      {
         Interlocked.Increment(ref this.lc_BackgroundWorkerGeneration);
      } // private void z_BackgroundWorkerStop()

      private bool z_BackgroundWorkerTick(int u_Generation)
      {
         if (this.disposedValue || u_Generation != this.lc_BackgroundWorkerGeneration)
         {
            return false;
         } // if

         // Only a tick that switches the flag from 0 to 1 starts work. If the previous job still
         // runs, the tick is skipped but still returns true, so the timer keeps going. The flag is
         // reset in finally even when DoWork throws.
         if (Interlocked.CompareExchange(ref this.lc_BackgroundWorkerIsBusy, 1, 0) == 0)
         {
            Task.Run(() =>
            {
               try
               {
                  this.z_BackgroundWorkerDoWork();
               }
               finally
               {
                  Interlocked.Exchange(ref this.lc_BackgroundWorkerIsBusy, 0);
               } // try
            });
         } // if
         return true;
      } // private bool z_BackgroundWorkerTick(int u_Generation)

      /// <summary>
      /// The file logger check runs even while unconnected. The job is then chosen by priority:
      /// ping, then tables (waiter mode with data loaded), then stock cards, then the active bill,
      /// so a due ping holds the data jobs back by one tick. The caller ignores the returned
      /// result.
      /// </summary>
      private ZalvonoException z_BackgroundWorkerDoWork()
      {
         ZalvonoException ls_ZalvonoException = ZalvonoException.GetOK();
         cls_BackgroundWorkerData ls_Data = this.prp_BackgroundWorkerData;
         try
         {
            if (this.lc_FileTraceListener != null && this.AppConfigurationGARVETRA.UserSettings.FileLoggingStopTime < DateTime.Now)
            {
               this.ToggleFileLogger();
            } // if

            if (!this.lc_IsConnect)
            {
               return ls_ZalvonoException;
            } // if (!this.lc_IsConnect)

            // One job a step: the first that is due.
            ls_Data.DoWorkType = cls_BackgroundWorkerData.enm_DoWorkType.None;
            if (ls_Data.Ping_IsTimeOut)
            {
               ls_Data.DoWorkType = cls_BackgroundWorkerData.enm_DoWorkType.Ping;
            }
            else if (this.IsAppDataLoad && this.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter && ls_Data.Tables_IsTimeOut)
            {
               ls_Data.DoWorkType = cls_BackgroundWorkerData.enm_DoWorkType.Tables;
            }
            else if (this.IsAppDataLoad && ls_Data.StockCards_IsTimeOut)
            {
               ls_Data.DoWorkType = cls_BackgroundWorkerData.enm_DoWorkType.StockCards;
            }
            else if (this.IsAppDataLoad && ls_Data.ActiveBillOpen_IsTimeOut)
            {
               ls_Data.DoWorkType = cls_BackgroundWorkerData.enm_DoWorkType.ActiveBillOpen;
            } // if

            // Read before the job runs so it can be put back when the job fails.
            DateTime lc_PingLastExecute = ls_Data.Ping_LastExecute;
            switch (ls_Data.DoWorkType)
            {
               case cls_BackgroundWorkerData.enm_DoWorkType.Ping:
                  // Blocks this worker thread on CheckCommunication, which may wait 20 seconds for
                  // the lock; true for u_ShowAnyMessage lets offline and online notices appear
                  // from here.
                  ls_ZalvonoException = this.CheckCommunication(true, true).Result;
                  // Set after the check whatever its outcome.
                  ls_Data.Ping_LastExecute = DateTime.Now;
                  break;

               case cls_BackgroundWorkerData.enm_DoWorkType.Tables:
                  ls_ZalvonoException = this.RunTimeData.LoadBillsOpen(true, true, false);
                  ls_Data.DelayLastExecute(true, false, false);
                  break;

               case cls_BackgroundWorkerData.enm_DoWorkType.StockCards:
                  ls_ZalvonoException = this.RunTimeData.LoadStockCards(true, true, this.lc_LoadStockCardsImages, false);
                  ls_Data.DelayLastExecute(false, true, false);
                  break;

               case cls_BackgroundWorkerData.enm_DoWorkType.ActiveBillOpen:
                  // Items not sent yet stay on the device: the bill is refreshed only when nothing waits to be sent.
                  if (this.RunTimeData.BillFeatures.BillOpen.GetCountItemsNeedToSend() == 0)
                  {
                     ls_ZalvonoException = this.RunTimeData.BillFeatures.BillRefresh(true);
                  } // if
                  // Delayed even when the refresh was skipped because items were waiting to be
                  // sent.
                  ls_Data.DelayLastExecute(false, false, true);
                  break;
            } // switch

            if (!ls_ZalvonoException.Result)
            {
               if (ls_Data.DoWorkType != cls_BackgroundWorkerData.enm_DoWorkType.Ping)
               {
                  // A job that did not reach the server leaves the ping due: the ping then reports the app offline.
                  ls_Data.Ping_LastExecute = lc_PingLastExecute;
               } // if
               this.Logger.TraceEvent(TraceEventType.Warning, 2, "{0} - BackgroundWorker {1}: {2}", CONST_ClassName, ls_Data.DoWorkType, ls_ZalvonoException.Message);
            } // if (!ls_ZalvonoException.Result)
         }
         catch (Exception ex)
         {
            this.Logger.TraceEvent(TraceEventType.Error, 2, "{0} - BackgroundWorker error: {1}.", CONST_ClassName, ex.Message);
            ls_ZalvonoException = ZalvonoException.Get(ex.Message);
         } // try
         return ls_ZalvonoException;
      } // private ZalvonoException z_BackgroundWorkerDoWork()

      #endregion

      #region ' Dispose IDisposable '

      /// <summary>
      /// disposedValue is set first, so a second call does nothing and the timer's next tick ends
      /// the timer. Children are disposed in a fixed order, with the file listener last; an
      /// exception from any of them is swallowed and skips the rest.
      /// </summary>
      protected virtual void Dispose(bool disposing)
      {
         if (!this.disposedValue)
         {
            this.disposedValue = true;
            try
            {
               this.z_BackgroundWorkerStop();
               if (this.prp_WebServiceClient != null)
               {
                  this.prp_WebServiceClient.Dispose();
                  this.prp_WebServiceClient = null;
               } // if (this.prp_WebServiceClient != null)
               if (this.prp_RunTimeData != null)
               {
                  this.prp_RunTimeData.Dispose();
                  this.prp_RunTimeData = null;
               } // if (this.prp_RunTimeData != null)
               if (this.prp_GARVETRANavigation != null)
               {
                  this.prp_GARVETRANavigation.Dispose();
                  this.prp_GARVETRANavigation = null;
               } // if (this.prp_GARVETRANavigation != null)
               if (this.prp_ThisDevice != null)
               {
                  this.prp_ThisDevice.Dispose();
                  this.prp_ThisDevice = null;
               } // if (this.prp_ThisDevice != null)
               if (this.prp_AppConfigurationGARVETRA != null)
               {
                  this.prp_AppConfigurationGARVETRA.Dispose();
                  this.prp_AppConfigurationGARVETRA = null;
               } // if (this.prp_AppConfigurationGARVETRA != null)
               if (this.lc_FileTraceListener != null)
               {
                  this.prp_Logger.Listeners.Remove(this.lc_FileTraceListener);
                  this.lc_FileTraceListener.Close();
                  this.lc_FileTraceListener = null;
               } // if (this.lc_FileTraceListener != null)
            }
            catch (Exception)
            {
            } // try
         }
      } // protected virtual void Dispose(bool disposing)

      public void Dispose()
      {
         this.Dispose(disposing: true);
         GC.SuppressFinalize(this);
      } // public void Dispose()

      #endregion

      #region ' Nested class '

      /// <summary>
      /// Adds no members; it is the type RunTimeData.QRCodeData holds, which
      /// z_LoadWebServiceSettings and z_WebServiceLogin read.
      /// </summary>
      public class cls_QRCodeData : Solletia.OBERON.Devices.QRCode.QRCodeData
      {
      }

      public class cls_AplicationLoadingEventArgs : EventArgs
      {
         public enum enm_AplicationLoading
         {
            Initialize = 0,
            LoadSettings = 1,
            LoadTablesAndBills = 2,
            LoadCategoriesMenu = 3,
            LoadStockCards = 4,
            LoadPaymentTypes = 5,
            DeliveryRate = 6,
            CloseLoadingPage = 9
         }
         public enm_AplicationLoading AplicationLoading { get; set; }
         public string LoadingDescription { get; set; }

         /// <summary>
         /// Maps each stage to its resource text; a value no case lists, such as 7 or 8, leaves
         /// LoadingDescription null. The parameter shares the property's name, so the property is
         /// reached through this.
         /// </summary>
         public cls_AplicationLoadingEventArgs(enm_AplicationLoading AplicationLoading)
         {
            this.AplicationLoading = AplicationLoading;
            try
            {
               switch (AplicationLoading)
               {
                  case enm_AplicationLoading.Initialize: this.LoadingDescription = AppResources.msg_LoadingScreen_StartupInitializing; break;
                  case enm_AplicationLoading.LoadSettings: this.LoadingDescription = AppResources.msg_LoadingScreen_LoadSettings; break;
                  case enm_AplicationLoading.LoadTablesAndBills: this.LoadingDescription = AppResources.msg_LoadingScreen_OpenBillsDownloading; break;
                  case enm_AplicationLoading.LoadCategoriesMenu: this.LoadingDescription = AppResources.msg_LoadingScreen_eMenuCategoriesDownloading; break;
                  case enm_AplicationLoading.LoadStockCards: this.LoadingDescription = AppResources.msg_LoadingScreen_eMenuDownloading; break;
                  case enm_AplicationLoading.LoadPaymentTypes: this.LoadingDescription = AppResources.msg_LoadingScreen_LoadPaymentTypes; break;
                  case enm_AplicationLoading.DeliveryRate: this.LoadingDescription = AppResources.msg_LoadingScreen_ObjectInitializing; break;
                  case enm_AplicationLoading.CloseLoadingPage: this.LoadingDescription = AppResources.msg_LoadingScreen_Finilizing; break;
               } // switch
            }
            catch (Exception)
            {
            } // try
         }
      }

      #endregion
   } // public class AppEngine
}
