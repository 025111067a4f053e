// Stands in for Xamarin.Forms: ResourceDictionary, Style / Setter, VisualStateManager, AppThemeBinding, OnPlatform / OnIdiom and the binding extension methods.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Xamarin.Forms
{
    #region ' ResourceDictionary '

    public class ResourceDictionary : IDictionary<string, object>
    {
        readonly Dictionary<string, object> prp_Inner = new Dictionary<string, object>();
        readonly ObservableCollection<ResourceDictionary> prp_Merged = new ObservableCollection<ResourceDictionary>();

        public ResourceDictionary()
        {
            this.prp_Merged.CollectionChanged += (s, e) =>
            {
                if (e.OldItems != null) foreach (ResourceDictionary lc_Old in e.OldItems) lc_Old.ValuesChanged -= this.OnMergedChanged;
                if (e.NewItems != null) foreach (ResourceDictionary lc_New in e.NewItems) lc_New.ValuesChanged += this.OnMergedChanged;
                this.RaiseValuesChanged();
            };
        }

        internal event EventHandler ValuesChanged;

        void OnMergedChanged(object u_Sender, EventArgs u_Args)
        {
            this.RaiseValuesChanged();
        }

        void RaiseValuesChanged()
        {
            this.ValuesChanged?.Invoke(this, EventArgs.Empty);
        }

        public ICollection<ResourceDictionary> MergedDictionaries
        {
            get { return this.prp_Merged; }
        }

        /// <summary>
        /// Here Source only stores the Uri, can be set from code and loads nothing, unlike
        /// Xamarin.Forms, where only XAML may set it and the dictionary it names is merged in.
        /// </summary>
        public Uri Source { get; set; }

        public object this[string index]
        {
            get
            {
                object lc_Value;
                if (this.TryGetValue(index, out lc_Value)) return lc_Value;
                throw new KeyNotFoundException("The resource '" + index + "' is not present in the dictionary.");
            }
            set
            {
                this.prp_Inner[index] = value;
                this.RaiseValuesChanged();
            }
        }

        public void Add(string key, object value)
        {
            if (this.prp_Inner.ContainsKey(key)) throw new ArgumentException("A resource with the key '" + key + "' is already present in the ResourceDictionary.");
            this.prp_Inner.Add(key, value);
            this.RaiseValuesChanged();
        }

        /// <summary>
        /// This stub keys every style by its target type's full name and ignores Class, unlike
        /// Xamarin.Forms, which files a style that has a Class in a list under a style-class key.
        /// </summary>
        public void Add(Style style)
        {
            this.Add(style.TargetType.FullName, style);
        }

        public void Add(ResourceDictionary mergedResourceDictionary)
        {
            this.MergedDictionaries.Add(mergedResourceDictionary);
        }

        public bool TryGetValue(string key, out object value)
        {
            if (key != null && this.prp_Inner.TryGetValue(key, out value)) return true;
            foreach (ResourceDictionary lc_Merged in this.prp_Merged.Reverse())
            {
                if (lc_Merged.TryGetValue(key, out value)) return true;
            }
            value = null;
            return false;
        }

        public bool ContainsKey(string key)
        {
            return this.prp_Inner.ContainsKey(key);
        }

        public bool Remove(string key)
        {
            bool lc_Removed = this.prp_Inner.Remove(key);
            if (lc_Removed) this.RaiseValuesChanged();
            return lc_Removed;
        }

        public void Clear()
        {
            this.prp_Inner.Clear();
            this.RaiseValuesChanged();
        }

        public int Count { get { return this.prp_Inner.Count; } }
        public ICollection<string> Keys { get { return this.prp_Inner.Keys; } }
        public ICollection<object> Values { get { return this.prp_Inner.Values; } }
        bool ICollection<KeyValuePair<string, object>>.IsReadOnly { get { return false; } }
        void ICollection<KeyValuePair<string, object>>.Add(KeyValuePair<string, object> item) { this.Add(item.Key, item.Value); }
        bool ICollection<KeyValuePair<string, object>>.Contains(KeyValuePair<string, object> item) { return ((ICollection<KeyValuePair<string, object>>)this.prp_Inner).Contains(item); }
        void ICollection<KeyValuePair<string, object>>.CopyTo(KeyValuePair<string, object>[] array, int arrayIndex) { ((ICollection<KeyValuePair<string, object>>)this.prp_Inner).CopyTo(array, arrayIndex); }
        bool ICollection<KeyValuePair<string, object>>.Remove(KeyValuePair<string, object> item) { return this.Remove(item.Key); }
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() { return this.prp_Inner.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return this.prp_Inner.GetEnumerator(); }
    }

    #endregion

    #region ' Style and Setter '

    [ContentProperty("Setters")]
    public sealed class Style
    {
        public Style(Type targetType)
        {
            this.TargetType = targetType;
            this.Setters = new List<Setter>();
        }

        public Type TargetType { get; private set; }
        public IList<Setter> Setters { get; private set; }
        public Style BasedOn { get; set; }
        public string BaseResourceKey { get; set; }
        public bool ApplyToDerivedTypes { get; set; }
        public bool CanCascade { get; set; }
        public string Class { get; set; }

        Style ResolveBase(BindableObject u_Target)
        {
            if (this.BasedOn != null) return this.BasedOn;
            object lc_Base;
            if (this.BaseResourceKey != null && u_Target is Element && ((Element)u_Target).TryFindResource(this.BaseResourceKey, out lc_Base)) return lc_Base as Style;
            return null;
        }

        internal void Apply(BindableObject u_Target)
        {
            Style lc_Base = this.ResolveBase(u_Target);
            if (lc_Base != null && lc_Base != this) lc_Base.Apply(u_Target);
            foreach (Setter lc_Setter in this.Setters) lc_Setter.Apply(u_Target, true);
        }

        internal void UnApply(BindableObject u_Target)
        {
            foreach (Setter lc_Setter in this.Setters) lc_Setter.UnApply(u_Target, true);
            Style lc_Base = this.ResolveBase(u_Target);
            if (lc_Base != null && lc_Base != this) lc_Base.UnApply(u_Target);
        }
    }

    /// <summary>A DynamicResource value held by a Setter: resolved on the element it is applied to.</summary>
    internal sealed class DynamicResourceValue
    {
        public string Key;
    }

    [ContentProperty("Value")]
    public sealed class Setter
    {
        public BindableProperty Property { get; set; }
        public object Value { get; set; }
        public string TargetName { get; set; }

        BindableObject ResolveTarget(BindableObject u_Target)
        {
            if (string.IsNullOrEmpty(this.TargetName)) return u_Target;
            Element lc_Element = u_Target as Element;
            return lc_Element == null ? null : lc_Element.FindByName(this.TargetName) as BindableObject;
        }

        internal void Apply(BindableObject u_Target, bool u_FromStyle)
        {
            BindableObject lc_Target = this.ResolveTarget(u_Target);
            if (lc_Target == null || this.Property == null) return;
            object lc_Value = this.Value;
            if (lc_Value is BindingBase)
            {
                lc_Target.SetBindingCore(this.Property, (BindingBase)lc_Value, u_FromStyle);
            }
            else if (lc_Value is DynamicResourceValue && lc_Target is Element)
            {
                ((Element)lc_Target).SetDynamicResource(this.Property, ((DynamicResourceValue)lc_Value).Key);
            }
            else
            {
                lc_Target.SetValueCore(this.Property, lc_Value, u_FromStyle ? SetValueFlags.FromStyle : SetValueFlags.None);
            }
        }

        internal void UnApply(BindableObject u_Target, bool u_FromStyle)
        {
            BindableObject lc_Target = this.ResolveTarget(u_Target);
            if (lc_Target == null || this.Property == null) return;
            BindableObject.Slot lc_Slot = lc_Target.GetSlot(this.Property, false);
            if (lc_Slot == null) return;
            if (lc_Slot.Binding != null && lc_Slot.Binding.FromStyle == u_FromStyle && lc_Slot.Binding.Binding == this.Value)
            {
                lc_Target.RemoveBinding(this.Property);
            }
            if (!u_FromStyle || lc_Slot.FromStyle) lc_Target.ClearValue(this.Property);
        }
    }

    #endregion

    #region ' Visual states '

    public static class VisualStateManager
    {
        public class CommonStates
        {
            public const string Normal = "Normal";
            public const string Disabled = "Disabled";
            public const string Focused = "Focused";
            public const string Selected = "Selected";
        }

        public static readonly BindableProperty VisualStateGroupsProperty = BindableProperty.CreateAttached("VisualStateGroups", typeof(VisualStateGroupList), typeof(VisualElement), null,
            propertyChanged: (b, o, n) =>
            {
                if (n != null) ((VisualStateGroupList)n).Owner = (VisualElement)b;
                ((VisualElement)b).ChangeVisualState();
            },
            defaultValueCreator: b => new VisualStateGroupList { Owner = b as VisualElement });

        public static IList<VisualStateGroup> GetVisualStateGroups(VisualElement visualElement)
        {
            return (IList<VisualStateGroup>)visualElement.GetValue(VisualStateGroupsProperty);
        }

        public static void SetVisualStateGroups(VisualElement visualElement, VisualStateGroupList value)
        {
            visualElement.SetValue(VisualStateGroupsProperty, value);
        }

        public static bool HasVisualStateGroups(VisualElement element)
        {
            return element.IsSet(VisualStateGroupsProperty) && GetVisualStateGroups(element).Count > 0;
        }

        public static bool GoToState(VisualElement visualElement, string name)
        {
            foreach (VisualStateGroup lc_Group in GetVisualStateGroups(visualElement))
            {
                if (lc_Group.CurrentState != null && lc_Group.CurrentState.Name == name) return true;
                VisualState lc_Target = lc_Group.States.FirstOrDefault(s => s.Name == name);
                if (lc_Target == null) continue;
                if (lc_Group.CurrentState != null)
                {
                    foreach (Setter lc_Setter in lc_Group.CurrentState.Setters) lc_Setter.UnApply(visualElement, false);
                }
                lc_Group.CurrentState = lc_Target;
                foreach (Setter lc_Setter in lc_Target.Setters) lc_Setter.Apply(visualElement, false);
                return true;
            }
            return false;
        }
    }

    public class VisualStateGroupList : IList<VisualStateGroup>
    {
        readonly List<VisualStateGroup> prp_Groups = new List<VisualStateGroup>();

        internal VisualElement Owner;

        public VisualStateGroup this[int index] { get { return this.prp_Groups[index]; } set { this.prp_Groups[index] = value; } }
        public int Count { get { return this.prp_Groups.Count; } }
        public bool IsReadOnly { get { return false; } }

        /// <summary>
        /// Only Add asks the owner to refresh its visual state; Insert, the indexer, Remove and
        /// Clear change the list without notice, and group names are never checked for uniqueness.
        /// Xamarin.Forms instead checks names and notifies on these changes too.
        /// </summary>
        public void Add(VisualStateGroup item)
        {
            this.prp_Groups.Add(item);
            if (this.Owner != null) this.Owner.ChangeVisualState();
        }

        public void Clear() { this.prp_Groups.Clear(); }
        public bool Contains(VisualStateGroup item) { return this.prp_Groups.Contains(item); }
        public void CopyTo(VisualStateGroup[] array, int arrayIndex) { this.prp_Groups.CopyTo(array, arrayIndex); }
        public IEnumerator<VisualStateGroup> GetEnumerator() { return this.prp_Groups.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return this.prp_Groups.GetEnumerator(); }
        public int IndexOf(VisualStateGroup item) { return this.prp_Groups.IndexOf(item); }
        public void Insert(int index, VisualStateGroup item) { this.prp_Groups.Insert(index, item); }
        public bool Remove(VisualStateGroup item) { return this.prp_Groups.Remove(item); }
        public void RemoveAt(int index) { this.prp_Groups.RemoveAt(index); }
    }

    [ContentProperty("States")]
    public sealed class VisualStateGroup
    {
        public VisualStateGroup()
        {
            this.States = new List<VisualState>();
        }

        public string Name { get; set; }
        public Type TargetType { get; set; }
        public IList<VisualState> States { get; private set; }
        public VisualState CurrentState { get; internal set; }
    }

    [ContentProperty("Setters")]
    public sealed class VisualState
    {
        public VisualState()
        {
            this.Setters = new List<Setter>();
        }

        public string Name { get; set; }
        public Type TargetType { get; set; }
        public IList<Setter> Setters { get; private set; }
    }

    #endregion

    #region ' AppThemeBinding '

    /// <summary>{AppThemeBinding} / SetAppThemeColor: the light value unless the app asks for dark.</summary>
    internal sealed class AppThemeBinding : BindingBase
    {
        object prp_Light, prp_Dark, prp_Default;
        bool prp_IsLightSet, prp_IsDarkSet;

        public object Light { get { return this.prp_Light; } set { this.prp_Light = value; this.prp_IsLightSet = true; } }
        public object Dark { get { return this.prp_Dark; } set { this.prp_Dark = value; this.prp_IsDarkSet = true; } }
        public object Default { get { return this.prp_Default; } set { this.prp_Default = value; } }

        internal object GetValue()
        {
            OSAppTheme lc_Theme = Application.Current != null ? Application.Current.RequestedTheme : OSAppTheme.Light;
            if (lc_Theme == OSAppTheme.Dark) return this.prp_IsDarkSet ? this.prp_Dark : this.prp_Default;
            return this.prp_IsLightSet ? this.prp_Light : this.prp_Default;
        }

        internal override BindingExpressionBase CreateExpression(BindableObject u_Target, BindableProperty u_Property)
        {
            return new AppThemeExpression(this, u_Target, u_Property);
        }

        sealed class AppThemeExpression : BindingExpressionBase
        {
            static readonly List<WeakReference<AppThemeExpression>> s_Live = new List<WeakReference<AppThemeExpression>>();
            static Application s_Watched;

            public AppThemeExpression(AppThemeBinding u_Binding, BindableObject u_Target, BindableProperty u_Property) : base(u_Binding, u_Target, u_Property)
            {
                lock (s_Live)
                {
                    s_Live.Add(new WeakReference<AppThemeExpression>(this));
                    if (s_Live.Count % 256 == 0) s_Live.RemoveAll(w => { AppThemeExpression lc_Alive; return !w.TryGetTarget(out lc_Alive); });
                }
            }

            public override bool KeepsOnManualSet { get { return false; } }

            public override void OnContextChanged() { }

            public override void Apply()
            {
                Watch();
                this.SetTarget(((AppThemeBinding)this.Binding).GetValue());
            }

            static void Watch()
            {
                Application lc_Application = Application.Current;
                if (lc_Application == null || lc_Application == s_Watched) return;
                s_Watched = lc_Application;
                lc_Application.RequestedThemeChanged += (s, e) =>
                {
                    List<AppThemeExpression> lc_Alive = new List<AppThemeExpression>();
                    lock (s_Live)
                    {
                        foreach (WeakReference<AppThemeExpression> lc_Reference in s_Live)
                        {
                            AppThemeExpression lc_Expression;
                            if (lc_Reference.TryGetTarget(out lc_Expression) && !lc_Expression.prp_Detached) lc_Alive.Add(lc_Expression);
                        }
                    }
                    foreach (AppThemeExpression lc_Expression in lc_Alive) lc_Expression.Apply();
                };
            }
        }
    }

    public static class BindableObjectExtensions
    {
        public static void SetBinding(this BindableObject self, BindableProperty targetProperty, string path, BindingMode mode = BindingMode.Default,
            IValueConverter converter = null, string stringFormat = null)
        {
            self.SetBinding(targetProperty, new Binding(path, mode, converter, stringFormat: stringFormat));
        }

        public static void SetAppThemeColor(this BindableObject self, BindableProperty targetProperty, Color light, Color dark)
        {
            self.SetBinding(targetProperty, new AppThemeBinding { Light = light, Dark = dark });
        }

        public static void SetOnAppTheme<T>(this BindableObject self, BindableProperty targetProperty, T light, T dark)
        {
            self.SetBinding(targetProperty, new AppThemeBinding { Light = light, Dark = dark });
        }
    }

    #endregion

    #region ' OnPlatform / OnIdiom '

    [ContentProperty("Value")]
    public class On
    {
        public IList<string> Platform { get; set; }
        public object Value { get; set; }
    }

    [ContentProperty("Platforms")]
    public class OnPlatform<T>
    {
        T prp_Default;
        bool prp_HasDefault;

        public OnPlatform()
        {
            this.Platforms = new List<On>();
        }

        public T Default { get { return this.prp_Default; } set { this.prp_Default = value; this.prp_HasDefault = true; } }
        public IList<On> Platforms { get; private set; }

        public static implicit operator T(OnPlatform<T> onPlatform)
        {
            foreach (On lc_On in onPlatform.Platforms)
            {
                if (lc_On.Platform == null || !lc_On.Platform.Contains(Device.RuntimePlatform)) continue;
                object lc_Value;
                if (TypeConversion.TryConvert(lc_On.Value, typeof(T), out lc_Value)) return (T)lc_Value;
            }
            return onPlatform.prp_HasDefault ? onPlatform.prp_Default : default(T);
        }
    }

    public class OnIdiom<T>
    {
        T prp_Phone, prp_Tablet, prp_Desktop, prp_Default;
        bool prp_IsPhoneSet, prp_IsTabletSet, prp_IsDesktopSet;

        public T Phone { get { return this.prp_Phone; } set { this.prp_Phone = value; this.prp_IsPhoneSet = true; } }
        public T Tablet { get { return this.prp_Tablet; } set { this.prp_Tablet = value; this.prp_IsTabletSet = true; } }
        public T Desktop { get { return this.prp_Desktop; } set { this.prp_Desktop = value; this.prp_IsDesktopSet = true; } }
        public T Default { get { return this.prp_Default; } set { this.prp_Default = value; } }

        /// <summary>
        /// There are no TV or Watch values here, unlike Xamarin.Forms: any idiom other than Phone,
        /// Tablet or Desktop gives Default. An idiom whose value was never set also gives Default,
        /// which is default(T) unless Default was set.
        /// </summary>
        public static implicit operator T(OnIdiom<T> onIdiom)
        {
            switch (Device.Idiom)
            {
                case TargetIdiom.Phone: return onIdiom.prp_IsPhoneSet ? onIdiom.prp_Phone : onIdiom.prp_Default;
                case TargetIdiom.Tablet: return onIdiom.prp_IsTabletSet ? onIdiom.prp_Tablet : onIdiom.prp_Default;
                case TargetIdiom.Desktop: return onIdiom.prp_IsDesktopSet ? onIdiom.prp_Desktop : onIdiom.prp_Default;
                default: return onIdiom.prp_Default;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }
    }

    #endregion
}
