// Stands in for Xamarin.Forms.Xaml: the built-in markup extensions ({Binding}, {StaticResource}, {DynamicResource}, {x:Static}, {x:Reference}, {x:Null}, {x:Type}, {AppThemeBinding}, {OnPlatform}, {OnIdiom}).
using System;
using System.Reflection;

namespace Xamarin.Forms.Xaml
{
    internal static class MarkupContext
    {
        internal static XamlServiceProvider Get(IServiceProvider u_Provider)
        {
            XamlServiceProvider lc_Provider = u_Provider as XamlServiceProvider;
            if (lc_Provider == null) throw new XamlParseException("this markup extension works only inside the XAML loader");
            return lc_Provider;
        }

        /// <summary>A value for the property being set: strings convert to its type; no value gives the type's default.</summary>
        internal static object ForTarget(object u_Value, bool u_HasValue, XamlServiceProvider u_Provider)
        {
            Type lc_Type = u_Provider.TargetValueType;
            if (!u_HasValue) return lc_Type != null && lc_Type.IsValueType ? Activator.CreateInstance(lc_Type) : null;
            if (u_Value is string && lc_Type != null && lc_Type != typeof(object) && lc_Type != typeof(string)) return TypeConversion.FromString((string)u_Value, lc_Type, null);
            return u_Value;
        }
    }

    [ContentProperty("Path")]
    public sealed class BindingExtension : IMarkupExtension<BindingBase>
    {
        public string Path { get; set; } = Binding.SelfPath;
        public BindingMode Mode { get; set; }
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public string StringFormat { get; set; }
        public object Source { get; set; }
        public object TargetNullValue { get; set; }
        public object FallbackValue { get; set; }
        public string UpdateSourceEventName { get; set; }

        public BindingBase ProvideValue(IServiceProvider serviceProvider)
        {
            return new Binding(this.Path, this.Mode, this.Converter, this.ConverterParameter, this.StringFormat, this.Source)
            {
                TargetNullValue = this.TargetNullValue,
                FallbackValue = this.FallbackValue,
                UpdateSourceEventName = this.UpdateSourceEventName
            };
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return this.ProvideValue(serviceProvider);
        }
    }

    [ContentProperty("Key")]
    public sealed class StaticResourceExtension : IMarkupExtension
    {
        public string Key { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (this.Key == null) throw new XamlParseException("you must specify a key in {StaticResource}");
            return MarkupContext.Get(serviceProvider).ResourceLookup(this.Key);
        }
    }

    [ContentProperty("Key")]
    public sealed class DynamicResourceExtension : IMarkupExtension
    {
        public string Key { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (this.Key == null) throw new XamlParseException("you must specify a key in {DynamicResource}");
            return new DynamicResourceValue { Key = this.Key };
        }
    }

    [ContentProperty("Member")]
    public class StaticExtension : IMarkupExtension
    {
        public string Member { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            XamlServiceProvider lc_Provider = MarkupContext.Get(serviceProvider);
            int lc_Dot = this.Member == null ? -1 : this.Member.LastIndexOf('.');
            if (lc_Dot < 0) throw new XamlParseException("x:Static needs Type.Member: " + this.Member);
            Type lc_Type = lc_Provider.TypeResolver(this.Member.Substring(0, lc_Dot));
            string lc_Name = this.Member.Substring(lc_Dot + 1);
            if (lc_Type == null) throw new XamlParseException("x:Static type not found: " + this.Member);
            FieldInfo lc_Field = lc_Type.GetField(lc_Name, BindingFlags.Public | BindingFlags.Static);
            if (lc_Field != null) return lc_Field.GetValue(null);
            PropertyInfo lc_Property = lc_Type.GetProperty(lc_Name, BindingFlags.Public | BindingFlags.Static);
            if (lc_Property != null) return lc_Property.GetValue(null);
            throw new XamlParseException("x:Static member not found: " + this.Member);
        }
    }

