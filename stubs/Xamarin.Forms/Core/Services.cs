// Stands in for Xamarin.Forms: Command / Command<T>, tap gestures and DependencyService (with [assembly: Dependency] discovery).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Input;

namespace Xamarin.Forms
{
    #region ' Commands '

    public class Command : ICommand
    {
        readonly Action<object> prp_Execute;
        readonly Func<object, bool> prp_CanExecute;

        public Command(Action<object> execute)
        {
            if (execute == null) throw new ArgumentNullException(nameof(execute));
            this.prp_Execute = execute;
        }

        public Command(Action execute) : this(o => execute())
        {
            if (execute == null) throw new ArgumentNullException(nameof(execute));
        }

        public Command(Action<object> execute, Func<object, bool> canExecute) : this(execute)
        {
            if (canExecute == null) throw new ArgumentNullException(nameof(canExecute));
            this.prp_CanExecute = canExecute;
        }

        public Command(Action execute, Func<bool> canExecute) : this(o => execute(), o => canExecute())
        {
            if (execute == null) throw new ArgumentNullException(nameof(execute));
            if (canExecute == null) throw new ArgumentNullException(nameof(canExecute));
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return this.prp_CanExecute == null || this.prp_CanExecute(parameter);
        }

        public void Execute(object parameter)
        {
            this.prp_Execute(parameter);
        }

        public void ChangeCanExecute()
        {
            this.CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public sealed class Command<T> : Command
    {
        public Command(Action<T> execute)
            : base(o => { if (IsValidParameter(o)) execute((T)o); })
        {
            if (execute == null) throw new ArgumentNullException(nameof(execute));
        }

        public Command(Action<T> execute, Func<T, bool> canExecute)
            : base(o => { if (IsValidParameter(o)) execute((T)o); }, o => IsValidParameter(o) && canExecute((T)o))
        {
            if (execute == null) throw new ArgumentNullException(nameof(execute));
            if (canExecute == null) throw new ArgumentNullException(nameof(canExecute));
        }

        static bool IsValidParameter(object u_Value)
        {
            if (u_Value != null) return u_Value is T;
            Type lc_Type = typeof(T);
            return !lc_Type.IsValueType || Nullable.GetUnderlyingType(lc_Type) != null;
        }
    }

    #endregion

    #region ' Gestures '

    public interface IGestureRecognizer : INotifyPropertyChanged
    {
    }

    public class GestureRecognizer : Element, IGestureRecognizer
    {
    }

    public class TappedEventArgs : EventArgs
    {
        public TappedEventArgs(object parameter)
        {
            this.Parameter = parameter;
        }

        public object Parameter { get; private set; }
    }

    public sealed class TapGestureRecognizer : GestureRecognizer
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(TapGestureRecognizer), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create("CommandParameter", typeof(object), typeof(TapGestureRecognizer), null);
        public static readonly BindableProperty NumberOfTapsRequiredProperty = BindableProperty.Create("NumberOfTapsRequired", typeof(int), typeof(TapGestureRecognizer), 1);

        public ICommand Command { get { return (ICommand)this.GetValue(CommandProperty); } set { this.SetValue(CommandProperty, value); } }
        public object CommandParameter { get { return this.GetValue(CommandParameterProperty); } set { this.SetValue(CommandParameterProperty, value); } }
        public int NumberOfTapsRequired { get { return (int)this.GetValue(NumberOfTapsRequiredProperty); } set { this.SetValue(NumberOfTapsRequiredProperty, value); } }

        public event EventHandler Tapped;

        internal void SendTapped(Element u_Sender)
        {
            ICommand lc_Command = this.Command;
            if (lc_Command != null && lc_Command.CanExecute(this.CommandParameter)) lc_Command.Execute(this.CommandParameter);
            this.Tapped?.Invoke(u_Sender, new TappedEventArgs(this.CommandParameter));
        }

        internal bool HasHandler
        {
            get { return this.Command != null || this.Tapped != null; }
        }
    }

    #endregion

    #region ' DependencyService '

