/*
 * A XAML markup extension that turns a resource key into a one-way binding on the
 * LocalizationResourceManager indexer, so the text updates whenever the language changes.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.Helpers.Language
{
    /// <summary>
    /// ContentProperty lets the key be given without naming Text.
    /// </summary>
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension<BindingBase>
    {

        public string Text { get; set; }
        public string StringFormat { get; set; }

        object IMarkupExtension.ProvideValue(System.IServiceProvider serviceProvider)
        {
            return (this as IMarkupExtension<BindingBase>).ProvideValue(serviceProvider);
        }

        public BindingBase ProvideValue(System.IServiceProvider serviceProvider)
        {
            Binding translateBinding = new Binding();
            translateBinding.Mode = BindingMode.OneWay;
            // For example, Text "Welcome" gives the path "[Welcome]", which reads
            // Instance["Welcome"].
            translateBinding.Path = "[" + Text + "]";
            translateBinding.Source = LocalizationResourceManager.Instance;
            // Applied to the translated string, so "{0}:" appends a colon to it.
            translateBinding.StringFormat = StringFormat;

            return translateBinding;
        }
    }
}
