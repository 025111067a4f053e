/*
 * Builds the About page's layout in code: a toolbar row with a back arrow and a translated title,
 * then a scrolling grid of nine auto-height rows. Rows 0 to 7 each hold a caption and value pair
 * wrapped by CreateSection, which adds a gray line underneath, and row 8 shows the device ID.
 * Captions bind to translated text, values bind to named properties of the BindingContext, and
 * taps run commands bound by name. Every style is read from application resources, so those keys
 * must exist before the page is built.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GARVETRA.Helpers.Language;

namespace GARVETRA.UI.SettingPages
{
    public partial class AboutPage : ContentPage
    {
        private void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            Style = FindStyle("ContentPageTheme");

            var backArrow = new Label
            {
                Text = "1",
                FontFamily = "ZalvonoCommonFont",
                Style = FindStyle("LabelArrowToolbarStyle")
            };

            var title = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Style = FindStyle("LabelToolbarStyle")
            };
            title.SetBinding(Label.TextProperty, Translate("lbl_AboutApp"));
            Grid.SetRow(title, 0);
            Grid.SetColumn(title, 1);

            var backTap = new TapGestureRecognizer();
            backTap.SetBinding(TapGestureRecognizer.CommandProperty, "BackCommand");

            var backGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(0, 0, 0, 20),
                RowDefinitions = { new RowDefinition { Height = GridLength.Star } },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            Grid.SetRow(backGrid, 0);
            backGrid.GestureRecognizers.Add(backTap);
            backGrid.Children.Add(backArrow);
            backGrid.Children.Add(title);

            var toolbar = new Grid
            {
                Style = FindStyle("GridPlatform"),
                RowDefinitions = { new RowDefinition { Height = GridLength.Star } },
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } }
            };
            Grid.SetRow(toolbar, 0);
            toolbar.Children.Add(backGrid);

            var content = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                RowSpacing = 5,
                Padding = new Thickness(10, 0, 10, 0)
            };
            for (int i = 0; i < 9; i++)
            {
                content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            content.Children.Add(CreateSection(0, CreateValueGrid(GridLength.Star, GridLength.Star,
                CreateCaption("lbl_GARVETRAVersion", LayoutOptions.Start, LayoutOptions.Start),
                CreateValue("GARVETRACurrentVersion"))));

            content.Children.Add(CreateSection(1, CreateValueGrid(GridLength.Star, GridLength.Star,
                CreateCaption("lbl_GARVETRADatePublish", LayoutOptions.Start, LayoutOptions.Start),
                CreateValue("GARVETRACurrentVersionDate"))));

            content.Children.Add(CreateSection(2, CreateValueGrid(new GridLength(8, GridUnitType.Star), new GridLength(2, GridUnitType.Star),
                CreateCaption("lbl_GARVETRAVersionWebService", LayoutOptions.Start, LayoutOptions.Center),
                CreateValue("InterfaceVersion"))));

            var interfaceDateGrid = CreateValueGrid(new GridLength(6, GridUnitType.Star), new GridLength(4, GridUnitType.Star),
                CreateCaption("lbl_WebServiceVersionDate", LayoutOptions.Start, LayoutOptions.Center),
                CreateValue("InterfaceDateChange"));
            Grid.SetColumn(interfaceDateGrid, 0);
            content.Children.Add(CreateSection(3, interfaceDateGrid));

            content.Children.Add(CreateSection(4, CreateValueGrid(GridLength.Star, GridLength.Star,
                CreateCaption("lbl_OBERONVersion", LayoutOptions.Start, LayoutOptions.Center),
                CreateValue("OBERONVersion"))));

            var oberonDateCaption = CreateCaption("lbl_OBERONDate", LayoutOptions.StartAndExpand, LayoutOptions.CenterAndExpand);
            Grid.SetColumnSpan(oberonDateCaption, 2);
            content.Children.Add(CreateSection(5, CreateValueGrid(GridLength.Star, GridLength.Star,
                oberonDateCaption,
                CreateValue("OBERONVersionDate"))));

            var publisherGrid = CreateValueGrid(GridLength.Star, GridLength.Star,
                CreateCaption("lbl_Publisher", LayoutOptions.Start, LayoutOptions.Center),
                CreateLink(new Span { Text = "Contoso,s.r.o." }, "UrlSolletiaCommand", "Contoso, s.r.o."));
            publisherGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            content.Children.Add(CreateSection(6, publisherGrid));

            var guideSpan = new Span();
            guideSpan.SetBinding(Span.TextProperty, Translate("lbl_OnlineUserGuide"));
            var guideGrid = CreateValueGrid(new GridLength(5, GridUnitType.Star), new GridLength(5, GridUnitType.Star),
                CreateCaption("lbl_UserGuide", LayoutOptions.Start, LayoutOptions.Center),
                CreateLink(guideSpan, "UrlSolletiaHelpCommand", "Pomocník"));
            Grid.SetColumn(guideGrid, 0);
            content.Children.Add(CreateSection(7, guideGrid));

            var deviceCaptionGrid = new Grid
            {
                Padding = new Thickness(0, 5, 0, 5),
                ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) } }
            };
            Grid.SetRow(deviceCaptionGrid, 0);
            deviceCaptionGrid.Children.Add(CreateCaption("lbl_Settings_DeviceID", LayoutOptions.StartAndExpand, LayoutOptions.CenterAndExpand));

            var deviceId = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                Style = FindStyle("LabelButtonStyle"),
                MaxLines = 2
            };
            deviceId.SetBinding(Label.TextProperty, "IDDevice");

            var deviceIdGrid = new Grid
            {
                Padding = new Thickness(0, 5, 0, 5),
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Auto } }
            };
            Grid.SetRow(deviceIdGrid, 1);
            deviceIdGrid.Children.Add(deviceId);

            var deviceSection = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                },
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } }
            };
            Grid.SetRow(deviceSection, 8);
            deviceSection.Children.Add(deviceCaptionGrid);
            deviceSection.Children.Add(deviceIdGrid);
            deviceSection.Children.Add(CreateSeparator(2));
            content.Children.Add(deviceSection);

            var scroll = new ScrollView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Content = content
            };
            Grid.SetRow(scroll, 1);

            var layout = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            layout.Children.Add(toolbar);
            layout.Children.Add(scroll);

            Content = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 10,
                Children = { layout }
            };
        }

        /// <summary>
        /// Casts the application resource to Style, so a missing key or a non-Style entry fails
        /// while the page is being built.
        /// </summary>
        private static Style FindStyle(string key)
        {
            return (Style)Application.Current.Resources[key];
        }

        private static BindingBase Translate(string key)
        {
            // ProvideValue is called with no service provider, and the result is used directly as
            // the binding for a Text property.
            return new TranslateExtension { Text = key }.ProvideValue(null);
        }

        /// <summary>
        /// Row 0 holds the value grid and row 1 holds the separator, so CreateSection(3, grid)
        /// fills the fourth content row.
        /// </summary>
        private static Grid CreateSection(int row, Grid valueGrid)
        {
            var section = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                },
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } }
            };
            Grid.SetRow(section, row);
            Grid.SetRow(valueGrid, 0);
            section.Children.Add(valueGrid);
            section.Children.Add(CreateSeparator(1));
            return section;
        }

        /// <summary>
        /// The widths are star ratios, so 8* and 2* give the caption 80% of the width and the value
        /// 20%.
        /// </summary>
        private static Grid CreateValueGrid(GridLength firstWidth, GridLength secondWidth, View caption, View value)
        {
            var grid = new Grid
            {
                Padding = new Thickness(0, 5, 0, 5),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = firstWidth },
                    new ColumnDefinition { Width = secondWidth }
                }
            };
            grid.Children.Add(caption);
            grid.Children.Add(value);
            return grid;
        }

        private static Label CreateCaption(string key, LayoutOptions horizontalOptions, LayoutOptions verticalOptions)
        {
            var label = new Label
            {
                HorizontalOptions = horizontalOptions,
                VerticalOptions = verticalOptions,
                Style = FindStyle("LabelButtonStyle")
            };
            label.SetBinding(Label.TextProperty, Translate(key));
            // Puts the caption in column 0, which CreateValueGrid relies on, since it sets no
            // columns itself.
            Grid.SetColumn(label, 0);
            return label;
        }

        private static Label CreateValue(string path)
        {
            var label = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                Style = FindStyle("LabelButtonStyle")
            };
            label.SetBinding(Label.TextProperty, path);
            Grid.SetColumn(label, 1);
            return label;
        }

        /// <summary>
        /// The tap recognizer is attached to the span, so only the link text is tappable, and
        /// commandParameter is passed to the bound command.
        /// </summary>
        private static Label CreateLink(Span span, string commandPath, string commandParameter)
        {
            span.FontSize = 20;
            // The RGB components are in the 0 to 1 range, which gives a blue link colour.
            span.TextColor = new Color(0, 0.4, 1);
            span.TextDecorations = TextDecorations.Underline;

            var tap = new TapGestureRecognizer { CommandParameter = commandParameter };
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            span.GestureRecognizers.Add(tap);

            var label = new Label
            {
                FormattedText = new FormattedString { Spans = { span } }
            };
            Grid.SetColumn(label, 1);
            return label;
        }

        /// <summary>
        /// Sections pass row 1 and the device block passes row 2; End alignment keeps the one-unit
        /// line at the bottom of that row.
        /// </summary>
        private static BoxView CreateSeparator(int row)
        {
            var separator = new BoxView
            {
                VerticalOptions = LayoutOptions.End,
                HeightRequest = 1,
                BackgroundColor = Color.Gray,
                HorizontalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(separator, row);
            return separator;
        }
    }
}