    public enum DependencyFetchTarget
    {
        GlobalInstance,
        NewInstance
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class DependencyAttribute : Attribute
    {
        public DependencyAttribute(Type implementorType)
        {
            this.Implementor = implementorType;
        }

        internal Type Implementor { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class ExportRendererAttribute : Attribute
    {
        public ExportRendererAttribute(Type handler, Type target)
        {
            this.Handler = handler;
            this.Target = target;
        }

        internal Type Handler { get; private set; }
        internal Type Target { get; private set; }
    }

    public static class DependencyService
    {
        static readonly object s_Lock = new object();
        static readonly List<Type> s_Types = new List<Type>();
        static readonly Dictionary<Type, object> s_Singletons = new Dictionary<Type, object>();
        static readonly HashSet<Assembly> s_Scanned = new HashSet<Assembly>();

        public static void Register<T>() where T : class
        {
            lock (s_Lock)
            {
                if (!s_Types.Contains(typeof(T))) s_Types.Add(typeof(T));
            }
        }

        /// <summary>
        /// Xamarin.Forms maps T to TImpl directly, but here TImpl only moves to the front of the
        /// search list. That makes it the first match for any other type it also implements, and
        /// dropping the cached singleton for T makes the next Get create a TImpl.
        /// </summary>
        public static void Register<T, TImpl>() where T : class where TImpl : class, T
        {
            lock (s_Lock)
            {
                s_Types.Remove(typeof(TImpl));
                s_Types.Insert(0, typeof(TImpl));
                s_Singletons.Remove(typeof(T));
            }
        }

        public static void RegisterSingleton<T>(T instance) where T : class
        {
            lock (s_Lock)
            {
                s_Singletons[typeof(T)] = instance;
            }
        }

        /// <summary>
        /// Unlike Xamarin.Forms, where Resolve first asks any resolver set through
        /// DependencyResolver and falls back to Get only when that gives nothing, this stub always
        /// goes straight to Get.
        /// </summary>
        public static T Resolve<T>(DependencyFetchTarget fallbackFetchTarget = DependencyFetchTarget.GlobalInstance) where T : class
        {
            return Get<T>(fallbackFetchTarget);
        }

        public static T Get<T>(DependencyFetchTarget fetchTarget = DependencyFetchTarget.GlobalInstance) where T : class
        {
            lock (s_Lock)
            {
                object lc_Instance;
                if (fetchTarget == DependencyFetchTarget.GlobalInstance && s_Singletons.TryGetValue(typeof(T), out lc_Instance)) return (T)lc_Instance;
                Type lc_Type = FindImplementor(typeof(T));
                if (lc_Type == null)
                {
                    ScanAssemblies();
                    lc_Type = FindImplementor(typeof(T));
                }
                if (lc_Type == null) return null;
                lc_Instance = Activator.CreateInstance(lc_Type);
                if (fetchTarget == DependencyFetchTarget.GlobalInstance) s_Singletons[typeof(T)] = lc_Instance;
                return (T)lc_Instance;
            }
        }

        static Type FindImplementor(Type u_Target)
        {
            foreach (Type lc_Type in s_Types)
            {
                if (u_Target.IsAssignableFrom(lc_Type) && !lc_Type.IsAbstract && !lc_Type.IsInterface) return lc_Type;
            }
            return null;
        }

        static void ScanAssemblies()
        {
            foreach (Assembly lc_Assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!s_Scanned.Add(lc_Assembly) || lc_Assembly.IsDynamic) continue;
                try
                {
                    foreach (DependencyAttribute lc_Attribute in lc_Assembly.GetCustomAttributes<DependencyAttribute>())
                    {
                        if (lc_Attribute.Implementor != null && !s_Types.Contains(lc_Attribute.Implementor)) s_Types.Add(lc_Attribute.Implementor);
                    }
                }
                catch (Exception lc_Exception)
                {
                    XfTrace.Write("DependencyService: " + lc_Assembly.GetName().Name + ": " + lc_Exception.Message);
                }
            }
        }
    }

    #endregion
}
