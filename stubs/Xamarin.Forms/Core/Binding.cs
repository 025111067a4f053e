// Stands in for Xamarin.Forms: BindingBase / Binding and the binding engine (dotted paths, '.', indexers, Source, modes, StringFormat, converters, change tracking).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Xamarin.Forms
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class BindingBase
    {
        /// <summary>
        /// In this stub, Mode and StringFormat are plain auto-properties that can be changed at any
        /// time, while Xamarin.Forms throws InvalidOperationException when a binding's settings are
        /// changed after it has been applied.
        /// </summary>
        public BindingMode Mode { get; set; }
        public string StringFormat { get; set; }
        public object TargetNullValue { get; set; }
        public object FallbackValue { get; set; }

        internal abstract BindingExpressionBase CreateExpression(BindableObject u_Target, BindableProperty u_Property);

        internal BindingMode GetRealMode(BindableProperty u_Property)
        {
            return this.Mode != BindingMode.Default ? this.Mode : u_Property.DefaultBindingMode;
        }

        internal object FormatValue(object u_Value)
        {
            if (u_Value == null) return this.TargetNullValue;
            if (!string.IsNullOrEmpty(this.StringFormat))
            {
                try { return string.Format(this.StringFormat, u_Value); }
                catch (FormatException) { return u_Value; }
            }
            return u_Value;
        }
    }

    public sealed class Binding : BindingBase
    {
        public const string SelfPath = ".";

        public Binding()
        {
        }

        /// <summary>
        /// A null or blank path is accepted here and later read as the self path ("."), while
        /// Xamarin.Forms throws from this constructor: ArgumentNullException for null and
        /// ArgumentException for an empty or whitespace path.
        /// </summary>
        public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null, object converterParameter = null,
            string stringFormat = null, object source = null)
        {
            this.Path = path;
            this.Mode = mode;
            this.Converter = converter;
            this.ConverterParameter = converterParameter;
            this.StringFormat = stringFormat;
            this.Source = source;
        }

        public string Path { get; set; }
        public object Source { get; set; }
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public string UpdateSourceEventName { get; set; }

        internal override BindingExpressionBase CreateExpression(BindableObject u_Target, BindableProperty u_Property)
        {
            return new PathBindingExpression(this, u_Target, u_Property);
        }
    }

    /// <summary>A Binding.Source that is found later (x:Reference to an element named further down the XAML).</summary>
    internal sealed class DeferredSource
    {
        public Func<object> Resolve;
    }

    internal abstract class BindingExpressionBase
    {
        protected BindingExpressionBase(BindingBase u_Binding, BindableObject u_Target, BindableProperty u_Property)
        {
            this.Binding = u_Binding;
            this.Target = u_Target;
            this.Property = u_Property;
        }

        public readonly BindingBase Binding;
        public readonly BindableObject Target;
        public readonly BindableProperty Property;
        public bool FromStyle;
        protected bool prp_Detached;

        public virtual bool KeepsOnManualSet
        {
            get
            {
                BindingMode lc_Mode = this.Binding.GetRealMode(this.Property);
                return lc_Mode == BindingMode.TwoWay || lc_Mode == BindingMode.OneWayToSource;
            }
        }

        public abstract void Apply();
        public virtual void OnContextChanged() { this.Apply(); }
        public virtual void OnTargetChanged(object u_Value) { }
        public virtual void Unsubscribe() { }

        public void Detach()
        {
            this.prp_Detached = true;
            this.Unsubscribe();
        }

        protected void SetTarget(object u_Value)
        {
            if (this.prp_Detached) return;
            this.Target.SetValueCore(this.Property, u_Value, SetValueFlags.FromBinding | (this.FromStyle ? SetValueFlags.FromStyle : SetValueFlags.None));
        }
    }

    internal sealed class PathBindingExpression : BindingExpressionBase
    {
        #region ' Path parts '

        sealed class Part
        {
            public string Name;
            public bool IsSelf;
            public bool IsIndexer;
            public string Key;
        }

        static List<Part> ParsePath(string u_Path)
        {
            List<Part> lc_Parts = new List<Part>();
            string lc_Path = (u_Path ?? "").Trim();
            if (lc_Path.Length == 0 || lc_Path == ".")
            {
                lc_Parts.Add(new Part { IsSelf = true });
                return lc_Parts;
            }
            foreach (string lc_Raw in lc_Path.Split('.'))
            {
                string lc_Segment = lc_Raw.Trim();
                if (lc_Segment.Length == 0) continue;
                int lc_Bracket = lc_Segment.IndexOf('[');
                string lc_Name = lc_Bracket < 0 ? lc_Segment : lc_Segment.Substring(0, lc_Bracket);
                if (lc_Name.Length > 0) lc_Parts.Add(new Part { Name = lc_Name });
                while (lc_Bracket >= 0)
                {
                    int lc_Close = lc_Segment.IndexOf(']', lc_Bracket);
                    // An indexer with no closing ']' is read here as the rest of the segment (as
                    // in "Items[3" giving the key "3"), while Xamarin.Forms rejects such a path
                    // with a FormatException.
                    if (lc_Close < 0) lc_Close = lc_Segment.Length;
                    lc_Parts.Add(new Part { IsIndexer = true, Key = lc_Segment.Substring(lc_Bracket + 1, lc_Close - lc_Bracket - 1).Trim() });
                    lc_Bracket = lc_Close < lc_Segment.Length ? lc_Segment.IndexOf('[', lc_Close) : -1;
                }
            }
            if (lc_Parts.Count == 0) lc_Parts.Add(new Part { IsSelf = true });
            return lc_Parts;
        }

        #endregion

        readonly Binding prp_PathBinding;
        readonly List<Part> prp_Parts;
        readonly List<KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>> prp_Subscriptions = new List<KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>>();
        bool prp_Applying;
        bool prp_AppliedOnce;
        bool prp_SourceChanged;

        public PathBindingExpression(Binding u_Binding, BindableObject u_Target, BindableProperty u_Property)
            : base(u_Binding, u_Target, u_Property)
        {
            this.prp_PathBinding = u_Binding;
            this.prp_Parts = ParsePath(u_Binding.Path);
        }

        BindingMode Mode
        {
            get { return this.Binding.GetRealMode(this.Property); }
        }

        bool HasExplicitSource
        {
            get { return this.prp_PathBinding.Source != null; }
        }

        object ResolveSource()
        {
            object lc_Source = this.prp_PathBinding.Source;
            DeferredSource lc_Deferred = lc_Source as DeferredSource;
            if (lc_Deferred != null) return lc_Deferred.Resolve();
            if (lc_Source != null) return lc_Source;
            if (this.Property == BindableObject.BindingContextProperty)
            {
                Element lc_Element = this.Target as Element;
                return lc_Element != null && lc_Element.Parent != null ? lc_Element.Parent.BindingContext : null;
            }
            return this.Target.BindingContext;
        }

        public override void OnContextChanged()
        {
            if (this.HasExplicitSource && this.prp_AppliedOnce && !(this.prp_PathBinding.Source is DeferredSource)) return;
            this.Apply();
        }

        public override void Unsubscribe()
        {
            lock (this.prp_Subscriptions)
            {
                foreach (KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler> lc_Pair in this.prp_Subscriptions)
                {
                    lc_Pair.Key.PropertyChanged -= lc_Pair.Value;
                }
                this.prp_Subscriptions.Clear();
            }
        }

        public override void Apply()
        {
            if (this.prp_Detached || this.prp_Applying) return;
            this.prp_Applying = true;
            try
            {
                this.Unsubscribe();
                BindingMode lc_Mode = this.Mode;
                bool lc_Subscribe = lc_Mode != BindingMode.OneTime;
                object lc_Source = this.ResolveSource();
                this.prp_AppliedOnce = true;

                if (lc_Mode == BindingMode.OneWayToSource)
                {
                    this.Evaluate(lc_Source, this.prp_Parts.Count - 1, true);
                    this.WriteToSource(lc_Source, this.Target.GetValue(this.Property));
                    return;
                }

                object lc_Value;
                bool lc_Found = this.Evaluate(lc_Source, this.prp_Parts.Count, lc_Subscribe, out lc_Value);
                if (!lc_Found)
                {
                    this.SetTarget(this.Binding.FallbackValue ?? this.Property.DefaultValue);
                    return;
                }
                if (this.prp_PathBinding.Converter != null)
                {
                    lc_Value = this.prp_PathBinding.Converter.Convert(lc_Value, this.Property.ReturnType, this.prp_PathBinding.ConverterParameter, CultureInfo.CurrentUICulture);
                }
                lc_Value = this.Binding.FormatValue(lc_Value);
                this.SetTarget(lc_Value);
            }
            catch (Exception lc_Exception)
            {
                XfTrace.Write("Binding '" + this.prp_PathBinding.Path + "' on " + this.Target.GetType().Name + "." + this.Property.PropertyName + ": " + lc_Exception.Message);
            }
            finally
            {
                this.prp_Applying = false;
            }
        }

        bool Evaluate(object u_Source, int u_Count, bool u_Subscribe)
        {
            object lc_Ignored;
            return this.Evaluate(u_Source, u_Count, u_Subscribe, out lc_Ignored);
        }

        bool Evaluate(object u_Source, int u_Count, bool u_Subscribe, out object r_Value)
        {
            object lc_Current = u_Source;
            r_Value = null;
            for (int lc_Index = 0; lc_Index < u_Count; lc_Index++)
            {
                Part lc_Part = this.prp_Parts[lc_Index];
                if (lc_Part.IsSelf) continue;
                if (lc_Current == null) return false;
                if (u_Subscribe) this.Subscribe(lc_Current, lc_Part);
                object lc_Next;
                if (!TryGetPart(lc_Current, lc_Part, out lc_Next)) return false;
                lc_Current = lc_Next;
            }
            r_Value = lc_Current;
            return true;
        }

        void Subscribe(object u_Object, Part u_Part)
        {
            INotifyPropertyChanged lc_Source = u_Object as INotifyPropertyChanged;
            if (lc_Source == null) return;
            // weak, as in Xamarin.Forms: a source that lives long (a view model, the localization manager) does not keep dropped pages alive
            WeakReference<PathBindingExpression> lc_Owner = new WeakReference<PathBindingExpression>(this);
            PropertyChangedEventHandler lc_Handler = null;
            lc_Handler = (s, e) =>
            {
                PathBindingExpression lc_Expression;
                if (lc_Owner.TryGetTarget(out lc_Expression)) lc_Expression.OnSourceChanged(u_Part, e.PropertyName);
                else lc_Source.PropertyChanged -= lc_Handler;
            };
            lc_Source.PropertyChanged += lc_Handler;
            lock (this.prp_Subscriptions)
            {
                this.prp_Subscriptions.Add(new KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>(lc_Source, lc_Handler));
            }
        }

        void OnSourceChanged(Part u_Part, string u_PropertyName)
        {
            if (this.prp_Detached) return;
            if (!string.IsNullOrEmpty(u_PropertyName))
            {
                if (u_Part.IsIndexer)
                {
                    if (u_PropertyName != "Item" && !u_PropertyName.StartsWith("Item[", StringComparison.Ordinal) && u_PropertyName != "[" + u_Part.Key + "]") return;
                    if (u_PropertyName.StartsWith("Item[", StringComparison.Ordinal) && u_PropertyName != "Item[]" && u_PropertyName != "Item[" + u_Part.Key + "]") return;
                }
                else if (u_PropertyName != u_Part.Name)
                {
                    return;
                }
            }
            if (this.Mode == BindingMode.OneWayToSource) return;
            this.prp_SourceChanged = true;
            if (UiDispatcher.IsInvokeRequired)
            {
                UiDispatcher.Post(this.Apply, false);
            }
            else
            {
                this.Apply();
            }
        }

        public override void OnTargetChanged(object u_Value)
        {
            BindingMode lc_Mode = this.Mode;
            if (lc_Mode != BindingMode.TwoWay && lc_Mode != BindingMode.OneWayToSource) return;
            if (this.prp_Applying || this.prp_Detached) return;
            this.prp_Applying = true;
            this.prp_SourceChanged = false;
            try
            {
                this.WriteToSource(this.ResolveSource(), u_Value);
            }
            catch (Exception lc_Exception)
            {
                XfTrace.Write("Binding '" + this.prp_PathBinding.Path + "' write-back: " + lc_Exception.Message);
            }
            finally
            {
                this.prp_Applying = false;
            }
            // The source announced a change while it took the value (e.g. it refused it): the target then takes the source's value,
            // as Xamarin.Forms applies a setter that came while the property was being set once that set is done.
            if (this.prp_SourceChanged) this.Apply();
        }

        void WriteToSource(object u_Source, object u_Value)
        {
            Part lc_Last = this.prp_Parts[this.prp_Parts.Count - 1];
            if (lc_Last.IsSelf) return;
            object lc_Owner;
            if (!this.Evaluate(u_Source, this.prp_Parts.Count - 1, false, out lc_Owner) || lc_Owner == null) return;

            Type lc_TargetType;
            PropertyInfo lc_Property = FindMember(lc_Owner.GetType(), lc_Last, out lc_TargetType);
            if (lc_Property == null || !lc_Property.CanWrite || lc_Property.SetMethod == null || !lc_Property.SetMethod.IsPublic) return;

            object lc_Value = u_Value;
            if (this.prp_PathBinding.Converter != null)
            {
                lc_Value = this.prp_PathBinding.Converter.ConvertBack(lc_Value, lc_TargetType, this.prp_PathBinding.ConverterParameter, CultureInfo.CurrentUICulture);
            }
            object lc_Converted;
            if (!TypeConversion.TryConvert(lc_Value, lc_TargetType, out lc_Converted)) return;

            if (lc_Last.IsIndexer)
            {
                IList lc_List = lc_Owner as IList;
                if (lc_Property.GetIndexParameters().Length == 1)
                {
                    object lc_Key;
                    if (TypeConversion.TryConvert(lc_Last.Key, lc_Property.GetIndexParameters()[0].ParameterType, out lc_Key))
                    {
                        lc_Property.SetValue(lc_Owner, lc_Converted, new object[] { lc_Key });
                    }
                }
                else if (lc_List != null)
                {
                    lc_List[int.Parse(lc_Last.Key, CultureInfo.InvariantCulture)] = lc_Converted;
                }
                return;
            }
            lc_Property.SetValue(lc_Owner, lc_Converted);
        }

        #region ' Reflection '

        static readonly Dictionary<string, PropertyInfo> s_Members = new Dictionary<string, PropertyInfo>();
        static readonly HashSet<string> s_Missing = new HashSet<string>();

        static PropertyInfo FindMember(Type u_Type, Part u_Part, out Type r_ValueType)
        {
            string lc_CacheKey = u_Type.AssemblyQualifiedName + "|" + (u_Part.IsIndexer ? "[]" : u_Part.Name);
            PropertyInfo lc_Property;
            lock (s_Members)
            {
                if (!s_Members.TryGetValue(lc_CacheKey, out lc_Property))
                {
                    lc_Property = u_Part.IsIndexer ? FindIndexer(u_Type) : FindProperty(u_Type, u_Part.Name);
                    s_Members[lc_CacheKey] = lc_Property;
                }
            }
            r_ValueType = lc_Property != null ? lc_Property.PropertyType : typeof(object);
            return lc_Property;
        }

        internal static PropertyInfo FindProperty(Type u_Type, string u_Name)
        {
            for (Type lc_Type = u_Type; lc_Type != null; lc_Type = lc_Type.BaseType)
            {
                foreach (PropertyInfo lc_Property in lc_Type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (lc_Property.Name == u_Name && lc_Property.GetIndexParameters().Length == 0) return lc_Property;
                }
            }
            if (u_Type.IsInterface)
            {
                foreach (Type lc_Interface in u_Type.GetInterfaces())
                {
                    PropertyInfo lc_Property = lc_Interface.GetProperty(u_Name);
                    if (lc_Property != null) return lc_Property;
                }
            }
            return null;
        }

        static PropertyInfo FindIndexer(Type u_Type)
        {
            for (Type lc_Type = u_Type; lc_Type != null; lc_Type = lc_Type.BaseType)
            {
                foreach (PropertyInfo lc_Property in lc_Type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (lc_Property.GetIndexParameters().Length == 1) return lc_Property;
                }
            }
            foreach (Type lc_Interface in u_Type.GetInterfaces())
            {
                foreach (PropertyInfo lc_Property in lc_Interface.GetProperties())
                {
                    if (lc_Property.GetIndexParameters().Length == 1) return lc_Property;
                }
            }
            return null;
        }

        static bool TryGetPart(object u_Object, Part u_Part, out object r_Value)
        {
            r_Value = null;
            if (u_Part.IsIndexer)
            {
                Array lc_Array = u_Object as Array;
                int lc_Index;
                if (lc_Array != null)
                {
                    if (!int.TryParse(u_Part.Key, NumberStyles.Integer, CultureInfo.InvariantCulture, out lc_Index) || lc_Index < 0 || lc_Index >= lc_Array.Length) return false;
                    r_Value = lc_Array.GetValue(lc_Index);
                    return true;
                }
                Type lc_Ignored;
                PropertyInfo lc_Indexer = FindMember(u_Object.GetType(), u_Part, out lc_Ignored);
                if (lc_Indexer != null)
                {
                    object lc_Key;
                    if (!TypeConversion.TryConvert(u_Part.Key, lc_Indexer.GetIndexParameters()[0].ParameterType, out lc_Key)) return false;
                    try
                    {
                        r_Value = lc_Indexer.GetValue(u_Object, new object[] { lc_Key });
                        return true;
                    }
                    catch (TargetInvocationException lc_Exception) when (lc_Exception.InnerException is ArgumentOutOfRangeException || lc_Exception.InnerException is KeyNotFoundException)
                    {
                        return false;
                    }
                }
                IList lc_List = u_Object as IList;
                if (lc_List != null && int.TryParse(u_Part.Key, NumberStyles.Integer, CultureInfo.InvariantCulture, out lc_Index) && lc_Index >= 0 && lc_Index < lc_List.Count)
                {
                    r_Value = lc_List[lc_Index];
                    return true;
                }
                return false;
            }

            Type lc_Type;
            PropertyInfo lc_Property = FindMember(u_Object.GetType(), u_Part, out lc_Type);
            if (lc_Property == null || lc_Property.GetMethod == null || !lc_Property.GetMethod.IsPublic)
            {
                lock (s_Missing)
                {
                    if (s_Missing.Add(u_Object.GetType().FullName + "." + u_Part.Name)) XfTrace.Write("Binding: property '" + u_Part.Name + "' not found on " + u_Object.GetType().Name);
                }
                return false;
            }
            r_Value = lc_Property.GetValue(u_Object);
            return true;
        }

        #endregion
    }
}
