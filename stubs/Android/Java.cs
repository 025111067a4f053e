// Stands in for Java.Lang.Object and Java.Util.Locale (Mono.Android): the base of every Java peer and the JVM's locale.
using System;
using System.Globalization;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}

namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
        public Locale(string u_Language)
        {
            this.Language = u_Language;
        }

        public string Language { get; }

        public static Locale Default { get; set; } = new Locale(CultureInfo.CurrentCulture.TwoLetterISOLanguageName);

        public override string ToString()
        {
            return this.Language;
        }
    }
}
