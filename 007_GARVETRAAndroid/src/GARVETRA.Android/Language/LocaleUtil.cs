/*
 * Applies a locale app-wide: it sets the process default, then pushes the locale into the
 * context's resource configuration.
 */
using Android.Content;
using Android.Content.Res;
using Java.Util;

namespace GARVETRA.Droid.Language
{
    public static class LocaleUtil
    {
        public static void SetLocale(Context context, Locale locale)
        {
            Locale.Default = locale;
            var config = context.Resources.Configuration;
            config.SetLocale(locale);
            // Right-to-left locales also flip the layout direction.
            config.SetLayoutDirection(locale);
            context.CreateConfigurationContext(config);
            context.Resources.UpdateConfiguration(config, context.Resources.DisplayMetrics);
        }
    }
}
