// Stands in for Xamarin.Forms: BindableProperty and BindableObject (values, defaults, change callbacks, bindings, styles, inherited BindingContext).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
    public enum BindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneWayToSource,
        OneTime
    }

    public sealed class BindableProperty
    {
        public delegate bool ValidateValueDelegate(BindableObject bindable, object value);
        public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);
        public delegate void BindingPropertyChangingDelegate(BindableObject bindable, object oldValue, object newValue);
        public delegate object CoerceValueDelegate(BindableObject bindable, object value);
        public delegate object CreateDefaultValueDelegate(BindableObject bindable);

        #region ' Properties '

        public string PropertyName { get; private set; }
        public Type ReturnType { get; private set; }
        public Type DeclaringType { get; private set; }
        public object DefaultValue { get; private set; }
        public BindingMode DefaultBindingMode { get; private set; }
        public bool IsReadOnly { get; private set; }

        internal bool IsAttached;
        internal ValidateValueDelegate ValidateValue;
        internal BindingPropertyChangedDelegate PropertyChangedCallback;
        internal BindingPropertyChangingDelegate PropertyChangingCallback;
        internal CoerceValueDelegate CoerceValue;
        internal CreateDefaultValueDelegate DefaultValueCreator;

        #endregion

        #region ' Create '

        BindableProperty(string u_PropertyName, Type u_ReturnType, Type u_DeclaringType, object u_DefaultValue, BindingMode u_DefaultBindingMode,
            ValidateValueDelegate u_ValidateValue, BindingPropertyChangedDelegate u_PropertyChanged, BindingPropertyChangingDelegate u_PropertyChanging,
            CoerceValueDelegate u_CoerceValue, CreateDefaultValueDelegate u_DefaultValueCreator, bool u_IsAttached, bool u_IsReadOnly)
        {
            if (u_PropertyName == null) throw new ArgumentNullException("propertyName");
            if (u_ReturnType == null) throw new ArgumentNullException("returnType");

            if (u_DefaultValue == null && u_ReturnType.IsValueType && Nullable.GetUnderlyingType(u_ReturnType) == null)
            {
                u_DefaultValue = Activator.CreateInstance(u_ReturnType);
            }
            else if (u_DefaultValue != null && !u_ReturnType.IsInstanceOfType(u_DefaultValue))
            {
                object lc_Converted;
                // A default value of another type is converted when possible and otherwise kept
                // unchanged. Xamarin.Forms throws ArgumentException when the default value does
                // not match the return type.
                if (TypeConversion.TryConvert(u_DefaultValue, u_ReturnType, out lc_Converted)) u_DefaultValue = lc_Converted;
            }

            this.PropertyName = u_PropertyName;
            this.ReturnType = u_ReturnType;
            this.DeclaringType = u_DeclaringType;
            this.DefaultValue = u_DefaultValue;
            this.DefaultBindingMode = u_DefaultBindingMode == BindingMode.Default ? BindingMode.OneWay : u_DefaultBindingMode;
            this.ValidateValue = u_ValidateValue;
            this.PropertyChangedCallback = u_PropertyChanged;
            this.PropertyChangingCallback = u_PropertyChanging;
            this.CoerceValue = u_CoerceValue;
            this.DefaultValueCreator = u_DefaultValueCreator;
            this.IsAttached = u_IsAttached;
            this.IsReadOnly = u_IsReadOnly;
        }

        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
        {
            return new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue,
                propertyChanged, propertyChanging, coerceValue, defaultValueCreator, false, false);
        }

        public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object defaultValue,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
        {
            return new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue,
                propertyChanged, propertyChanging, coerceValue, defaultValueCreator, true, false);
        }

        public static BindablePropertyKey CreateReadOnly(string propertyName, Type returnType, Type declaringType, object defaultValue,
            BindingMode defaultBindingMode = BindingMode.OneWayToSource, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
        {
            return new BindablePropertyKey(new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue,
                propertyChanged, propertyChanging, coerceValue, defaultValueCreator, false, true));
        }

        #endregion

        public override string ToString()
        {
            return (this.DeclaringType != null ? this.DeclaringType.Name + "." : "") + this.PropertyName;
        }
    }

    public sealed class BindablePropertyKey
    {
        internal BindablePropertyKey(BindableProperty u_Property)
        {
            this.BindableProperty = u_Property;
        }

        public BindableProperty BindableProperty { get; private set; }
    }

    [Flags]
    internal enum SetValueFlags
    {
        None = 0,
        Manual = 1,
        FromStyle = 2,
        FromBinding = 4,
        Inherited = 8,
        FromDynamicResource = 16
    }

    public abstract class BindableObject : INotifyPropertyChanged
    {
        #region ' Slots '

        internal sealed class Slot
        {
            public object Value;
            public bool IsSet;
            public bool FromStyle;
            public bool Inherited;
            public bool DefaultCreated;
            public BindingExpressionBase Binding;
            public string DynamicResourceKey;
        }

        readonly Dictionary<BindableProperty, Slot> prp_Slots = new Dictionary<BindableProperty, Slot>();

        internal Slot GetSlot(BindableProperty u_Property, bool u_Create)
        {
            Slot lc_Slot;
            lock (this.prp_Slots)
            {
                if (!this.prp_Slots.TryGetValue(u_Property, out lc_Slot) && u_Create)
                {
                    lc_Slot = new Slot();
                    this.prp_Slots[u_Property] = lc_Slot;
                }
            }
            return lc_Slot;
        }

        internal List<KeyValuePair<BindableProperty, Slot>> GetSlots()
        {
            lock (this.prp_Slots)
            {
                return new List<KeyValuePair<BindableProperty, Slot>>(this.prp_Slots);
            }
        }

        #endregion

        #region ' BindingContext '

        public static readonly BindableProperty BindingContextProperty = BindableProperty.Create("BindingContext", typeof(object), typeof(BindableObject), null,
            propertyChanged: (b, o, n) => b.BindingContextPropertyChanged());

        public object BindingContext
        {
            get { return this.GetValue(BindingContextProperty); }
            set { this.SetValue(BindingContextProperty, value); }
        }

        public event EventHandler BindingContextChanged;

        void BindingContextPropertyChanged()
        {
            foreach (KeyValuePair<BindableProperty, Slot> lc_Pair in this.GetSlots())
            {
                if (lc_Pair.Key != BindingContextProperty && lc_Pair.Value.Binding != null)
                {
                    lc_Pair.Value.Binding.OnContextChanged();
                }
            }
            this.OnBindingContextChanged();
        }

        protected virtual void OnBindingContextChanged()
        {
            this.BindingContextChanged?.Invoke(this, EventArgs.Empty);
        }

        public static void SetInheritedBindingContext(BindableObject bindable, object value)
        {
            if (bindable == null) return;
            Slot lc_Slot = bindable.GetSlot(BindingContextProperty, true);
            if (lc_Slot.Binding != null)
            {
                lc_Slot.Binding.OnContextChanged();
                return;
            }
            if (lc_Slot.IsSet && !lc_Slot.Inherited) return;
            bindable.SetValueCore(BindingContextProperty, value, SetValueFlags.Inherited);
        }

        internal bool HasLocalBindingContext
        {
            get
            {
                Slot lc_Slot = this.GetSlot(BindingContextProperty, false);
                return lc_Slot != null && ((lc_Slot.IsSet && !lc_Slot.Inherited) || lc_Slot.Binding != null);
            }
        }

        #endregion

        #region ' Notification '

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanging([CallerMemberName] string propertyName = null)
        {
            this.PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        public IDispatcher Dispatcher
        {
            get { return UiDispatcher.Instance; }
        }

        #endregion

        #region ' Values '

        public object GetValue(BindableProperty property)
        {
            if (property == null) throw new ArgumentNullException(nameof(property));
            Slot lc_Slot = this.GetSlot(property, false);
            if (lc_Slot != null && (lc_Slot.IsSet || lc_Slot.DefaultCreated)) return lc_Slot.Value;
            if (property.DefaultValueCreator != null)
            {
                lc_Slot = this.GetSlot(property, true);
                lc_Slot.Value = property.DefaultValueCreator(this);
                lc_Slot.DefaultCreated = true;
                return lc_Slot.Value;
            }
            return property.DefaultValue;
        }

        public void SetValue(BindableProperty property, object value)
        {
            if (property == null) throw new ArgumentNullException(nameof(property));
            if (property.IsReadOnly) throw new InvalidOperationException("The BindableProperty \"" + property.PropertyName + "\" is readonly.");
            this.SetValueCore(property, value, SetValueFlags.Manual);
        }

        public void SetValue(BindablePropertyKey propertyKey, object value)
        {
            if (propertyKey == null) throw new ArgumentNullException(nameof(propertyKey));
            this.SetValueCore(propertyKey.BindableProperty, value, SetValueFlags.Manual);
        }

        public bool IsSet(BindableProperty targetProperty)
        {
            Slot lc_Slot = this.GetSlot(targetProperty, false);
            return lc_Slot != null && lc_Slot.IsSet;
        }

        public void ClearValue(BindableProperty property)
        {
            // A read-only property is cleared here without any check. Xamarin.Forms throws
            // InvalidOperationException when ClearValue gets a read-only BindableProperty instead
            // of its BindablePropertyKey.
            Slot lc_Slot = this.GetSlot(property, false);
            if (lc_Slot == null || !lc_Slot.IsSet) return;
            object lc_Old = lc_Slot.Value;
            lc_Slot.IsSet = false;
            lc_Slot.FromStyle = false;
            lc_Slot.Inherited = false;
            lc_Slot.DefaultCreated = false;
            lc_Slot.Value = null;
            object lc_New = this.GetValue(property);
            if (!object.Equals(lc_Old, lc_New)) this.RaiseChanged(property, lc_Old, lc_New);
        }

        public void ClearValue(BindablePropertyKey propertyKey)
        {
            this.ClearValue(propertyKey.BindableProperty);
        }

        internal bool SetValueCore(BindableProperty u_Property, object u_Value, SetValueFlags u_Flags)
        {
            object lc_Value;
            if (!TypeConversion.TryConvert(u_Value, u_Property.ReturnType, out lc_Value))
            {
                if ((u_Flags & SetValueFlags.Manual) != 0)
                {
                    throw new ArgumentException("Value is an invalid value for " + u_Property.PropertyName, "value");
                }
                XfTrace.Once("Binding: cannot convert " + (u_Value == null ? "null" : u_Value.GetType().Name) + " to " + u_Property.ReturnType.Name + " for " + this.GetType().Name + "." + u_Property.PropertyName);
                return false;
            }

            if (u_Property.CoerceValue != null) lc_Value = u_Property.CoerceValue(this, lc_Value);
            if (u_Property.ValidateValue != null && !u_Property.ValidateValue(this, lc_Value))
            {
                if ((u_Flags & SetValueFlags.Manual) != 0) throw new ArgumentException("Value was an invalid value for " + u_Property.PropertyName, "value");
                return false;
            }

            Slot lc_Slot = this.GetSlot(u_Property, true);
            bool lc_FromStyle = (u_Flags & SetValueFlags.FromStyle) != 0;
            if (lc_FromStyle && lc_Slot.IsSet && !lc_Slot.FromStyle && !lc_Slot.Inherited) return false;

            if ((u_Flags & SetValueFlags.Manual) != 0)
            {
                if (lc_Slot.Binding != null && !lc_Slot.Binding.KeepsOnManualSet)
                {
                    lc_Slot.Binding.Detach();
                    lc_Slot.Binding = null;
                }
                lc_Slot.DynamicResourceKey = null;
            }

            object lc_Old = this.GetValue(u_Property);
            bool lc_Same = object.Equals(lc_Old, lc_Value);

            lc_Slot.FromStyle = lc_FromStyle;
            lc_Slot.Inherited = (u_Flags & SetValueFlags.Inherited) != 0;

            if (lc_Same && (lc_Slot.IsSet || lc_Slot.DefaultCreated))
            {
                lc_Slot.IsSet = true;
                return true;
            }

            u_Property.PropertyChangingCallback?.Invoke(this, lc_Old, lc_Value);
            if (!lc_Same) this.OnPropertyChanging(u_Property.PropertyName);

            lc_Slot.Value = lc_Value;
            lc_Slot.IsSet = true;

            if (!lc_Same) this.RaiseChanged(u_Property, lc_Old, lc_Value);

            if (lc_Slot.Binding != null && (u_Flags & SetValueFlags.FromBinding) == 0)
            {
                lc_Slot.Binding.OnTargetChanged(lc_Value);
            }
            return true;
        }

        void RaiseChanged(BindableProperty u_Property, object u_Old, object u_New)
        {
            u_Property.PropertyChangedCallback?.Invoke(this, u_Old, u_New);
            this.OnPropertyChanged(u_Property.PropertyName);
        }

        #endregion

        #region ' Bindings '

        public void SetBinding(BindableProperty targetProperty, BindingBase binding)
        {
            this.SetBindingCore(targetProperty, binding, false);
        }

        internal void SetBindingCore(BindableProperty u_Property, BindingBase u_Binding, bool u_FromStyle)
        {
            if (u_Property == null) throw new ArgumentNullException("targetProperty");
            if (u_Binding == null) throw new ArgumentNullException("binding");

            Slot lc_Slot = this.GetSlot(u_Property, true);
            if (u_FromStyle && lc_Slot.IsSet && !lc_Slot.FromStyle && !lc_Slot.Inherited && lc_Slot.Binding == null) return;
            if (u_FromStyle && lc_Slot.Binding != null && !lc_Slot.Binding.FromStyle) return;

            if (lc_Slot.Binding != null) lc_Slot.Binding.Detach();
            lc_Slot.DynamicResourceKey = null;
            BindingExpressionBase lc_Expression = u_Binding.CreateExpression(this, u_Property);
            lc_Expression.FromStyle = u_FromStyle;
            lc_Slot.Binding = lc_Expression;
            lc_Expression.Apply();
        }

        public void RemoveBinding(BindableProperty property)
        {
            Slot lc_Slot = this.GetSlot(property, false);
            if (lc_Slot == null || lc_Slot.Binding == null) return;
            lc_Slot.Binding.Detach();
            lc_Slot.Binding = null;
        }

        internal BindingExpressionBase GetBinding(BindableProperty u_Property)
        {
            Slot lc_Slot = this.GetSlot(u_Property, false);
            return lc_Slot == null ? null : lc_Slot.Binding;
        }

        protected void ApplyBindings()
        {
            foreach (KeyValuePair<BindableProperty, Slot> lc_Pair in this.GetSlots())
            {
                if (lc_Pair.Value.Binding != null) lc_Pair.Value.Binding.Apply();
            }
        }

        protected void UnapplyBindings()
        {
            foreach (KeyValuePair<BindableProperty, Slot> lc_Pair in this.GetSlots())
            {
                if (lc_Pair.Value.Binding != null) lc_Pair.Value.Binding.Unsubscribe();
            }
        }

        #endregion
    }
}
