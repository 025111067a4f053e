// Stands in for Xamarin.Forms.Xaml: markup extension interfaces, the XAML attributes of code-behind classes and the service provider given to markup extensions.
using System;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Xaml
{
    public interface IMarkupExtension
    {
        object ProvideValue(IServiceProvider serviceProvider);
    }

    public interface IMarkupExtension<out T> : IMarkupExtension
    {
        new T ProvideValue(IServiceProvider serviceProvider);
    }

    public interface IProvideValueTarget
    {
        object TargetObject { get; }
        object TargetProperty { get; }
    }

    public interface IRootObjectProvider
    {
        object RootObject { get; }
    }

    public interface IReferenceProvider
    {
        object FindByName(string name);
    }

    [Flags]
    public enum XamlCompilationOptions
    {
        Skip = 1 << 0,
        Compile = 1 << 1
    }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class, Inherited = false)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions)
        {
            this.XamlCompilationOptions = xamlCompilationOptions;
        }

        public XamlCompilationOptions XamlCompilationOptions { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class XamlFilePathAttribute : Attribute
    {
        public XamlFilePathAttribute([System.Runtime.CompilerServices.CallerFilePath] string filePath = "")
        {
            this.FilePath = filePath;
        }

        public string FilePath { get; private set; }
    }

    /// <summary>What a markup extension gets: the target object and property, the root object and name lookups.</summary>
    internal sealed class XamlServiceProvider : IServiceProvider, IProvideValueTarget, IRootObjectProvider, IReferenceProvider
    {
        public object TargetObject { get; set; }
        public object TargetProperty { get; set; }
        public object RootObject { get; set; }
        public Type TargetValueType;
        public Func<string, object> NameLookup;
        public Func<string, object> ResourceLookup;
        public Func<string, Type> TypeResolver;

        public object FindByName(string name)
        {
            return this.NameLookup == null ? null : this.NameLookup(name);
        }

        public object GetService(Type serviceType)
        {
            // This stub's GetService returns this object for any service type it implements, such
            // as IProvideValueTarget or IReferenceProvider, and null for any other type.
            // Xamarin.Forms instead looks the requested type up in a table of registered services.
            return serviceType.IsInstanceOfType(this) ? this : null;
        }
    }
}