    [ContentProperty("Name")]
    public class ReferenceExtension : IMarkupExtension
    {
        public string Name { get; set; }

        /// <summary>The named element; one named further down the XAML is found when it is used.</summary>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            XamlServiceProvider lc_Provider = MarkupContext.Get(serviceProvider);
            object lc_Found = lc_Provider.FindByName(this.Name);
            if (lc_Found != null) return lc_Found;
            Func<string, object> lc_Lookup = lc_Provider.NameLookup;
            string lc_Name = this.Name;
            // A name that is not found yet gives a DeferredSource here. Xamarin.Forms throws a
            // XamlParseException at this point.
            return new DeferredSource { Resolve = () => lc_Lookup(lc_Name) };
        }
    }

    public class NullExtension : IMarkupExtension
    {
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return null;
        }
    }

    [ContentProperty("TypeName")]
    public class TypeExtension : IMarkupExtension<Type>
    {
        public string TypeName { get; set; }

        public Type ProvideValue(IServiceProvider serviceProvider)
        {
            Type lc_Type = MarkupContext.Get(serviceProvider).TypeResolver(this.TypeName);
            if (lc_Type == null) throw new XamlParseException("x:Type not found: " + this.TypeName);
            return lc_Type;
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return this.ProvideValue(serviceProvider);
        }
    }

    public class AppThemeBindingExtension : IMarkupExtension<BindingBase>
    {
        object prp_Light, prp_Dark;
        bool prp_IsLightSet, prp_IsDarkSet;

        public object Light { get { return this.prp_Light; } set { this.prp_Light = value; this.prp_IsLightSet = true; } }
        public object Dark { get { return this.prp_Dark; } set { this.prp_Dark = value; this.prp_IsDarkSet = true; } }
        public object Default { get; set; }

        public BindingBase ProvideValue(IServiceProvider serviceProvider)
        {
            XamlServiceProvider lc_Provider = MarkupContext.Get(serviceProvider);
            AppThemeBinding lc_Binding = new AppThemeBinding { Default = MarkupContext.ForTarget(this.Default, this.Default != null, lc_Provider) };
            if (this.prp_IsLightSet) lc_Binding.Light = MarkupContext.ForTarget(this.prp_Light, true, lc_Provider);
            if (this.prp_IsDarkSet) lc_Binding.Dark = MarkupContext.ForTarget(this.prp_Dark, true, lc_Provider);
            return lc_Binding;
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return this.ProvideValue(serviceProvider);
        }
    }

    [ContentProperty("Default")]
    public class OnPlatformExtension : IMarkupExtension
    {
        public object Default { get; set; }
        public object Android { get; set; }
        public object iOS { get; set; }
        public object UWP { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            XamlServiceProvider lc_Provider = MarkupContext.Get(serviceProvider);
            // Only the Android value can be chosen here: it wins whenever it is set, and iOS and
            // UWP are never read. Xamarin.Forms instead picks the value that matches
            // Device.RuntimePlatform.
            if (this.Android != null) return MarkupContext.ForTarget(this.Android, true, lc_Provider);
            return MarkupContext.ForTarget(this.Default, this.Default != null, lc_Provider);
        }
    }

    [ContentProperty("Default")]
    public class OnIdiomExtension : IMarkupExtension
    {
        public object Default { get; set; }
        public object Phone { get; set; }
        public object Tablet { get; set; }
        public object Desktop { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            XamlServiceProvider lc_Provider = MarkupContext.Get(serviceProvider);
            // Only the Phone value can be chosen here: it wins whenever it is set, and Tablet and
            // Desktop are never read. Xamarin.Forms instead picks the value that matches
            // Device.Idiom.
            if (this.Phone != null) return MarkupContext.ForTarget(this.Phone, true, lc_Provider);
            return MarkupContext.ForTarget(this.Default, this.Default != null, lc_Provider);
        }
    }
}
