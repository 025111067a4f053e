/*
 * Acts as the single shared source of translated strings for XAML. TranslateExtension binds to its
 * indexer, while SetCulture switches the language, stores the choice in Preferences and raises a
 * change for every property. That change makes every such binding read its string again. Lookups
 * pass AppResources.Culture, and CurrentCulture falls back to the thread UI culture when that is
 * null.
 */
using GARVETRA.Resources.Language;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using Xamarin.Essentials;

namespace GARVETRA.Helpers.Language
{
    public class LocalizationResourceManager : INotifyPropertyChanged
    {

        const string LanguageKey = "LanguageKey";
        /// <summary>
        /// The private constructor makes this the only instance, and bindings and code share it.
        /// </summary>
        public static LocalizationResourceManager Instance { get; } = new LocalizationResourceManager();
        private LocalizationResourceManager()
        {
        }

        public string this[string text]
        {
            get
            {
                try
                {
                    // ResourceManager.GetString returns null for a missing key rather than
                    // throwing, so "Translate Error" appears only when the lookup itself throws.
                    return AppResources.ResourceManager.GetString(text, AppResources.Culture);
                }
                catch (Exception e)
                {
                    Console.WriteLine("LocalizationResourceManager Error " + e.Message);
                }
                return "Translate Error";
            }
        }

        public void SetCulture(CultureInfo language)
        {
            try
            {
                Thread.CurrentThread.CurrentUICulture = language;

                AppResources.Culture = language;


                // Only the two-letter code is stored, so "sk-SK" is saved as "sk" and the region
                // is lost.
                Preferences.Set(LanguageKey, language.TwoLetterISOLanguageName);

                // Raised last so that bindings re-read only after both cultures have changed.
                Invalidate();
            }
            catch ( Exception e)
            {
                // A null language makes the first assignment throw, so nothing is changed or
                // saved.
                Console.WriteLine("SetCulture GetValue Error " + e.Message);
            }
        }

        public string GetValue(string text, string ResourceId)
        {
            try
            {
                // Builds a new ResourceManager on every call, using ResourceId as the base name
                // and the assembly that contains TranslateExtension.
                ResourceManager resourceManager = new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly);
                return resourceManager.GetString(text, CurrentCulture);
            }
            catch (Exception e)
            {
                Console.WriteLine("LocalizationResourceManager GetValue Error " + e.Message);
            }
            return "Translate Error";
        }

        public CultureInfo CurrentCulture => AppResources.Culture ?? Thread.CurrentThread.CurrentUICulture;

        public event PropertyChangedEventHandler PropertyChanged;

        public void Invalidate()
        {
            // A null property name means all properties changed, which also refreshes the indexer
            // bindings of the form "[key]".
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
        }
    }
}
