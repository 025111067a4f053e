// Stands in for Syncfusion.XForms.ComboBox (SfComboBox): data source, selected item / index and SelectionChanged; a tap opens the drop-down, whose rows the host picks from.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.ComboBox
{
    public enum MultiSelectMode { None, Token, Delimiter }

    /// <remarks>
    /// SelectionChanged carries Xamarin.Forms.SelectionChangedEventArgs: a class of that name in this namespace would make
    /// the pages that import both namespaces (CustomerScanQRCodePage) ambiguous.
    /// </remarks>
    public class SfComboBox : View, IHostTappable, IHostItemsView, IHostText
    {
        #region ' Bindable properties '

        public static readonly BindableProperty DataSourceProperty = BindableProperty.Create("DataSource", typeof(IEnumerable), typeof(SfComboBox), null,
            propertyChanged: (b, o, n) => ((SfComboBox)b).OnDataSourceChanged());
        public static readonly BindableProperty DisplayMemberPathProperty = BindableProperty.Create("DisplayMemberPath", typeof(string), typeof(SfComboBox), null);
        public static readonly BindableProperty ImageMemberPathProperty = BindableProperty.Create("ImageMemberPath", typeof(string), typeof(SfComboBox), null);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create("SelectedItem", typeof(object), typeof(SfComboBox), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfComboBox)b).OnSelectedItemChanged(o, n));
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create("SelectedIndex", typeof(int), typeof(SfComboBox), -1, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfComboBox)b).OnSelectedIndexChanged((int)n));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create("ItemTemplate", typeof(DataTemplate), typeof(SfComboBox), null,
            propertyChanged: (b, o, n) => ((SfComboBox)b).prp_Rows.Rebuild());
        public static readonly BindableProperty CustomViewProperty = BindableProperty.Create("CustomView", typeof(View), typeof(SfComboBox), null,
            propertyChanged: (b, o, n) =>
            {
                if (o != null) ((SfComboBox)b).RemoveLogicalChild((View)o);
                if (n != null) ((SfComboBox)b).AddLogicalChild((View)n);
            });
        /// <summary>
        /// Opening or closing reuses OnDataSourceChanged, so the host's rows exist only while the
        /// drop-down is open; this stub shows no pop-up list, unlike Syncfusion's SfComboBox.
        /// </summary>
        public static readonly BindableProperty IsDropDownOpenProperty = BindableProperty.Create("IsDropDownOpen", typeof(bool), typeof(SfComboBox), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfComboBox)b).OnDataSourceChanged());
        public static readonly BindableProperty IsEditableModeProperty = BindableProperty.Create("IsEditableMode", typeof(bool), typeof(SfComboBox), false);
        public static readonly BindableProperty ShowClearButtonProperty = BindableProperty.Create("ShowClearButton", typeof(bool), typeof(SfComboBox), true);
        public static readonly BindableProperty ShowBorderProperty = BindableProperty.Create("ShowBorder", typeof(bool), typeof(SfComboBox), true);
        public static readonly BindableProperty MultiSelectModeProperty = BindableProperty.Create("MultiSelectMode", typeof(MultiSelectMode), typeof(SfComboBox), MultiSelectMode.None);
        public static readonly BindableProperty TextSizeProperty = BindableProperty.Create("TextSize", typeof(double), typeof(SfComboBox), 14.0);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(SfComboBox), Color.Default);
        public static readonly BindableProperty DropDownTextColorProperty = BindableProperty.Create("DropDownTextColor", typeof(Color), typeof(SfComboBox), Color.Default);
        public static readonly BindableProperty DropDownBackgroundColorProperty = BindableProperty.Create("DropDownBackgroundColor", typeof(Color), typeof(SfComboBox), Color.Default);
        public static readonly BindableProperty SelectedDropDownItemColorProperty = BindableProperty.Create("SelectedDropDownItemColor", typeof(Color), typeof(SfComboBox), Color.Default);
        public static readonly BindableProperty DropDownWidthProperty = BindableProperty.Create("DropDownWidth", typeof(double), typeof(SfComboBox), 0.0);

        public IEnumerable DataSource { get { return (IEnumerable)this.GetValue(DataSourceProperty); } set { this.SetValue(DataSourceProperty, value); } }
        public string DisplayMemberPath { get { return (string)this.GetValue(DisplayMemberPathProperty); } set { this.SetValue(DisplayMemberPathProperty, value); } }
        public string ImageMemberPath { get { return (string)this.GetValue(ImageMemberPathProperty); } set { this.SetValue(ImageMemberPathProperty, value); } }
        public object SelectedItem { get { return this.GetValue(SelectedItemProperty); } set { this.SetValue(SelectedItemProperty, value); } }
        public int SelectedIndex { get { return (int)this.GetValue(SelectedIndexProperty); } set { this.SetValue(SelectedIndexProperty, value); } }
        public DataTemplate ItemTemplate { get { return (DataTemplate)this.GetValue(ItemTemplateProperty); } set { this.SetValue(ItemTemplateProperty, value); } }
        public View CustomView { get { return (View)this.GetValue(CustomViewProperty); } set { this.SetValue(CustomViewProperty, value); } }
        public bool IsDropDownOpen { get { return (bool)this.GetValue(IsDropDownOpenProperty); } set { this.SetValue(IsDropDownOpenProperty, value); } }
        public bool IsEditableMode { get { return (bool)this.GetValue(IsEditableModeProperty); } set { this.SetValue(IsEditableModeProperty, value); } }
        public bool ShowClearButton { get { return (bool)this.GetValue(ShowClearButtonProperty); } set { this.SetValue(ShowClearButtonProperty, value); } }
        public bool ShowBorder { get { return (bool)this.GetValue(ShowBorderProperty); } set { this.SetValue(ShowBorderProperty, value); } }
        public MultiSelectMode MultiSelectMode { get { return (MultiSelectMode)this.GetValue(MultiSelectModeProperty); } set { this.SetValue(MultiSelectModeProperty, value); } }
        public double TextSize { get { return (double)this.GetValue(TextSizeProperty); } set { this.SetValue(TextSizeProperty, value); } }
        public Color TextColor { get { return (Color)this.GetValue(TextColorProperty); } set { this.SetValue(TextColorProperty, value); } }
        public Color DropDownTextColor { get { return (Color)this.GetValue(DropDownTextColorProperty); } set { this.SetValue(DropDownTextColorProperty, value); } }
        public Color DropDownBackgroundColor { get { return (Color)this.GetValue(DropDownBackgroundColorProperty); } set { this.SetValue(DropDownBackgroundColorProperty, value); } }
        public Color SelectedDropDownItemColor { get { return (Color)this.GetValue(SelectedDropDownItemColorProperty); } set { this.SetValue(SelectedDropDownItemColorProperty, value); } }
        public double DropDownWidth { get { return (double)this.GetValue(DropDownWidthProperty); } set { this.SetValue(DropDownWidthProperty, value); } }

        #endregion

        #region ' Selection '

        readonly ItemRows prp_Rows;
        bool prp_Picking;

        public SfComboBox()
        {
            this.prp_Rows = new ItemRows(this, u_Item => this.ItemTemplate ?? new DataTemplate(() => new Label { Text = this.DisplayText(u_Item) }));
        }

        public event EventHandler<Xamarin.Forms.SelectionChangedEventArgs> SelectionChanged;

        List<object> Items
        {
            get { return this.DataSource == null ? new List<object>() : this.DataSource.Cast<object>().ToList(); }
        }

        /// <summary>The drop-down's rows are there only while it is open.</summary>
        void OnDataSourceChanged()
        {
            this.prp_Rows.Source = this.IsDropDownOpen ? this.DataSource : null;
            int lc_Index = this.Items.IndexOf(this.SelectedItem);
            if (lc_Index >= 0) this.SelectedIndex = lc_Index;
        }

        void OnSelectedItemChanged(object u_Old, object u_New)
        {
            this.SelectedIndex = this.Items.IndexOf(u_New);
            if (!this.prp_Picking) this.RaiseSelectionChanged(u_Old, u_New);
        }

        void OnSelectedIndexChanged(int u_Index)
        {
            List<object> lc_Items = this.Items;
            if (u_Index >= 0 && u_Index < lc_Items.Count) this.SelectedItem = lc_Items[u_Index];
        }

        /// <summary>A pick in the drop-down: the selection (and its two-way binding) is set first, then SelectionChanged is raised.</summary>
        void Pick(object u_Item)
        {
            object lc_Old = this.SelectedItem;
            // While this flag is set, the SelectedItem change raises no event of its own. Pick
            // then raises SelectionChanged once, after the drop-down closes, and only when the
            // item differs from the old one.
            this.prp_Picking = true;
            try
            {
                this.SelectedItem = u_Item;
            }
            finally
            {
                this.prp_Picking = false;
            }
            this.IsDropDownOpen = false;
            if (!object.Equals(lc_Old, u_Item)) this.RaiseSelectionChanged(lc_Old, u_Item);
        }

        void RaiseSelectionChanged(object u_Old, object u_New)
        {
            this.SelectionChanged?.Invoke(this, new Xamarin.Forms.SelectionChangedEventArgs(u_Old == null ? new object[0] : new[] { u_Old }, u_New == null ? new object[0] : new[] { u_New }));
        }

        string DisplayText(object u_Item)
        {
            if (u_Item == null) return null;
            PropertyInfo lc_Member = string.IsNullOrEmpty(this.DisplayMemberPath) ? null : u_Item.GetType().GetProperty(this.DisplayMemberPath);
            object lc_Value = lc_Member != null ? lc_Member.GetValue(u_Item) : u_Item;
            return lc_Value == null ? null : lc_Value.ToString();
        }

        #endregion

        #region ' Host '

        string IHostText.HostText
        {
            // With a CustomView set, the host gets no text, since the content shown is that view
            // rather than the selected item.
            get { return this.CustomView != null ? null : this.DisplayText(this.SelectedItem); }
        }

        bool IHostTappable.HostTap()
        {
            this.IsDropDownOpen = !this.IsDropDownOpen;
            return true;
        }

        bool IHostTappable.HostLongPress()
        {
            return false;
        }

        IList<View> IHostItemsView.Rows
        {
            get { return this.prp_Rows.Rows.ToList(); }
        }

        void IHostItemsView.HostSelect(int index)
        {
            List<object> lc_Items = this.Items;
            // An index outside the current items throws rather than being ignored, so a host pick
            // of a row that is not there fails at once.
            if (index < 0 || index >= lc_Items.Count) throw new ArgumentOutOfRangeException(nameof(index));
            this.Pick(lc_Items[index]);
        }

        void IHostItemsView.HostLongPress(int index)
        {
        }

        #endregion
    }
}
