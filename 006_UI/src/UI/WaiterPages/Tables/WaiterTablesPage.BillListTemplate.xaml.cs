/*
 * Builds the template for a table's bills in code. It is a three-row grid with a swipeable,
 * multi-select bill list on top and two buttons below it, one opening a plain new bill and one
 * opening a new bill with a name. The list's source, both child templates and both button commands
 * take their binding source from root. Styles are looked up in root's resources before the
 * application's. Each call to LoadDataTemplate yields a fresh grid with its own name scope.
 */
using System;
using GARVETRA.Helpers.Language;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.EffectsView;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.Tables {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaiterTablesPage : ContentPage, IDisposable {

        private sealed partial class BillListTemplate {

            internal object LoadDataTemplate() {
                var grid = new Grid();
                // A scope of its own per grid keeps names registered here from clashing across the
                // many instances this template creates.
                var nameScope = new NameScope();
                NameScope.SetNameScope(grid, nameScope);

                // The star row takes all height left over, and the two auto rows size to their
                // buttons, so the buttons sit at the bottom under the list.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var billsListView = new SfListView {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    ItemSpacing = new Thickness(5),
                    AutoFitMode = AutoFitMode.Height,
                    AllowSwiping = true,
                    SelectionMode = Syncfusion.ListView.XForms.SelectionMode.Multiple,
                    StyleId = "fro_ListView_Bills"
                };
                // Registers the list under the same text as its StyleId, so a name lookup inside
                // this grid's scope finds it.
                nameScope.RegisterName("fro_ListView_Bills", billsListView);
                Grid.SetRow(billsListView, 0);
                // Binds through root's BindingContext rather than the template's own, so the list
                // shows the page view model's Bills.
                billsListView.SetBinding(SfListView.ItemsSourceProperty, new Binding("BindingContext.Bills", source: root));
                billsListView.SetOnAppTheme(VisualElement.BackgroundColorProperty, Color.White, Color.Black);
                billsListView.SetValue(Layout.PaddingProperty, new Thickness(0, 5, 0, 0));

                // The child templates get the same root, so their bindings reach the page as well.
                // LoadDataTemplate is passed as a factory, so each swipe builds new views.
                var rightSwipeTemplate = new DataTemplate(new BillRightSwipeTemplate { root = root }.LoadDataTemplate);
                nameScope.RegisterName("RightSwipeTemplate", rightSwipeTemplate);
                billsListView.RightSwipeTemplate = rightSwipeTemplate;
                billsListView.ItemTemplate = new DataTemplate(new BillItemTemplate { root = root }.LoadDataTemplate);
                grid.Children.Add(billsListView);

                // Rows 1 and 2 hold the two buttons. They differ in command, icon size (25 versus
                // 22) and text key.
                grid.Children.Add(CreateNewBillButton(1, "BindingContext.PopupBillNewCommand", 25, "lbl_Table_NewBillOpen"));
                grid.Children.Add(CreateNewBillButton(2, "BindingContext.PopupBillNewWithRenameCommand", 22, "lbl_Table_NewBillOpenWithName"));

                return grid;
            }

            private SfEffectsView CreateNewBillButton(int row, string commandPath, double iconSize, string textKey) {
                var button = new SfEffectsView {
                    CornerRadius = new Thickness(5),
                    Padding = new Thickness(10, 0, 10, 15),
                    TouchDownEffects = SfEffects.Selection,
                    Style = (Style)FindResource("KeyboardEffectColorTheme")
                };
                Grid.SetRow(button, row);
                button.SetBinding(SfEffectsView.TouchUpCommandProperty, new Binding(commandPath, source: root));
                // "." hands the button's own binding context to the command as its parameter.
                button.SetBinding(SfEffectsView.TouchUpCommandParameterProperty, new Binding("."));

                var content = new Grid();
                // The auto column fits the icon, and the star column gives the text the rest of
                // the width.
                content.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                content.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var icon = new Label {
                    Text = "V",
                    FontFamily = "GarvetraFont",
                    FontSize = iconSize,
                    HorizontalOptions = LayoutOptions.Center,
                    TextColor = Color.Gray,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                content.Children.Add(icon);

                var text = new Label {
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    Style = (Style)FindResource("LabelButtonStyle"),
                    MaxLines = 1,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(text, 1);
                // ProvideValue turns the key into a binding that supplies the translated text,
                // with no service provider given.
                text.SetBinding(Label.TextProperty, ((IMarkupExtension<BindingBase>)new TranslateExtension { Text = textKey }).ProvideValue(null));
                content.Children.Add(text);

                button.Content = content;
                return button;
            }

            private object FindResource(string key) {
                // root's own dictionary is checked first. If root or its resources are null, or
                // the key is absent, the application's resources are used, and the indexer there
                // throws when the key is missing too.
                if (root != null && root.Resources != null && root.Resources.TryGetValue(key, out var value)) {
                    return value;
                }
                return Application.Current.Resources[key];
            }
        }
    }
}
