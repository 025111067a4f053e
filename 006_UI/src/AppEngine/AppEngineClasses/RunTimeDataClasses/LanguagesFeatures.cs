/*
 * Loads the languages that the cash-register service offers and checks them against the languages
 * in the app configuration. LoadData raises a LoadSettings loading event and calls the service
 * synchronously. It then converts each record through cls_Language.From, which also picks a flag
 * image, and copies the finished list into Items under a lock. CheckLanguageAvailability reads
 * whatever Items holds at the time it is called, so it reflects the last successful LoadData, and
 * it reports true for an empty list. Results use ZalvonoException, whose Result flag marks
 * success, and errors caught inside are logged through AppEngine.TrackError.
 */
using Solletia.Basic.Exceptions;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Xamarin.Forms;

namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
    /// <summary>
    /// Trieda na načítavanie a spracovanie dostupných jazyakov.
    /// </summary>
    public class LanguagesFeatures : IDisposable
    {
        private const string CONST_ClassName = "LanguagesFeatures";
        #region "Properties"
        AppEngine prp_AppEngine;
        public AppEngine AppEngine
        {
            get { return prp_AppEngine; }
        }
        /// <summary>
        /// LoadData replaces the contents of this collection rather than the reference, so UI
        /// bindings attached to Items stay attached across reloads.
        /// </summary>
        private ObservableCollection<cls_Language> prp_Items;
        public ObservableCollection<cls_Language> Items
        {
            get { return prp_Items; }
        }

        #endregion "Properties"

        #region "Constructors & Destructors"
        public LanguagesFeatures(AppEngine u_AppEngine)
        {
            try
            {
                prp_AppEngine = u_AppEngine;
                prp_Items = new ObservableCollection<cls_Language>();

            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, TraceEventType.Error, 1, string.Format("{0} - Constructor error: {1}.", CONST_ClassName, ex.Message));
            }
        }

        bool disposedValue;
        /// <summary>
        /// Runs its body once, since disposedValue blocks repeat calls. An exception while clearing
        /// is swallowed, so the object is still marked disposed. After this, Items returns null.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    if (prp_Items != null)
                    {
                        prp_Items.Clear();
                        prp_Items = null;
                    }
                }
                catch (Exception)
                {
                }
                disposedValue = true;
            }
        }
        public void Dispose()
        {
            // Do not change this code. Put clean-up code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
        #endregion "Constructors & Destructors"

        #region "Public functions"
        /// <summary>
        /// Načítanie dostupných jazykov.
        /// </summary>
        /// <param name="u_CheckIsBusy"></param>
        /// <returns>ZalvonoException.Result = true pokiaľ bolo načítanie v poriadku.</returns>
        public ZalvonoException LoadData(bool u_CheckIsBusy)
        {
            // Unlike the other loaders, this one runs no communication check before the service
            // call. u_CheckIsBusy is used only for the unavailability check after error 2.
            ZalvonoException tmp_Res = null;
            tmp_Res = ZalvonoException.GetDefault();
            try
            {
                try
                {
                    this.AppEngine.OnAplicationLoading(new AppEngine.cls_AplicationLoadingEventArgs(AppEngine.cls_AplicationLoadingEventArgs.enm_AplicationLoading.LoadSettings));
                }
                catch (Exception)
                {
                    //nevadi loggovanie nech to trochu ide i dalej
                }

                OBERONCashRegisterService.Language[] tmp_Ws_Languages = null;
                // The service fills tmp_Ws_Languages through the ref argument, and the returned
                // object carries the success flag and error number.
                tmp_Res = this.AppEngine.WebServiceClient.GetLanguages(ref tmp_Ws_Languages);
                if (!tmp_Res.Result)
                {
                    // Error number 2 triggers a second communication check with the extra true
                    // flag. That task is not waited for, so the failure is returned at once and
                    // Items keeps its old contents.
                    if (tmp_Res.ErrNumber == 2)
                    {
                        //Nastavenie nedostupnosti webservice
                        this.AppEngine.CheckCommunication(u_CheckIsBusy, true);
                    }
                    return tmp_Res;
                }

                // A null array from a successful call throws in the foreach and ends in the catch
                // below with error number 0. An empty array leaves Items empty.
                ObservableCollection<cls_Language> tmp_Result = new ObservableCollection<cls_Language>();

                foreach (OBERONCashRegisterService.Language tmp_Item in tmp_Ws_Languages)
                {
                    cls_Language tmp_Item_Language = new cls_Language();
                    tmp_Item_Language.From(this.AppEngine, tmp_Item);
                    tmp_Result.Add(tmp_Item_Language);
                }
                // Records are converted before the lock is taken and copied in under it, so Items
                // keeps its reference for bindings and is touched only after every record has
                // converted.
                lock (prp_Items)
                {
                    prp_Items.Clear();
                    foreach (cls_Language tmp_NewItem in tmp_Result)
                    {
                        prp_Items.Add(tmp_NewItem);
                    }
                }

                tmp_Res.Result = true;
                return tmp_Res;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, TraceEventType.Error, 2, string.Format("LanguagesFeatures - LoadData GetLanguages error: {0}.", ex.Message));
                tmp_Res = ZalvonoException.Get(ex.Message, 0);
            }
            return tmp_Res;
        }

        /// <summary>
        /// Returns false as soon as one loaded language has no exact, case-sensitive match between
        /// its code and a CI value in SupportLanguages; otherwise it returns true, including when
        /// Items is empty. Example: loaded sk and en checked against supported sk and de fails on
        /// en. An exception is logged with event id 2 and also returns false.
        /// </summary>
        public bool CheckLanguageAvailability()
        {
            bool tmp_AvailableLanguage = true;
            try
            {
                foreach (cls_Language tmp_LanguageItem in this.Items)
                {
                    // The flag is reset for each language, so every entry must find its own match;
                    // after the loop it holds the last entry's outcome, which can only be true
                    // there.
                    tmp_AvailableLanguage = false;
                    foreach (Helpers.Language.Language tmp_SupportLanguage in this.AppEngine.AppConfigurationGARVETRA.SupportLanguages)
                    {
                        if (tmp_LanguageItem.LangCode == tmp_SupportLanguage.CI)
                        {
                            tmp_AvailableLanguage = true;
                            break;
                        }
                    }
                    if (!tmp_AvailableLanguage)
                    {
                        return false;
                    }
                }

                return tmp_AvailableLanguage;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, TraceEventType.Error, 2, "LanguagesFeatures - SelectLanguage error: " + ex.Message + ".");
                return false;
            }
        }
        #endregion "Public functions"

        #region "Subordinate Classes"
        /// <summary>
        /// One language entry for display: the name and code from the service, plus a flag image
        /// chosen from the code.
        /// </summary>
        public class cls_Language
        {
            public string Name { get; set; }
            public string LangCode { get; set; }
            public ImageSource FlagImage { get; set; }

            /// <summary>
            /// Copies the name and code first, because the flag is chosen from the stored code. A
            /// failure is logged with event id 1 and leaves fields set earlier in place.
            /// </summary>
            public void From(AppEngine u_AppEngine, OBERONCashRegisterService.Language u_ws_Language)
            {
                try
                {
                    this.Name = u_ws_Language.Name;
                    this.LangCode = u_ws_Language.LangCode;
                    z_SetLanguageFlag(u_AppEngine, this.LangCode);
                }
                catch (Exception ex)
                {
                    u_AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, string.Format("{0} - ConvertData error: {1}.", CONST_ClassName, ex.Message));
                }
            }

            private void z_SetLanguageFlag(AppEngine u_AppEngine, string u_LangCode)
            {
                try
                {
                    // The match is exact and case-sensitive. Any other code, including "SK" or
                    // null, falls to default and leaves FlagImage null on a new entry.
                    switch (u_LangCode)
                    {
                        case "sk":
                            this.FlagImage = ImageSource.FromFile("flag_slovakia.png");
                            break;
                        case "en":
                            this.FlagImage = ImageSource.FromFile("flag_usa.png");
                            break;
                        case "de":
                            this.FlagImage = ImageSource.FromFile("flag_germany.png");
                            break;
                        case "es":
                            this.FlagImage = ImageSource.FromFile("flag_spain.png");
                            break;
                        case "fr":
                            this.FlagImage = ImageSource.FromFile("flag_france.png");
                            break;
                        case "hu":
                            this.FlagImage = ImageSource.FromFile("flag_hungary.png");
                            break;
                        case "hr":
                            this.FlagImage = ImageSource.FromFile("flag_croatia.png");
                            break;
                        case "et":
                            this.FlagImage = ImageSource.FromFile("flag_estonia.png");
                            break;
                        case "it":
                            this.FlagImage = ImageSource.FromFile("flag_italy.png");
                            break;
                        case "pt":
                            this.FlagImage = ImageSource.FromFile("flag_portugal.png");
                            break;
                        case "pl":
                            this.FlagImage = ImageSource.FromFile("flag_poland.png");
                            break;
                        case "ru":
                            this.FlagImage = ImageSource.FromFile("flag_russia.png");
                            break;
                        case "cs"://česká republika
                            this.FlagImage = ImageSource.FromFile("flag_czechia.png");
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    u_AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, string.Format("{0} - z_SetLanguageFlag error: {1}.", CONST_ClassName, ex.Message));
                }
            }
        }
        #endregion "Subordinate Classes"
    }
}
