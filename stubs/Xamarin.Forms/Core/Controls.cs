// Stands in for Xamarin.Forms: the controls as property bags with the events their callers use (Label, Span, Entry, SearchBar, Button, Image, CheckBox, RadioButton, Slider …).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Xamarin.Forms
{
    #region ' Event args '

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string oldTextValue, string newTextValue)
        {
            this.OldTextValue = oldTextValue;
            this.NewTextValue = newTextValue;
        }

        public string OldTextValue { get; private set; }
        public string NewTextValue { get; private set; }
    }

    public class ValueChangedEventArgs : EventArgs
    {
        public ValueChangedEventArgs(double oldValue, double newValue)
        {
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }

        public double OldValue { get; private set; }
        public double NewValue { get; private set; }
    }

    public class CheckedChangedEventArgs : EventArgs
    {
        public CheckedChangedEventArgs(bool value)
        {
            this.Value = value;
        }

        public bool Value { get; private set; }
    }

    public class ToggledEventArgs : EventArgs
    {
        public ToggledEventArgs(bool value)
        {
            this.Value = value;
        }

        public bool Value { get; private set; }
    }

    #endregion

    #region ' Text '

    public class GestureElement : Element
    {
        GestureCollection prp_GestureRecognizers;
        public IList<IGestureRecognizer> GestureRecognizers
        {
            get
            {
                if (this.prp_GestureRecognizers == null) this.prp_GestureRecognizers = new GestureCollection(this);
                return this.prp_GestureRecognizers;
            }
        }
    }

    [ContentProperty("Text")]
    public class Span : GestureElement
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(Span), "");
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(Span), Color.Default);
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create("BackgroundColor", typeof(Color), typeof(Span), Color.Default);
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create("FontSize", typeof(double), typeof(Span), -1.0);
        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create("FontFamily", typeof(string), typeof(Span), null);
        public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create("FontAttributes", typeof(FontAttributes), typeof(Span), FontAttributes.None);
        public static readonly BindableProperty TextDecorationsProperty = BindableProperty.Create("TextDecorations", typeof(TextDecorations), typeof(Span), TextDecorations.None);

        public string Text { get { return (string)this.GetValue(TextProperty); } set { this.SetValue(TextProperty, value); } }
        public Color TextColor { get { return (Color)this.GetValue(TextColorProperty); } set { this.SetValue(TextColorProperty, value); } }
        public Color BackgroundColor { get { return (Color)this.GetValue(BackgroundColorProperty); } set { this.SetValue(BackgroundColorProperty, value); } }
        public double FontSize { get { return (double)this.GetValue(FontSizeProperty); } set { this.SetValue(FontSizeProperty, value); } }
        public string FontFamily { get { return (string)this.GetValue(FontFamilyProperty); } set { this.SetValue(FontFamilyProperty, value); } }
        public FontAttributes FontAttributes { get { return (FontAttributes)this.GetValue(FontAttributesProperty); } set { this.SetValue(FontAttributesProperty, value); } }
        public TextDecorations TextDecorations { get { return (TextDecorations)this.GetValue(TextDecorationsProperty); } set { this.SetValue(TextDecorationsProperty, value); } }
    }

    [ContentProperty("Spans")]
    public class FormattedString : Element
    {
        readonly ElementCollection<Span> prp_Spans;

        public FormattedString()
        {
            this.prp_Spans = new ElementCollection<Span>(this);
            this.prp_Spans.CollectionChanged += (s, e) => this.OnPropertyChanged(nameof(this.Spans));
        }

        public IList<Span> Spans
        {
            get { return this.prp_Spans; }
        }

        public static implicit operator FormattedString(string text)
        {
            FormattedString lc_Formatted = new FormattedString();
            lc_Formatted.Spans.Add(new Span { Text = text });
            return lc_Formatted;
        }

        public static explicit operator string(FormattedString formatted)
        {
            return formatted == null ? null : formatted.ToString();
        }

        public override string ToString()
        {
            StringBuilder lc_Text = new StringBuilder();
            foreach (Span lc_Span in this.prp_Spans) lc_Text.Append(lc_Span.Text);
            return lc_Text.ToString();
        }
    }

    [ContentProperty("Text")]
    public class Label : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(Label), null);
        /// <summary>
        /// This stub lets Text and FormattedText both hold values, and the handler here only
        /// re-parents the FormattedString. In Xamarin.Forms the two are mutually exclusive: setting
        /// a non-null FormattedText clears Text, and setting Text clears FormattedText.
        /// </summary>
        public static readonly BindableProperty FormattedTextProperty = BindableProperty.Create("FormattedText", typeof(FormattedString), typeof(Label), null,
            propertyChanged: (b, o, n) =>
            {
                if (o != null) ((Label)b).RemoveLogicalChild((Element)o);
                if (n != null) ((Label)b).AddLogicalChild((Element)n);
            });
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(Label), Color.Default);
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create("FontSize", typeof(double), typeof(Label), -1.0);
        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create("FontFamily", typeof(string), typeof(Label), null);
        public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create("FontAttributes", typeof(FontAttributes), typeof(Label), FontAttributes.None);
        public static readonly BindableProperty HorizontalTextAlignmentProperty = BindableProperty.Create("HorizontalTextAlignment", typeof(TextAlignment), typeof(Label), TextAlignment.Start);
        public static readonly BindableProperty VerticalTextAlignmentProperty = BindableProperty.Create("VerticalTextAlignment", typeof(TextAlignment), typeof(Label), TextAlignment.Start);
        public static readonly BindableProperty LineBreakModeProperty = BindableProperty.Create("LineBreakMode", typeof(LineBreakMode), typeof(Label), LineBreakMode.WordWrap);
        public static readonly BindableProperty MaxLinesProperty = BindableProperty.Create("MaxLines", typeof(int), typeof(Label), -1);
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create("Padding", typeof(Thickness), typeof(Label), default(Thickness));
        public static readonly BindableProperty TextDecorationsProperty = BindableProperty.Create("TextDecorations", typeof(TextDecorations), typeof(Label), TextDecorations.None);
        public static readonly BindableProperty TextTypeProperty = BindableProperty.Create("TextType", typeof(TextType), typeof(Label), TextType.Text);
        public static readonly BindableProperty LineHeightProperty = BindableProperty.Create("LineHeight", typeof(double), typeof(Label), -1.0);

        public string Text { get { return (string)this.GetValue(TextProperty); } set { this.SetValue(TextProperty, value); } }
        public FormattedString FormattedText { get { return (FormattedString)this.GetValue(FormattedTextProperty); } set { this.SetValue(FormattedTextProperty, value); } }
        public Color TextColor { get { return (Color)this.GetValue(TextColorProperty); } set { this.SetValue(TextColorProperty, value); } }
        public double FontSize { get { return (double)this.GetValue(FontSizeProperty); } set { this.SetValue(FontSizeProperty, value); } }
        public string FontFamily { get { return (string)this.GetValue(FontFamilyProperty); } set { this.SetValue(FontFamilyProperty, value); } }
        public FontAttributes FontAttributes { get { return (FontAttributes)this.GetValue(FontAttributesProperty); } set { this.SetValue(FontAttributesProperty, value); } }
        public TextAlignment HorizontalTextAlignment { get { return (TextAlignment)this.GetValue(HorizontalTextAlignmentProperty); } set { this.SetValue(HorizontalTextAlignmentProperty, value); } }
        public TextAlignment VerticalTextAlignment { get { return (TextAlignment)this.GetValue(VerticalTextAlignmentProperty); } set { this.SetValue(VerticalTextAlignmentProperty, value); } }
        public LineBreakMode LineBreakMode { get { return (LineBreakMode)this.GetValue(LineBreakModeProperty); } set { this.SetValue(LineBreakModeProperty, value); } }
        public int MaxLines { get { return (int)this.GetValue(MaxLinesProperty); } set { this.SetValue(MaxLinesProperty, value); } }
        public Thickness Padding { get { return (Thickness)this.GetValue(PaddingProperty); } set { this.SetValue(PaddingProperty, value); } }
        public TextDecorations TextDecorations { get { return (TextDecorations)this.GetValue(TextDecorationsProperty); } set { this.SetValue(TextDecorationsProperty, value); } }
        public TextType TextType { get { return (TextType)this.GetValue(TextTypeProperty); } set { this.SetValue(TextTypeProperty, value); } }
        public double LineHeight { get { return (double)this.GetValue(LineHeightProperty); } set { this.SetValue(LineHeightProperty, value); } }
    }

    public class InputView : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(InputView), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((InputView)b).TextChanged?.Invoke(b, new TextChangedEventArgs((string)o, (string)n)));
        public static readonly BindableProperty KeyboardProperty = BindableProperty.Create("Keyboard", typeof(Keyboard), typeof(InputView), Keyboard.Default);
        public static readonly BindableProperty MaxLengthProperty = BindableProperty.Create("MaxLength", typeof(int), typeof(InputView), int.MaxValue);
        public static readonly BindableProperty IsReadOnlyProperty = BindableProperty.Create("IsReadOnly", typeof(bool), typeof(InputView), false);
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create("Placeholder", typeof(string), typeof(InputView), null);
        public static readonly BindableProperty PlaceholderColorProperty = BindableProperty.Create("PlaceholderColor", typeof(Color), typeof(InputView), Color.Default);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(InputView), Color.Default);
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create("FontSize", typeof(double), typeof(InputView), -1.0);
        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create("FontFamily", typeof(string), typeof(InputView), null);
        public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create("FontAttributes", typeof(FontAttributes), typeof(InputView), FontAttributes.None);
        public static readonly BindableProperty HorizontalTextAlignmentProperty = BindableProperty.Create("HorizontalTextAlignment", typeof(TextAlignment), typeof(InputView), TextAlignment.Start);
        public static readonly BindableProperty VerticalTextAlignmentProperty = BindableProperty.Create("VerticalTextAlignment", typeof(TextAlignment), typeof(InputView), TextAlignment.Center);

        public string Text { get { return (string)this.GetValue(TextProperty); } set { this.SetValue(TextProperty, value); } }
        public Keyboard Keyboard { get { return (Keyboard)this.GetValue(KeyboardProperty); } set { this.SetValue(KeyboardProperty, value); } }
        public int MaxLength { get { return (int)this.GetValue(MaxLengthProperty); } set { this.SetValue(MaxLengthProperty, value); } }
        public bool IsReadOnly { get { return (bool)this.GetValue(IsReadOnlyProperty); } set { this.SetValue(IsReadOnlyProperty, value); } }
        public string Placeholder { get { return (string)this.GetValue(PlaceholderProperty); } set { this.SetValue(PlaceholderProperty, value); } }
        public Color PlaceholderColor { get { return (Color)this.GetValue(PlaceholderColorProperty); } set { this.SetValue(PlaceholderColorProperty, value); } }
        public Color TextColor { get { return (Color)this.GetValue(TextColorProperty); } set { this.SetValue(TextColorProperty, value); } }
        public double FontSize { get { return (double)this.GetValue(FontSizeProperty); } set { this.SetValue(FontSizeProperty, value); } }
        public string FontFamily { get { return (string)this.GetValue(FontFamilyProperty); } set { this.SetValue(FontFamilyProperty, value); } }
        public FontAttributes FontAttributes { get { return (FontAttributes)this.GetValue(FontAttributesProperty); } set { this.SetValue(FontAttributesProperty, value); } }
        public TextAlignment HorizontalTextAlignment { get { return (TextAlignment)this.GetValue(HorizontalTextAlignmentProperty); } set { this.SetValue(HorizontalTextAlignmentProperty, value); } }
        public TextAlignment VerticalTextAlignment { get { return (TextAlignment)this.GetValue(VerticalTextAlignmentProperty); } set { this.SetValue(VerticalTextAlignmentProperty, value); } }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        /// <summary>What the keyboard's return key does (Entry: Completed, SearchBar: search).</summary>
        internal virtual void SendCompleted_Internal() { }
    }

    public class Entry : InputView
    {
        public static readonly BindableProperty IsPasswordProperty = BindableProperty.Create("IsPassword", typeof(bool), typeof(Entry), false);
        /// <summary>
        /// The stub stores any int for CursorPosition and SelectionLength, including negative ones.
        /// Xamarin.Forms validates both properties and throws ArgumentException when the value is
        /// below zero.
        /// </summary>
        public static readonly BindableProperty CursorPositionProperty = BindableProperty.Create("CursorPosition", typeof(int), typeof(Entry), 0);
        public static readonly BindableProperty SelectionLengthProperty = BindableProperty.Create("SelectionLength", typeof(int), typeof(Entry), 0);
        public static readonly BindableProperty ReturnTypeProperty = BindableProperty.Create("ReturnType", typeof(ReturnType), typeof(Entry), ReturnType.Default);
        public static readonly BindableProperty ReturnCommandProperty = BindableProperty.Create("ReturnCommand", typeof(ICommand), typeof(Entry), null);
        public static readonly BindableProperty ReturnCommandParameterProperty = BindableProperty.Create("ReturnCommandParameter", typeof(object), typeof(Entry), null);
        public static readonly BindableProperty ClearButtonVisibilityProperty = BindableProperty.Create("ClearButtonVisibility", typeof(ClearButtonVisibility), typeof(Entry), ClearButtonVisibility.Never);

        public bool IsPassword { get { return (bool)this.GetValue(IsPasswordProperty); } set { this.SetValue(IsPasswordProperty, value); } }
        public int CursorPosition { get { return (int)this.GetValue(CursorPositionProperty); } set { this.SetValue(CursorPositionProperty, value); } }
        public int SelectionLength { get { return (int)this.GetValue(SelectionLengthProperty); } set { this.SetValue(SelectionLengthProperty, value); } }
        public ReturnType ReturnType { get { return (ReturnType)this.GetValue(ReturnTypeProperty); } set { this.SetValue(ReturnTypeProperty, value); } }
        public ICommand ReturnCommand { get { return (ICommand)this.GetValue(ReturnCommandProperty); } set { this.SetValue(ReturnCommandProperty, value); } }
        public object ReturnCommandParameter { get { return this.GetValue(ReturnCommandParameterProperty); } set { this.SetValue(ReturnCommandParameterProperty, value); } }
        public ClearButtonVisibility ClearButtonVisibility { get { return (ClearButtonVisibility)this.GetValue(ClearButtonVisibilityProperty); } set { this.SetValue(ClearButtonVisibilityProperty, value); } }

        public event EventHandler Completed;

        public void SendCompleted()
        {
            if (!this.IsEnabled) return;
            this.Completed?.Invoke(this, EventArgs.Empty);
            ICommand lc_Command = this.ReturnCommand;
            if (lc_Command != null && lc_Command.CanExecute(this.ReturnCommandParameter)) lc_Command.Execute(this.ReturnCommandParameter);
        }

        internal override void SendCompleted_Internal() { this.SendCompleted(); }
    }

    public class SearchBar : InputView
    {
        public static readonly BindableProperty SearchCommandProperty = BindableProperty.Create("SearchCommand", typeof(ICommand), typeof(SearchBar), null);
        public static readonly BindableProperty SearchCommandParameterProperty = BindableProperty.Create("SearchCommandParameter", typeof(object), typeof(SearchBar), null);
        public static readonly BindableProperty CancelButtonColorProperty = BindableProperty.Create("CancelButtonColor", typeof(Color), typeof(SearchBar), Color.Default);

        public ICommand SearchCommand { get { return (ICommand)this.GetValue(SearchCommandProperty); } set { this.SetValue(SearchCommandProperty, value); } }
        public object SearchCommandParameter { get { return this.GetValue(SearchCommandParameterProperty); } set { this.SetValue(SearchCommandParameterProperty, value); } }
        public Color CancelButtonColor { get { return (Color)this.GetValue(CancelButtonColorProperty); } set { this.SetValue(CancelButtonColorProperty, value); } }

        public event EventHandler SearchButtonPressed;

        public void OnSearchButtonPressed()
        {
            ICommand lc_Command = this.SearchCommand;
            if (lc_Command != null && !lc_Command.CanExecute(this.SearchCommandParameter)) return;
            if (lc_Command != null) lc_Command.Execute(this.SearchCommandParameter);
            this.SearchButtonPressed?.Invoke(this, EventArgs.Empty);
        }

        internal override void SendCompleted_Internal() { this.OnSearchButtonPressed(); }
    }

    #endregion

    #region ' Buttons and inputs '

    public class Button : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(Button), null);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(Button), Color.Default);
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create("FontSize", typeof(double), typeof(Button), -1.0);
        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create("FontFamily", typeof(string), typeof(Button), null);
        public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create("FontAttributes", typeof(FontAttributes), typeof(Button), FontAttributes.None);
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create("CornerRadius", typeof(int), typeof(Button), -1);
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create("BorderColor", typeof(Color), typeof(Button), Color.Default);
        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create("BorderWidth", typeof(double), typeof(Button), -1.0);
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create("Padding", typeof(Thickness), typeof(Button), default(Thickness));
        public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create("ImageSource", typeof(ImageSource), typeof(Button), null);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(Button), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create("CommandParameter", typeof(object), typeof(Button), null);

        public string Text { get { return (string)this.GetValue(TextProperty); } set { this.SetValue(TextProperty, value); } }
        public Color TextColor { get { return (Color)this.GetValue(TextColorProperty); } set { this.SetValue(TextColorProperty, value); } }
        public double FontSize { get { return (double)this.GetValue(FontSizeProperty); } set { this.SetValue(FontSizeProperty, value); } }
        public string FontFamily { get { return (string)this.GetValue(FontFamilyProperty); } set { this.SetValue(FontFamilyProperty, value); } }
        public FontAttributes FontAttributes { get { return (FontAttributes)this.GetValue(FontAttributesProperty); } set { this.SetValue(FontAttributesProperty, value); } }
        public int CornerRadius { get { return (int)this.GetValue(CornerRadiusProperty); } set { this.SetValue(CornerRadiusProperty, value); } }
        public Color BorderColor { get { return (Color)this.GetValue(BorderColorProperty); } set { this.SetValue(BorderColorProperty, value); } }
        public double BorderWidth { get { return (double)this.GetValue(BorderWidthProperty); } set { this.SetValue(BorderWidthProperty, value); } }
        public Thickness Padding { get { return (Thickness)this.GetValue(PaddingProperty); } set { this.SetValue(PaddingProperty, value); } }
        public ImageSource ImageSource { get { return (ImageSource)this.GetValue(ImageSourceProperty); } set { this.SetValue(ImageSourceProperty, value); } }
        public ICommand Command { get { return (ICommand)this.GetValue(CommandProperty); } set { this.SetValue(CommandProperty, value); } }
        public object CommandParameter { get { return this.GetValue(CommandParameterProperty); } set { this.SetValue(CommandParameterProperty, value); } }

        public event EventHandler Clicked;
        public event EventHandler Pressed;
        public event EventHandler Released;

        /// <summary>
        /// In this stub one call raises Pressed, then Released, then runs Command, then raises
        /// Clicked. In Xamarin.Forms, Pressed and Released come from their own calls, and clicking
        /// only runs Command and raises Clicked. Here a false CanExecute is checked at click time
        /// and silently drops the click, while IsEnabled stays as set. Xamarin.Forms instead folds
        /// CanExecute into the button's enabled state.
        /// </summary>
        public void SendClicked()
        {
            if (!this.IsEnabled) return;
            ICommand lc_Command = this.Command;
            if (lc_Command != null && !lc_Command.CanExecute(this.CommandParameter)) return;
            this.Pressed?.Invoke(this, EventArgs.Empty);
            this.Released?.Invoke(this, EventArgs.Empty);
            if (lc_Command != null) lc_Command.Execute(this.CommandParameter);
            this.Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ImageButton : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create("Source", typeof(ImageSource), typeof(ImageButton), null);
        public static readonly BindableProperty AspectProperty = BindableProperty.Create("Aspect", typeof(Aspect), typeof(ImageButton), Aspect.AspectFit);
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create("CornerRadius", typeof(int), typeof(ImageButton), 0);
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create("BorderColor", typeof(Color), typeof(ImageButton), Color.Default);
        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create("BorderWidth", typeof(double), typeof(ImageButton), -1.0);
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create("Padding", typeof(Thickness), typeof(ImageButton), default(Thickness));
        public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(ImageButton), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create("CommandParameter", typeof(object), typeof(ImageButton), null);

        public ImageSource Source { get { return (ImageSource)this.GetValue(SourceProperty); } set { this.SetValue(SourceProperty, value); } }
        public Aspect Aspect { get { return (Aspect)this.GetValue(AspectProperty); } set { this.SetValue(AspectProperty, value); } }
        public int CornerRadius { get { return (int)this.GetValue(CornerRadiusProperty); } set { this.SetValue(CornerRadiusProperty, value); } }
        public Color BorderColor { get { return (Color)this.GetValue(BorderColorProperty); } set { this.SetValue(BorderColorProperty, value); } }
        public double BorderWidth { get { return (double)this.GetValue(BorderWidthProperty); } set { this.SetValue(BorderWidthProperty, value); } }
        public Thickness Padding { get { return (Thickness)this.GetValue(PaddingProperty); } set { this.SetValue(PaddingProperty, value); } }
        public ICommand Command { get { return (ICommand)this.GetValue(CommandProperty); } set { this.SetValue(CommandProperty, value); } }
        public object CommandParameter { get { return this.GetValue(CommandParameterProperty); } set { this.SetValue(CommandParameterProperty, value); } }

        public event EventHandler Clicked;
        public event EventHandler Pressed;
        public event EventHandler Released;

        /// <summary>
        /// The same differences as in Button.SendClicked apply: Pressed and Released are raised on
        /// every click, and CanExecute is checked at click time rather than through IsEnabled.
        /// </summary>
        public void SendClicked()
        {
            if (!this.IsEnabled) return;
            ICommand lc_Command = this.Command;
            if (lc_Command != null && !lc_Command.CanExecute(this.CommandParameter)) return;
            this.Pressed?.Invoke(this, EventArgs.Empty);
            this.Released?.Invoke(this, EventArgs.Empty);
            if (lc_Command != null) lc_Command.Execute(this.CommandParameter);
            this.Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class CheckBox : View
    {
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create("IsChecked", typeof(bool), typeof(CheckBox), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) =>
            {
                ((CheckBox)b).CheckedChanged?.Invoke(b, new CheckedChangedEventArgs((bool)n));
                ((CheckBox)b).ChangeVisualState();
            });
        public static readonly BindableProperty ColorProperty = BindableProperty.Create("Color", typeof(Color), typeof(CheckBox), Color.Default);

        public bool IsChecked { get { return (bool)this.GetValue(IsCheckedProperty); } set { this.SetValue(IsCheckedProperty, value); } }
        public Color Color { get { return (Color)this.GetValue(ColorProperty); } set { this.SetValue(ColorProperty, value); } }

        public event EventHandler<CheckedChangedEventArgs> CheckedChanged;
    }

    public class Switch : View
    {
        public static readonly BindableProperty IsToggledProperty = BindableProperty.Create("IsToggled", typeof(bool), typeof(Switch), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((Switch)b).Toggled?.Invoke(b, new ToggledEventArgs((bool)n)));
        public static readonly BindableProperty OnColorProperty = BindableProperty.Create("OnColor", typeof(Color), typeof(Switch), Color.Default);
        public static readonly BindableProperty ThumbColorProperty = BindableProperty.Create("ThumbColor", typeof(Color), typeof(Switch), Color.Default);

        public bool IsToggled { get { return (bool)this.GetValue(IsToggledProperty); } set { this.SetValue(IsToggledProperty, value); } }
        public Color OnColor { get { return (Color)this.GetValue(OnColorProperty); } set { this.SetValue(OnColorProperty, value); } }
        public Color ThumbColor { get { return (Color)this.GetValue(ThumbColorProperty); } set { this.SetValue(ThumbColorProperty, value); } }

        public event EventHandler<ToggledEventArgs> Toggled;
    }

    public class Slider : View
    {
        public static readonly BindableProperty MinimumProperty = BindableProperty.Create("Minimum", typeof(double), typeof(Slider), 0.0,
            coerceValue: (b, v) => { ((Slider)b).Value = Math.Max((double)v, ((Slider)b).Value); return v; });
        public static readonly BindableProperty MaximumProperty = BindableProperty.Create("Maximum", typeof(double), typeof(Slider), 1.0,
            coerceValue: (b, v) => { ((Slider)b).Value = Math.Min((double)v, ((Slider)b).Value); return v; });
        public static readonly BindableProperty ValueProperty = BindableProperty.Create("Value", typeof(double), typeof(Slider), 0.0, BindingMode.TwoWay,
            coerceValue: (b, v) => Math.Max(((Slider)b).Minimum, Math.Min(((Slider)b).Maximum, (double)v)),
            propertyChanged: (b, o, n) => ((Slider)b).ValueChanged?.Invoke(b, new ValueChangedEventArgs((double)o, (double)n)));
        public static readonly BindableProperty MinimumTrackColorProperty = BindableProperty.Create("MinimumTrackColor", typeof(Color), typeof(Slider), Color.Default);
        public static readonly BindableProperty MaximumTrackColorProperty = BindableProperty.Create("MaximumTrackColor", typeof(Color), typeof(Slider), Color.Default);
        public static readonly BindableProperty ThumbColorProperty = BindableProperty.Create("ThumbColor", typeof(Color), typeof(Slider), Color.Default);

        public double Minimum { get { return (double)this.GetValue(MinimumProperty); } set { this.SetValue(MinimumProperty, value); } }
        public double Maximum { get { return (double)this.GetValue(MaximumProperty); } set { this.SetValue(MaximumProperty, value); } }
        public double Value { get { return (double)this.GetValue(ValueProperty); } set { this.SetValue(ValueProperty, value); } }
        public Color MinimumTrackColor { get { return (Color)this.GetValue(MinimumTrackColorProperty); } set { this.SetValue(MinimumTrackColorProperty, value); } }
        public Color MaximumTrackColor { get { return (Color)this.GetValue(MaximumTrackColorProperty); } set { this.SetValue(MaximumTrackColorProperty, value); } }
        public Color ThumbColor { get { return (Color)this.GetValue(ThumbColorProperty); } set { this.SetValue(ThumbColorProperty, value); } }

        public event EventHandler<ValueChangedEventArgs> ValueChanged;
    }

    public class TimePicker : View
    {
        /// <summary>
        /// No range check is made on Time. Xamarin.Forms rejects a negative TimeSpan or one of 24
        /// hours or more with ArgumentException. Here such a value is stored, and ShownText then
        /// formats it onto today's date.
        /// </summary>
        public static readonly BindableProperty TimeProperty = BindableProperty.Create("Time", typeof(TimeSpan), typeof(TimePicker), TimeSpan.Zero, BindingMode.TwoWay);
        public static readonly BindableProperty FormatProperty = BindableProperty.Create("Format", typeof(string), typeof(TimePicker), "t");
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(TimePicker), Color.Default);
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create("FontSize", typeof(double), typeof(TimePicker), -1.0);
        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create("FontFamily", typeof(string), typeof(TimePicker), null);
        public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create("FontAttributes", typeof(FontAttributes), typeof(TimePicker), FontAttributes.None);

        public TimeSpan Time { get { return (TimeSpan)this.GetValue(TimeProperty); } set { this.SetValue(TimeProperty, value); } }
        public string Format { get { return (string)this.GetValue(FormatProperty); } set { this.SetValue(FormatProperty, value); } }
        public Color TextColor { get { return (Color)this.GetValue(TextColorProperty); } set { this.SetValue(TextColorProperty, value); } }
        public double FontSize { get { return (double)this.GetValue(FontSizeProperty); } set { this.SetValue(FontSizeProperty, value); } }
        public string FontFamily { get { return (string)this.GetValue(FontFamilyProperty); } set { this.SetValue(FontFamilyProperty, value); } }
        public FontAttributes FontAttributes { get { return (FontAttributes)this.GetValue(FontAttributesProperty); } set { this.SetValue(FontAttributesProperty, value); } }

        internal string ShownText
        {
            get
            {
                try { return DateTime.Today.Add(this.Time).ToString(this.Format ?? "t"); }
                catch (FormatException) { return this.Time.ToString(); }
            }
        }
    }

    [ContentProperty("Content")]
    public class RadioButton : TemplatedView
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create("Content", typeof(object), typeof(RadioButton), null,
            propertyChanged: (b, o, n) => ((RadioButton)b).OnContentChanged());
        public static readonly BindableProperty ValueProperty = BindableProperty.Create("Value", typeof(object), typeof(RadioButton), null);
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create("IsChecked", typeof(bool), typeof(RadioButton), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((RadioButton)b).OnIsCheckedChanged((bool)n));
        public static readonly BindableProperty GroupNameProperty = BindableProperty.Create("GroupName", typeof(string), typeof(RadioButton), null);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(RadioButton), Color.Default);
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create("FontSize", typeof(double), typeof(RadioButton), -1.0);
        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create("FontFamily", typeof(string), typeof(RadioButton), null);
        public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create("FontAttributes", typeof(FontAttributes), typeof(RadioButton), FontAttributes.None);

        public const string CheckedVisualState = "Checked";
        public const string UncheckedVisualState = "Unchecked";

        public object Content { get { return this.GetValue(ContentProperty); } set { this.SetValue(ContentProperty, value); } }
        public object Value { get { return this.GetValue(ValueProperty); } set { this.SetValue(ValueProperty, value); } }
        public bool IsChecked { get { return (bool)this.GetValue(IsCheckedProperty); } set { this.SetValue(IsCheckedProperty, value); } }
        public string GroupName { get { return (string)this.GetValue(GroupNameProperty); } set { this.SetValue(GroupNameProperty, value); } }
        public Color TextColor { get { return (Color)this.GetValue(TextColorProperty); } set { this.SetValue(TextColorProperty, value); } }
        public double FontSize { get { return (double)this.GetValue(FontSizeProperty); } set { this.SetValue(FontSizeProperty, value); } }
        public string FontFamily { get { return (string)this.GetValue(FontFamilyProperty); } set { this.SetValue(FontFamilyProperty, value); } }
        public FontAttributes FontAttributes { get { return (FontAttributes)this.GetValue(FontAttributesProperty); } set { this.SetValue(FontAttributesProperty, value); } }

        public event EventHandler<CheckedChangedEventArgs> CheckedChanged;

        View prp_ContentView;

        internal override View PresentedContent
        {
            get { return this.prp_ContentView; }
        }

        void OnContentChanged()
        {
            View lc_Old = this.prp_ContentView;
            object lc_Content = this.Content;
            this.prp_ContentView = lc_Content as View ?? (lc_Content != null ? new Label { Text = lc_Content.ToString() } : null);
            if (lc_Old != null)
            {
                if (lc_Old.Parent is ContentPresenter) ((ContentPresenter)lc_Old.Parent).Content = null;
                this.RemoveLogicalChild(lc_Old);
            }
            if (this.prp_ContentView == null) return;
            if (this.TemplateRoot == null) this.AddLogicalChild(this.prp_ContentView);
            else this.PresentContent();
        }

        void OnIsCheckedChanged(bool u_IsChecked)
        {
            if (u_IsChecked)
            {
                foreach (RadioButton lc_Other in this.FindGroup())
                {
                    if (lc_Other != this && lc_Other.IsChecked) lc_Other.IsChecked = false;
                }
            }
            this.CheckedChanged?.Invoke(this, new CheckedChangedEventArgs(u_IsChecked));
            this.ChangeVisualState();
        }

        protected internal override void ChangeVisualState()
        {
            string lc_State = this.IsChecked ? CheckedVisualState : UncheckedVisualState;
            VisualStateManager.GoToState(this, lc_State);
            VisualElement lc_Root = this.TemplateRoot as VisualElement;
            if (lc_Root != null) VisualStateManager.GoToState(lc_Root, lc_State);
        }

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.ChangeVisualState();
        }

        IEnumerable<RadioButton> FindGroup()
        {
            string lc_Group = this.GroupName;
            Element lc_Root = this.Parent;
            if (!string.IsNullOrEmpty(lc_Group))
            {
                while (lc_Root != null && !(lc_Root is Page)) lc_Root = lc_Root.Parent;
                if (lc_Root == null) yield break;
                foreach (RadioButton lc_Button in Descendants<RadioButton>(lc_Root))
                {
                    if (lc_Button.GroupName == lc_Group) yield return lc_Button;
                }
                yield break;
            }
            if (lc_Root == null) yield break;
            foreach (Element lc_Child in lc_Root.LogicalChildren)
            {
                RadioButton lc_Button = lc_Child as RadioButton;
                if (lc_Button != null && string.IsNullOrEmpty(lc_Button.GroupName)) yield return lc_Button;
            }
        }

        static IEnumerable<T> Descendants<T>(Element u_Root) where T : Element
        {
            foreach (Element lc_Child in u_Root.LogicalChildren)
            {
                if (lc_Child is T) yield return (T)lc_Child;
                foreach (T lc_Inner in Descendants<T>(lc_Child)) yield return lc_Inner;
            }
        }
    }

    public class ActivityIndicator : View
    {
        public static readonly BindableProperty IsRunningProperty = BindableProperty.Create("IsRunning", typeof(bool), typeof(ActivityIndicator), false);
        public static readonly BindableProperty ColorProperty = BindableProperty.Create("Color", typeof(Color), typeof(ActivityIndicator), Color.Default);

        public bool IsRunning { get { return (bool)this.GetValue(IsRunningProperty); } set { this.SetValue(IsRunningProperty, value); } }
        public Color Color { get { return (Color)this.GetValue(ColorProperty); } set { this.SetValue(ColorProperty, value); } }
    }

    public class BoxView : View
    {
        public static readonly BindableProperty ColorProperty = BindableProperty.Create("Color", typeof(Color), typeof(BoxView), Color.Default);

        public Color Color { get { return (Color)this.GetValue(ColorProperty); } set { this.SetValue(ColorProperty, value); } }
    }

    #endregion

    #region ' Images '

    public abstract class ImageSource : Element
    {
        public virtual bool IsEmpty
        {
            get { return false; }
        }

        public static ImageSource FromFile(string file)
        {
            return new FileImageSource { File = file };
        }

        public static ImageSource FromUri(Uri uri)
        {
            if (uri == null || !uri.IsAbsoluteUri) throw new ArgumentException("uri is relative");
            return new UriImageSource { Uri = uri };
        }

        public static ImageSource FromStream(Func<Stream> stream)
        {
            return new StreamImageSource { Stream = token => Task.Run(stream, token) };
        }

        public static ImageSource FromResource(string resource, Assembly sourceAssembly = null)
        {
            Assembly lc_Assembly = sourceAssembly ?? Assembly.GetCallingAssembly();
            return new StreamImageSource { Stream = token => Task.FromResult(lc_Assembly.GetManifestResourceStream(resource)), ResourceName = resource };
        }

        public static ImageSource FromResource(string resource, Type resolvingType)
        {
            return FromResource(resource, resolvingType.Assembly);
        }

        public static implicit operator ImageSource(string source)
        {
            Uri lc_Uri;
            return Uri.TryCreate(source, UriKind.Absolute, out lc_Uri) && lc_Uri.Scheme != "file" ? FromUri(lc_Uri) : FromFile(source);
        }

        /// <summary>
        /// A null Uri reaches FromUri, which throws ArgumentException in this stub. In
        /// Xamarin.Forms, converting a null Uri gives a null ImageSource.
        /// </summary>
        public static implicit operator ImageSource(Uri uri)
        {
            return FromUri(uri);
        }

        /// <summary>What the host shows for an image.</summary>
        internal virtual string Describe()
        {
            return this.GetType().Name;
        }
    }

    public sealed class FileImageSource : ImageSource
    {
        public static readonly BindableProperty FileProperty = BindableProperty.Create("File", typeof(string), typeof(FileImageSource), null);

        public string File { get { return (string)this.GetValue(FileProperty); } set { this.SetValue(FileProperty, value); } }
        public override bool IsEmpty { get { return string.IsNullOrEmpty(this.File); } }
        internal override string Describe() { return this.File; }

        public static implicit operator FileImageSource(string file) { return (FileImageSource)FromFile(file); }
        public static implicit operator string(FileImageSource file) { return file == null ? null : file.File; }
    }

    public sealed class UriImageSource : ImageSource
    {
        public static readonly BindableProperty UriProperty = BindableProperty.Create("Uri", typeof(Uri), typeof(UriImageSource), null);

        public Uri Uri { get { return (Uri)this.GetValue(UriProperty); } set { this.SetValue(UriProperty, value); } }
        public override bool IsEmpty { get { return this.Uri == null; } }
        internal override string Describe() { return this.Uri == null ? null : this.Uri.ToString(); }
    }

    public class StreamImageSource : ImageSource
    {
        public static readonly BindableProperty StreamProperty = BindableProperty.Create("Stream", typeof(Func<CancellationToken, Task<Stream>>), typeof(StreamImageSource), null);

        public virtual Func<CancellationToken, Task<Stream>> Stream { get { return (Func<CancellationToken, Task<Stream>>)this.GetValue(StreamProperty); } set { this.SetValue(StreamProperty, value); } }
        public override bool IsEmpty { get { return this.Stream == null; } }
        internal string ResourceName;
        internal override string Describe() { return this.ResourceName ?? "stream"; }
    }

    public class FontImageSource : ImageSource
    {
        public static readonly BindableProperty GlyphProperty = BindableProperty.Create("Glyph", typeof(string), typeof(FontImageSource), null);
        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create("FontFamily", typeof(string), typeof(FontImageSource), null);
        public static readonly BindableProperty ColorProperty = BindableProperty.Create("Color", typeof(Color), typeof(FontImageSource), Color.Default);
        public static readonly BindableProperty SizeProperty = BindableProperty.Create("Size", typeof(double), typeof(FontImageSource), 30.0);

        public string Glyph { get { return (string)this.GetValue(GlyphProperty); } set { this.SetValue(GlyphProperty, value); } }
        public string FontFamily { get { return (string)this.GetValue(FontFamilyProperty); } set { this.SetValue(FontFamilyProperty, value); } }
        public Color Color { get { return (Color)this.GetValue(ColorProperty); } set { this.SetValue(ColorProperty, value); } }
        public double Size { get { return (double)this.GetValue(SizeProperty); } set { this.SetValue(SizeProperty, value); } }
        public override bool IsEmpty { get { return string.IsNullOrEmpty(this.Glyph); } }
        internal override string Describe() { return this.Glyph; }
    }

    public class Image : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create("Source", typeof(ImageSource), typeof(Image), null);
        public static readonly BindableProperty AspectProperty = BindableProperty.Create("Aspect", typeof(Aspect), typeof(Image), Aspect.AspectFit);
        public static readonly BindableProperty IsOpaqueProperty = BindableProperty.Create("IsOpaque", typeof(bool), typeof(Image), false);

        public ImageSource Source { get { return (ImageSource)this.GetValue(SourceProperty); } set { this.SetValue(SourceProperty, value); } }
        public Aspect Aspect { get { return (Aspect)this.GetValue(AspectProperty); } set { this.SetValue(AspectProperty, value); } }
        public bool IsOpaque { get { return (bool)this.GetValue(IsOpaqueProperty); } set { this.SetValue(IsOpaqueProperty, value); } }
    }

    #endregion

    #region ' Web view '

    public abstract class WebViewSource : BindableObject
    {
        public static implicit operator WebViewSource(string url) { return new UrlWebViewSource { Url = url }; }
        public static implicit operator WebViewSource(Uri url) { return new UrlWebViewSource { Url = url == null ? null : url.AbsoluteUri }; }
    }

    public class UrlWebViewSource : WebViewSource
    {
        public static readonly BindableProperty UrlProperty = BindableProperty.Create("Url", typeof(string), typeof(UrlWebViewSource), null);

        public string Url { get { return (string)this.GetValue(UrlProperty); } set { this.SetValue(UrlProperty, value); } }
    }

    public class HtmlWebViewSource : WebViewSource
    {
        public static readonly BindableProperty HtmlProperty = BindableProperty.Create("Html", typeof(string), typeof(HtmlWebViewSource), null);
        public static readonly BindableProperty BaseUrlProperty = BindableProperty.Create("BaseUrl", typeof(string), typeof(HtmlWebViewSource), null);

        public string Html { get { return (string)this.GetValue(HtmlProperty); } set { this.SetValue(HtmlProperty, value); } }
        public string BaseUrl { get { return (string)this.GetValue(BaseUrlProperty); } set { this.SetValue(BaseUrlProperty, value); } }
    }

    public class WebView : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create("Source", typeof(WebViewSource), typeof(WebView), null);

        public WebViewSource Source { get { return (WebViewSource)this.GetValue(SourceProperty); } set { this.SetValue(SourceProperty, value); } }
    }

    #endregion

    #region ' Brushes '

    public abstract class Brush : Element
    {
        public static SolidColorBrush Black { get { return new SolidColorBrush(Color.Black); } }
        public static SolidColorBrush White { get { return new SolidColorBrush(Color.White); } }
        public static SolidColorBrush Transparent { get { return new SolidColorBrush(Color.Transparent); } }

        public abstract bool IsEmpty { get; }
    }

    public class SolidColorBrush : Brush
    {
        public static readonly BindableProperty ColorProperty = BindableProperty.Create("Color", typeof(Color), typeof(SolidColorBrush), Color.Default);

        public SolidColorBrush() { }
        public SolidColorBrush(Color color) { this.Color = color; }

        public virtual Color Color { get { return (Color)this.GetValue(ColorProperty); } set { this.SetValue(ColorProperty, value); } }
        public override bool IsEmpty { get { return this.Color.IsDefault; } }

        public override bool Equals(object obj)
        {
            SolidColorBrush lc_Other = obj as SolidColorBrush;
            return lc_Other != null && lc_Other.Color == this.Color;
        }

        public override int GetHashCode() { return this.Color.GetHashCode(); }
    }

    #endregion

    #region ' Menu and swipe items '

    public class MenuItem : Element
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(MenuItem), null);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(MenuItem), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create("CommandParameter", typeof(object), typeof(MenuItem), null);
        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create("IconImageSource", typeof(ImageSource), typeof(MenuItem), null);
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create("IsEnabled", typeof(bool), typeof(MenuItem), true);

        public string Text { get { return (string)this.GetValue(TextProperty); } set { this.SetValue(TextProperty, value); } }
        public ICommand Command { get { return (ICommand)this.GetValue(CommandProperty); } set { this.SetValue(CommandProperty, value); } }
        public object CommandParameter { get { return this.GetValue(CommandParameterProperty); } set { this.SetValue(CommandParameterProperty, value); } }
        public ImageSource IconImageSource { get { return (ImageSource)this.GetValue(IconImageSourceProperty); } set { this.SetValue(IconImageSourceProperty, value); } }
        public bool IsEnabled { get { return (bool)this.GetValue(IsEnabledProperty); } set { this.SetValue(IsEnabledProperty, value); } }

        public event EventHandler Clicked;

        protected virtual void OnClicked()
        {
            this.Clicked?.Invoke(this, EventArgs.Empty);
        }

        internal virtual void Activate()
        {
            if (!this.IsEnabled) return;
            ICommand lc_Command = this.Command;
            if (lc_Command != null && !lc_Command.CanExecute(this.CommandParameter)) return;
            if (lc_Command != null) lc_Command.Execute(this.CommandParameter);
            this.OnClicked();
        }
    }

    public class SwipeItem : MenuItem
    {
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create("BackgroundColor", typeof(Color), typeof(SwipeItem), Color.Default);
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create("IsVisible", typeof(bool), typeof(SwipeItem), true);

        public Color BackgroundColor { get { return (Color)this.GetValue(BackgroundColorProperty); } set { this.SetValue(BackgroundColorProperty, value); } }
        public bool IsVisible { get { return (bool)this.GetValue(IsVisibleProperty); } set { this.SetValue(IsVisibleProperty, value); } }

        public event EventHandler<EventArgs> Invoked;

        internal override void Activate()
        {
            base.Activate();
            this.Invoked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class SwipeItems : Element, IList<Element>
    {
        readonly ElementCollection<Element> prp_Items;

        public SwipeItems()
        {
            this.prp_Items = new ElementCollection<Element>(this);
        }

        /// <summary>
        /// Mode is a plain auto-property here, so bindings and styles cannot target it, and nothing
        /// is notified when it changes. In Xamarin.Forms it is backed by a bindable property whose
        /// default is SwipeMode.Reveal.
        /// </summary>
        public SwipeMode Mode { get; set; }

        public Element this[int index] { get { return this.prp_Items[index]; } set { this.prp_Items[index] = value; } }
        public int Count { get { return this.prp_Items.Count; } }
        public bool IsReadOnly { get { return false; } }
        public void Add(Element item) { this.prp_Items.Add(item); }
        public void Clear() { this.prp_Items.Clear(); }
        public bool Contains(Element item) { return this.prp_Items.Contains(item); }
        public void CopyTo(Element[] array, int arrayIndex) { this.prp_Items.CopyTo(array, arrayIndex); }
        public IEnumerator<Element> GetEnumerator() { return this.prp_Items.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return this.prp_Items.GetEnumerator(); }
        public int IndexOf(Element item) { return this.prp_Items.IndexOf(item); }
        public void Insert(int index, Element item) { this.prp_Items.Insert(index, item); }
        public bool Remove(Element item) { return this.prp_Items.Remove(item); }
        public void RemoveAt(int index) { this.prp_Items.RemoveAt(index); }
    }

    public class SwipeView : ContentView
    {
        public static readonly BindableProperty LeftItemsProperty = CreateItemsProperty("LeftItems");
        public static readonly BindableProperty RightItemsProperty = CreateItemsProperty("RightItems");
        public static readonly BindableProperty TopItemsProperty = CreateItemsProperty("TopItems");
        public static readonly BindableProperty BottomItemsProperty = CreateItemsProperty("BottomItems");

        static BindableProperty CreateItemsProperty(string u_Name)
        {
            return BindableProperty.Create(u_Name, typeof(SwipeItems), typeof(SwipeView), null,
                propertyChanged: (b, o, n) =>
                {
                    if (o != null) ((SwipeView)b).RemoveLogicalChild((Element)o);
                    if (n != null) ((SwipeView)b).AddLogicalChild((Element)n);
                });
        }

        public SwipeItems LeftItems { get { return (SwipeItems)this.GetValue(LeftItemsProperty); } set { this.SetValue(LeftItemsProperty, value); } }
        public SwipeItems RightItems { get { return (SwipeItems)this.GetValue(RightItemsProperty); } set { this.SetValue(RightItemsProperty, value); } }
        public SwipeItems TopItems { get { return (SwipeItems)this.GetValue(TopItemsProperty); } set { this.SetValue(TopItemsProperty, value); } }
        public SwipeItems BottomItems { get { return (SwipeItems)this.GetValue(BottomItemsProperty); } set { this.SetValue(BottomItemsProperty, value); } }

        /// <summary>
        /// Open and Close are empty in this stub, so nothing opens, closes or reports a change. In
        /// Xamarin.Forms these calls ask the platform renderer to reveal or hide the swipe items.
        /// </summary>
        public void Open(OpenSwipeItem openSwipeItem) { }
        public void Close() { }
    }

    public enum OpenSwipeItem { LeftItems, TopItems, RightItems, BottomItems }

    #endregion
}

namespace Xamarin.Forms.Shapes
{
    public abstract class Shape : View
    {
        public static readonly BindableProperty FillProperty = BindableProperty.Create("Fill", typeof(Brush), typeof(Shape), null);
        public static readonly BindableProperty StrokeProperty = BindableProperty.Create("Stroke", typeof(Brush), typeof(Shape), null);
        public static readonly BindableProperty StrokeThicknessProperty = BindableProperty.Create("StrokeThickness", typeof(double), typeof(Shape), 1.0);

        public Brush Fill { get { return (Brush)this.GetValue(FillProperty); } set { this.SetValue(FillProperty, value); } }
        public Brush Stroke { get { return (Brush)this.GetValue(StrokeProperty); } set { this.SetValue(StrokeProperty, value); } }
        public double StrokeThickness { get { return (double)this.GetValue(StrokeThicknessProperty); } set { this.SetValue(StrokeThicknessProperty, value); } }
    }

    public sealed class Ellipse : Shape
    {
    }
}
