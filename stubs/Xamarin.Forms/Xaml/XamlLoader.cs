// Stands in for Xamarin.Forms.Xaml: the run-time XAML loader (finds the embedded XAML of a class by its x:Class and builds the tree by reflection).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Xaml
{
    public static class Extensions
    {
        /// <summary>Builds the XAML whose x:Class is <paramref name="callingType"/> (an embedded *.xaml resource of its assembly) onto <paramref name="view"/>.</summary>
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            // This stub finds the XAML by scanning the assembly's *.xaml resources for a matching
            // x:Class. Xamarin.Forms finds the resource through the assembly's XamlResourceId
            // attributes.
            XamlResources.Entry lc_Entry = XamlResources.Find(callingType);
            if (lc_Entry == null) throw new XamlParseException("No embedded XAML with x:Class=\"" + callingType.FullName + "\" in " + callingType.Assembly.GetName().Name);
            new XamlLoader(view, lc_Entry.ResourceName).LoadRoot(lc_Entry.Document.Root);
            return view;
        }
    }

    public class XamlParseException : Exception
    {
        /// <summary>
        /// This stub keeps only the message. The Xamarin.Forms exception also takes the element's
        /// IXmlLineInfo and carries its position.
        /// </summary>
        public XamlParseException(string message) : base(message)
        {
        }
    }

    /// <summary>The *.xaml manifest resources of an assembly, by the x:Class of their root.</summary>
    internal static class XamlResources
    {
        internal sealed class Entry
        {
            public string ResourceName;
            public XDocument Document;
        }

        static readonly ConcurrentDictionary<Assembly, Dictionary<string, Entry>> s_Cache = new ConcurrentDictionary<Assembly, Dictionary<string, Entry>>();

        internal static Entry Find(Type u_Type)
        {
            Dictionary<string, Entry> lc_Entries = s_Cache.GetOrAdd(u_Type.Assembly, Scan);
            Entry lc_Entry;
            return lc_Entries.TryGetValue(u_Type.FullName, out lc_Entry) ? lc_Entry : null;
        }

        static Dictionary<string, Entry> Scan(Assembly u_Assembly)
        {
            Dictionary<string, Entry> lc_Entries = new Dictionary<string, Entry>();
            foreach (string lc_Name in u_Assembly.GetManifestResourceNames())
            {
                if (!lc_Name.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase)) continue;
                try
                {
                    XDocument lc_Document;
                    using (Stream lc_Stream = u_Assembly.GetManifestResourceStream(lc_Name))
                    {
                        lc_Document = XDocument.Load(lc_Stream, LoadOptions.SetLineInfo);
                    }
                    XAttribute lc_Class = lc_Document.Root.Attribute(XamlLoader.X + "Class");
                    if (lc_Class == null) continue;
                    if (lc_Entries.ContainsKey(lc_Class.Value))
                    {
                        XfTrace.Write("XAML: x:Class " + lc_Class.Value + " is in " + lc_Entries[lc_Class.Value].ResourceName + " and " + lc_Name + "; the first is used");
                        continue;
                    }
                    lc_Entries[lc_Class.Value] = new Entry { ResourceName = lc_Name, Document = lc_Document };
                }
                catch (Exception lc_Exception)
                {
                    XfTrace.Write("XAML: " + lc_Name + " unreadable: " + lc_Exception.Message);
                }
            }
            return lc_Entries;
        }
    }

    internal sealed class XamlLoader
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2009/xaml";
        const string XF_URI = "http://xamarin.com/schemas/2014/forms";
        const string TOOLKIT_URI = "http://xamarin.com/schemas/2020/toolkit";
        const string DESIGN_URI = "http://xamarin.com/schemas/2014/forms/design";
        const string MC_URI = "http://schemas.openxmlformats.org/markup-compatibility/2006";

        readonly object prp_Root;
        readonly string prp_File;

        public XamlLoader(object u_Root, string u_File)
        {
            this.prp_Root = u_Root;
            this.prp_File = u_File;
        }

        #region ' Scopes and contexts '

        /// <summary>One namescope: the document, or one instance of a template.</summary>
        internal sealed class Scope
        {
            public readonly INameScope Names;
            public readonly Scope Parent;
            public readonly List<Action> Fixups = new List<Action>();

            public Scope(INameScope u_Names, Scope u_Parent)
            {
                this.Names = u_Names;
                this.Parent = u_Parent;
            }

            public object Find(string u_Name)
            {
                for (Scope lc_Scope = this; lc_Scope != null; lc_Scope = lc_Scope.Parent)
                {
                    object lc_Found = lc_Scope.Names.FindByName(u_Name);
                    if (lc_Found != null) return lc_Found;
                }
                return null;
            }

            public void RunFixups()
            {
                foreach (Action lc_Fixup in this.Fixups.ToList()) lc_Fixup();
                this.Fixups.Clear();
            }
        }

        /// <summary>The object being built, its XAML element, and the chain of objects around it (for resources and setter targets).</summary>
        internal sealed class Ctx
        {
            public Ctx Parent;
            public object Current;
            public XElement Element;
            public Scope Scope;
        }

        object FindResource(Ctx u_Ctx, string u_Key)
        {
            for (Ctx lc_Ctx = u_Ctx; lc_Ctx != null; lc_Ctx = lc_Ctx.Parent)
            {
                object lc_Value;
                ResourceDictionary lc_Resources = lc_Ctx.Current as ResourceDictionary
                    ?? (lc_Ctx.Current is Element ? ((Element)lc_Ctx.Current).LocalResources : null);
                if (lc_Resources != null && lc_Resources.TryGetValue(u_Key, out lc_Value)) return lc_Value;
            }
            object lc_Found;
            if (u_Ctx != null && u_Ctx.Current is Element && ((Element)u_Ctx.Current).TryFindResource(u_Key, out lc_Found)) return lc_Found;
            if (Application.Current != null && Application.Current.LocalResources != null && Application.Current.LocalResources.TryGetValue(u_Key, out lc_Found)) return lc_Found;
            throw new XamlParseException("StaticResource not found for key " + u_Key);
        }

        XamlServiceProvider CreateServiceProvider(Ctx u_Ctx, object u_Target, Member u_Member)
        {
            return new XamlServiceProvider
            {
                TargetObject = u_Target,
                TargetProperty = u_Member == null ? null : (object)u_Member.Bindable ?? u_Member.Clr,
                TargetValueType = u_Member == null ? null : u_Member.ValueType,
                RootObject = this.prp_Root,
                NameLookup = u_Ctx.Scope.Find,
                ResourceLookup = key => this.FindResource(u_Ctx, key),
                TypeResolver = name => this.ResolveTypeName(name, u_Ctx.Element)
            };
        }

        #endregion

        #region ' Trace '

        static readonly HashSet<string> s_Traced = new HashSet<string>();

        void Trace(XObject u_Where, string u_Message)
        {
            IXmlLineInfo lc_Line = u_Where as IXmlLineInfo;
            string lc_Text = "XAML " + this.prp_File + (lc_Line != null && lc_Line.HasLineInfo() ? "(" + lc_Line.LineNumber + ")" : "") + ": " + u_Message;
            lock (s_Traced)
            {
                if (!s_Traced.Add(this.prp_File + "|" + u_Message)) return;
            }
            XfTrace.Write(lc_Text);
        }

        #endregion

        #region ' Entry points '

        public void LoadRoot(XElement u_Element)
        {
            INameScope lc_Names = this.prp_Root is BindableObject ? NameScope.GetNameScope((BindableObject)this.prp_Root) : null;
            if (lc_Names == null)
            {
                lc_Names = new NameScope();
                if (this.prp_Root is BindableObject) NameScope.SetNameScope((BindableObject)this.prp_Root, lc_Names);
            }
            Scope lc_Scope = new Scope(lc_Names, null);
            this.Populate(this.prp_Root, u_Element, new Ctx { Scope = lc_Scope }, true);
            lc_Scope.RunFixups();
        }

        object BuildTemplateContent(XElement u_Element, Ctx u_DefinedIn)
        {
            Scope lc_Scope = new Scope(new NameScope(), u_DefinedIn.Scope);
            Ctx lc_Ctx = new Ctx { Parent = u_DefinedIn, Current = null, Element = u_DefinedIn.Element, Scope = lc_Scope };
            object lc_Content = this.Build(u_Element, lc_Ctx);
            if (lc_Content is BindableObject) NameScope.SetNameScope((BindableObject)lc_Content, lc_Scope.Names);
            if (lc_Content is ViewCell && ((ViewCell)lc_Content).View != null) NameScope.SetNameScope(((ViewCell)lc_Content).View, lc_Scope.Names);
            lc_Scope.RunFixups();
            return lc_Content;
        }

        #endregion

        #region ' Types '

        static readonly ConcurrentDictionary<string, Type> s_Types = new ConcurrentDictionary<string, Type>();
        static readonly string[] XF_NAMESPACES = { "Xamarin.Forms", "Xamarin.Forms.Shapes", "Xamarin.Forms.Xaml" };

        static IEnumerable<string> ClrNamespaces(string u_Xmlns, out string r_Assembly)
        {
            r_Assembly = null;
            if (u_Xmlns == XF_URI) return XF_NAMESPACES;
            if (u_Xmlns == X.NamespaceName) return new[] { "Xamarin.Forms.Xaml" };
            if (u_Xmlns == TOOLKIT_URI) return ToolkitNamespaces();
            string lc_Value = u_Xmlns;
            if (lc_Value.StartsWith("clr-namespace:", StringComparison.Ordinal)) lc_Value = lc_Value.Substring("clr-namespace:".Length);
            else if (lc_Value.StartsWith("using:", StringComparison.Ordinal)) lc_Value = lc_Value.Substring("using:".Length);
            else return new string[0];
            string[] lc_Parts = lc_Value.Split(';');
            foreach (string lc_Part in lc_Parts.Skip(1))
            {
                string lc_Trimmed = lc_Part.Trim();
                if (lc_Trimmed.StartsWith("assembly=", StringComparison.Ordinal)) r_Assembly = lc_Trimmed.Substring("assembly=".Length);
            }
            return new[] { lc_Parts[0].Trim() };
        }

        static IEnumerable<string> ToolkitNamespaces()
        {
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a =>
            {
                try { return a.GetExportedTypes(); }
                catch (Exception) { return new Type[0]; }
            }).Select(t => t.Namespace).Where(n => n != null && n.StartsWith("Xamarin.CommunityToolkit", StringComparison.Ordinal)).Distinct().ToList();
        }

        /// <summary>NS.Name in any loaded assembly (the XAML's assembly names are those of the real libraries, the stand-ins live elsewhere).</summary>
        static Type FindClrType(string u_FullName, string u_AssemblyHint)
        {
            return s_Types.GetOrAdd(u_FullName + "|" + u_AssemblyHint, k =>
            {
                if (u_AssemblyHint != null && !AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == u_AssemblyHint))
                {
                    try { Assembly.Load(new AssemblyName(u_AssemblyHint)); }
                    catch (Exception) { }
                }
                foreach (Assembly lc_Assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (lc_Assembly.IsDynamic) continue;
                    Type lc_Type = lc_Assembly.GetType(u_FullName, false);
                    if (lc_Type != null) return lc_Type;
                }
                return null;
            });
        }

        static Type XPrimitive(string u_Name)
        {
            switch (u_Name)
            {
                case "Double": return typeof(double);
                case "String": return typeof(string);
                case "Int32": return typeof(int);
                case "Int64": return typeof(long);
                case "Single": return typeof(float);
                case "Boolean": return typeof(bool);
                case "Decimal": return typeof(decimal);
                case "Object": return typeof(object);
                case "Char": return typeof(char);
                case "Byte": return typeof(byte);
                case "TimeSpan": return typeof(TimeSpan);
                case "DateTime": return typeof(DateTime);
                case "Uri": return typeof(Uri);
                default: return null;
            }
        }

        Type FindType(string u_Xmlns, string u_Name, Type[] u_TypeArguments)
        {
            if (u_Xmlns == X.NamespaceName)
            {
                Type lc_Primitive = XPrimitive(u_Name);
                if (lc_Primitive != null) return lc_Primitive;
            }
            string lc_Assembly;
            string lc_Suffix = u_TypeArguments != null && u_TypeArguments.Length > 0 ? "`" + u_TypeArguments.Length : "";
            foreach (string lc_Namespace in ClrNamespaces(u_Xmlns, out lc_Assembly))
            {
                Type lc_Type = FindClrType(lc_Namespace + "." + u_Name + lc_Suffix, lc_Assembly);
                if (lc_Type == null) continue;
                return lc_Suffix.Length > 0 ? lc_Type.MakeGenericType(u_TypeArguments) : lc_Type;
            }
            return null;
        }

        /// <summary>"prefix:Name" (or "Name" in the default namespace) as seen from u_Element.</summary>
        Type ResolveTypeName(string u_Name, XElement u_Element)
        {
            string lc_Name = u_Name.Trim();
            int lc_Colon = lc_Name.IndexOf(':');
            XNamespace lc_Namespace = lc_Colon < 0 ? u_Element.GetDefaultNamespace() : u_Element.GetNamespaceOfPrefix(lc_Name.Substring(0, lc_Colon));
            if (lc_Namespace == null) return null;
            return this.FindType(lc_Namespace.NamespaceName, lc_Colon < 0 ? lc_Name : lc_Name.Substring(lc_Colon + 1), null);
        }

        Type ResolveElementType(XElement u_Element)
        {
            Type[] lc_Arguments = null;
            XAttribute lc_TypeArguments = u_Element.Attribute(X + "TypeArguments");
            if (lc_TypeArguments != null)
            {
                lc_Arguments = lc_TypeArguments.Value.Split(',').Select(a => this.ResolveTypeName(a, u_Element)).ToArray();
                if (lc_Arguments.Any(a => a == null))
                {
                    this.Trace(u_Element, "type arguments '" + lc_TypeArguments.Value + "' not found");
                    return null;
                }
            }
            return this.FindType(u_Element.Name.NamespaceName, u_Element.Name.LocalName, lc_Arguments)
                ?? (lc_Arguments == null ? this.FindType(u_Element.Name.NamespaceName, u_Element.Name.LocalName + "Extension", null) : null);
        }

        #endregion

        #region ' Members '

        internal sealed class Member
        {
            public string Name;
            public BindableProperty Bindable;
            public PropertyInfo Clr;
            public MethodInfo AttachedSetter;
            public EventInfo Event;
            public Type ValueType;
        }

        static readonly ConcurrentDictionary<string, Member> s_Members = new ConcurrentDictionary<string, Member>();

        internal static BindableProperty FindBindableProperty(Type u_Owner, string u_Name)
        {
            for (Type lc_Type = u_Owner; lc_Type != null; lc_Type = lc_Type.BaseType)
            {
                FieldInfo lc_Field = lc_Type.GetField(u_Name + "Property", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly);
                if (lc_Field != null && typeof(BindableProperty).IsAssignableFrom(lc_Field.FieldType)) return (BindableProperty)lc_Field.GetValue(null);
            }
            return null;
        }

        static Member FindMember(Type u_Owner, string u_Name, bool u_Attached)
        {
            return s_Members.GetOrAdd(u_Owner.AssemblyQualifiedName + "|" + u_Name + "|" + u_Attached, k =>
            {
                Member lc_Member = new Member { Name = u_Name };
                lc_Member.Bindable = FindBindableProperty(u_Owner, u_Name);
                if (u_Attached)
                {
                    lc_Member.AttachedSetter = u_Owner.GetMethods(BindingFlags.Public | BindingFlags.Static)
                        .FirstOrDefault(m => m.Name == "Set" + u_Name && m.GetParameters().Length == 2);
                    if (lc_Member.Bindable == null && lc_Member.AttachedSetter == null) return null;
                    lc_Member.ValueType = lc_Member.Bindable != null ? lc_Member.Bindable.ReturnType : lc_Member.AttachedSetter.GetParameters()[1].ParameterType;
                    return lc_Member;
                }
                lc_Member.Clr = PathBindingExpression.FindProperty(u_Owner, u_Name);
                if (lc_Member.Bindable == null && lc_Member.Clr == null)
                {
                    lc_Member.Event = u_Owner.GetEvent(u_Name, BindingFlags.Public | BindingFlags.Instance);
                    if (lc_Member.Event == null) return null;
                }
                lc_Member.ValueType = lc_Member.Clr != null ? lc_Member.Clr.PropertyType : lc_Member.Bindable != null ? lc_Member.Bindable.ReturnType : null;
                return lc_Member;
            });
        }

        /// <summary>"Prop" on the target, or "Owner.Prop" (an attached property, or the target's own property named with its type).</summary>
        Member ResolveMember(object u_Target, XNamespace u_Namespace, string u_Name, XElement u_Element)
        {
            int lc_Dot = u_Name.LastIndexOf('.');
            if (lc_Dot < 0) return FindMember(u_Target.GetType(), u_Name, false);
            string lc_OwnerName = u_Name.Substring(0, lc_Dot);
            string lc_Property = u_Name.Substring(lc_Dot + 1);
            string lc_Xmlns = u_Namespace == XNamespace.None ? u_Element.GetDefaultNamespace().NamespaceName : u_Namespace.NamespaceName;
            Type lc_Owner = this.FindType(lc_Xmlns, lc_OwnerName, null);
            if (lc_Owner == null && u_Target.GetType().Name == lc_OwnerName) lc_Owner = u_Target.GetType();
            if (lc_Owner == null) return null;
            if (lc_Owner.IsAssignableFrom(u_Target.GetType())) return FindMember(u_Target.GetType(), lc_Property, false) ?? FindMember(lc_Owner, lc_Property, true);
            return FindMember(lc_Owner, lc_Property, true);
        }

        static string ContentPropertyName(Type u_Type)
        {
            ContentPropertyAttribute lc_Attribute = u_Type.GetCustomAttributes(typeof(ContentPropertyAttribute), true).OfType<ContentPropertyAttribute>().FirstOrDefault();
            if (lc_Attribute != null) return lc_Attribute.Name;
            foreach (object lc_Other in u_Type.GetCustomAttributes(true))
            {
                if (lc_Other.GetType().Name != "ContentPropertyAttribute") continue;
                PropertyInfo lc_Name = lc_Other.GetType().GetProperty("Name");
                if (lc_Name != null) return (string)lc_Name.GetValue(lc_Other);
            }
            return null;
        }

        #endregion

        #region ' Building elements '

        static bool IsValueLike(Type u_Type)
        {
            return u_Type.IsValueType || u_Type == typeof(string) || u_Type == typeof(Uri) || u_Type == typeof(object);
        }

        object Build(XElement u_Element, Ctx u_Parent)
        {
            if (u_Element.Name.Namespace == X && u_Element.Name.LocalName == "Null") return null;
            Type lc_Type = this.ResolveElementType(u_Element);
            if (lc_Type == null)
            {
                // An unknown element type is traced, and the element is dropped with a null
                // result. The Xamarin.Forms loader throws a XamlParseException instead.
                this.Trace(u_Element, "type " + u_Element.Name.LocalName + " (" + u_Element.Name.NamespaceName + ") not found; element skipped");
                return null;
            }
            if (IsValueLike(lc_Type) && !u_Element.HasElements && !u_Element.Attributes().Any(a => a.Name.Namespace != X && !a.IsNamespaceDeclaration))
            {
                object lc_Value = TypeConversion.FromString(u_Element.Value, lc_Type, null);
                this.RegisterName(u_Element, lc_Value, u_Parent.Scope);
                return lc_Value;
            }

            object lc_Instance;
            if (lc_Type == typeof(Style))
            {
                XAttribute lc_TargetType = u_Element.Attribute("TargetType");
                lc_Instance = new Style(lc_TargetType == null ? typeof(BindableObject) : this.ResolveTypeName(lc_TargetType.Value, u_Element) ?? typeof(BindableObject));
                if (lc_TargetType != null && ((Style)lc_Instance).TargetType == typeof(BindableObject)) this.Trace(lc_TargetType, "Style TargetType '" + lc_TargetType.Value + "' not found");
            }
            else if (lc_Type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null) == null)
            {
                lc_Instance = this.CreateWithArguments(lc_Type, u_Element);
            }
            else
            {
                lc_Instance = Activator.CreateInstance(lc_Type, true);
            }
            return this.Populate(lc_Instance, u_Element, u_Parent, false);
        }

        /// <summary>A type without a default constructor: a constructor whose parameters are named by attributes (GridItemsLayout Orientation=…).</summary>
        object CreateWithArguments(Type u_Type, XElement u_Element)
        {
            foreach (ConstructorInfo lc_Constructor in u_Type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                ParameterInfo[] lc_Parameters = lc_Constructor.GetParameters();
                List<object> lc_Arguments = new List<object>();
                foreach (ParameterInfo lc_Parameter in lc_Parameters)
                {
                    XAttribute lc_Attribute = u_Element.Attributes().FirstOrDefault(a => a.Name.Namespace == XNamespace.None && string.Equals(a.Name.LocalName, lc_Parameter.Name, StringComparison.OrdinalIgnoreCase));
                    if (lc_Attribute == null) break;
                    lc_Arguments.Add(TypeConversion.FromString(lc_Attribute.Value, lc_Parameter.ParameterType, lc_Parameter.Name));
                }
                if (lc_Arguments.Count == lc_Parameters.Length) return lc_Constructor.Invoke(lc_Arguments.ToArray());
            }
            throw new XamlParseException(u_Type.Name + " has no constructor the XAML can call");
        }

        void RegisterName(XElement u_Element, object u_Value, Scope u_Scope)
        {
            XAttribute lc_Name = u_Element.Attribute(X + "Name");
            if (lc_Name == null) return;
            u_Scope.Names.RegisterName(lc_Name.Value, u_Value);
            Element lc_Element = u_Value as Element;
            if (lc_Element != null && lc_Element.StyleId == null) lc_Element.StyleId = lc_Name.Value;
        }

        object Populate(object u_Instance, XElement u_Element, Ctx u_Parent, bool u_IsRoot)
        {
            Ctx lc_Ctx = new Ctx { Parent = u_Parent.Current == null && u_Parent.Parent == null ? null : u_Parent, Current = u_Instance, Element = u_Element, Scope = u_Parent.Scope };
            this.RegisterName(u_Element, u_Instance, lc_Ctx.Scope);

            List<XElement> lc_Content = new List<XElement>();
            List<XElement> lc_PropertyElements = new List<XElement>();
            foreach (XElement lc_Child in u_Element.Elements())
            {
                if (lc_Child.Name.LocalName.Contains('.')) lc_PropertyElements.Add(lc_Child);
                else lc_Content.Add(lc_Child);
            }

            // a template keeps its content as a factory: built again on each CreateContent()
            ElementTemplate lc_Template = u_Instance as ElementTemplate;
            if (lc_Template != null && lc_Content.Count > 0)
            {
                XElement lc_TemplateContent = lc_Content[0];
                ((IDataTemplate)lc_Template).LoadTemplate = () => this.BuildTemplateContent(lc_TemplateContent, lc_Ctx);
                lc_Content.Clear();
            }

            foreach (XAttribute lc_Attribute in OrderAttributes(u_Instance, u_Element.Attributes()))
            {
                try
                {
                    this.SetAttribute(u_Instance, lc_Attribute, lc_Ctx);
                }
                catch (Exception lc_Exception)
                {
                    // A failing attribute is only traced, and loading goes on with the next one.
                    // In Xamarin.Forms the exception ends the load.
                    this.Trace(lc_Attribute, u_Instance.GetType().Name + "." + lc_Attribute.Name.LocalName + "=\"" + lc_Attribute.Value + "\": " + Unwrap(lc_Exception).Message);
                }
            }

            foreach (XElement lc_Property in lc_PropertyElements)
            {
                try
                {
                    this.SetPropertyElement(u_Instance, lc_Property, lc_Ctx);
                }
                catch (Exception lc_Exception)
                {
                    // Failures in a property element are traced and skipped here. Xamarin.Forms
                    // lets them propagate.
                    this.Trace(lc_Property, lc_Property.Name.LocalName + ": " + Unwrap(lc_Exception).Message);
                }
            }

            if (lc_Content.Count > 0)
            {
                this.SetContent(u_Instance, lc_Content, lc_Ctx);
            }
            else if (!u_Element.HasElements && !string.IsNullOrWhiteSpace(u_Element.Value) && !(u_Instance is ElementTemplate))
            {
                string lc_Name = ContentPropertyName(u_Instance.GetType());
                Member lc_Member = lc_Name == null ? null : FindMember(u_Instance.GetType(), lc_Name, false);
                if (lc_Member != null) this.ApplyValue(u_Instance, lc_Member, u_Element.Value.Trim(), lc_Ctx, u_Element);
            }

            if (u_Instance is Setter) this.FinishSetter((Setter)u_Instance, lc_Ctx);

            IMarkupExtension lc_Extension = u_Instance as IMarkupExtension;
            if (lc_Extension != null && !u_IsRoot) return lc_Extension.ProvideValue(this.CreateServiceProvider(lc_Ctx, u_Parent.Current, null));
            return u_Instance;
        }

        static IEnumerable<XAttribute> OrderAttributes(object u_Instance, IEnumerable<XAttribute> u_Attributes)
        {
            if (u_Instance is Setter) return u_Attributes.OrderBy(a => a.Name.LocalName == "Value" ? 1 : 0);
            return u_Attributes;
        }

        static Exception Unwrap(Exception u_Exception)
        {
            while (u_Exception is TargetInvocationException && u_Exception.InnerException != null) u_Exception = u_Exception.InnerException;
            return u_Exception;
        }

        bool IsIgnorable(XNamespace u_Namespace, XElement u_Element)
        {
            if (u_Namespace == DESIGN_URI || u_Namespace == MC_URI) return true;
            for (XElement lc_Element = u_Element; lc_Element != null; lc_Element = lc_Element.Parent)
            {
                XAttribute lc_Ignorable = lc_Element.Attribute(XName.Get("Ignorable", MC_URI));
                if (lc_Ignorable == null) continue;
                foreach (string lc_Prefix in lc_Ignorable.Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    XNamespace lc_Ignored = u_Element.GetNamespaceOfPrefix(lc_Prefix);
                    if (lc_Ignored != null && lc_Ignored == u_Namespace) return true;
                }
            }
            return false;
        }

        #endregion

        #region ' Attributes and property elements '

        void SetAttribute(object u_Instance, XAttribute u_Attribute, Ctx u_Ctx)
        {
            if (u_Attribute.IsNamespaceDeclaration) return;
            XNamespace lc_Namespace = u_Attribute.Name.Namespace;
            if (lc_Namespace == X) return;
            if (this.IsIgnorable(lc_Namespace, u_Ctx.Element)) return;
            if (u_Instance is Style && u_Attribute.Name.LocalName == "TargetType" && lc_Namespace == XNamespace.None) return;

            Member lc_Member = this.ResolveMember(u_Instance, lc_Namespace, u_Attribute.Name.LocalName, u_Ctx.Element);
            if (lc_Member == null)
            {
                // An attribute that names no property, bindable property or event is skipped with
                // a trace. Xamarin.Forms throws a XamlParseException for it.
                this.Trace(u_Attribute, u_Instance.GetType().FullName + " has no '" + u_Attribute.Name.LocalName + "'; skipped");
                return;
            }
            if (lc_Member.Bindable == null && lc_Member.Clr != null && lc_Member.Clr.SetMethod == null && lc_Member.Event == null && !IsCollection(lc_Member.Clr.PropertyType)
                && u_Instance.GetType().GetConstructors().Any(c => c.GetParameters().Any(p => string.Equals(p.Name, lc_Member.Name, StringComparison.OrdinalIgnoreCase)))) return;
            object lc_Value = this.EvaluateText(u_Attribute.Value, u_Instance, lc_Member, u_Ctx);
            this.ApplyValue(u_Instance, lc_Member, lc_Value, u_Ctx, u_Attribute);
        }

        /// <summary>An attribute's text: a markup extension is evaluated, "{}" escapes, else the string stays (converted when set).</summary>
        object EvaluateText(string u_Text, object u_Target, Member u_Member, Ctx u_Ctx)
        {
            string lc_Text = u_Text;
            if (lc_Text.StartsWith("{}", StringComparison.Ordinal)) return lc_Text.Substring(2);
            if (!lc_Text.TrimStart().StartsWith("{", StringComparison.Ordinal)) return lc_Text;
            int lc_Position = lc_Text.IndexOf('{');
            MarkupNode lc_Node = MarkupNode.Parse(lc_Text, ref lc_Position);
            return this.EvaluateMarkup(lc_Node, u_Target, u_Member, u_Ctx);
        }

        void SetPropertyElement(object u_Instance, XElement u_Element, Ctx u_Ctx)
        {
            Member lc_Member = this.ResolveMember(u_Instance, u_Element.Name.Namespace, u_Element.Name.LocalName, u_Ctx.Element);
            if (lc_Member == null)
            {
                this.Trace(u_Element, u_Instance.GetType().FullName + " has no '" + u_Element.Name.LocalName + "'; skipped");
                return;
            }
            List<XElement> lc_Children = u_Element.Elements().ToList();
            if (lc_Children.Count == 0)
            {
                if (!string.IsNullOrWhiteSpace(u_Element.Value)) this.ApplyValue(u_Instance, lc_Member, u_Element.Value.Trim(), u_Ctx, u_Element);
                return;
            }
            this.AssignChildren(u_Instance, lc_Member, lc_Children, u_Ctx);
        }

        void SetContent(object u_Instance, List<XElement> u_Children, Ctx u_Ctx)
        {
            ResourceDictionary lc_Dictionary = u_Instance as ResourceDictionary;
            if (lc_Dictionary != null)
            {
                foreach (XElement lc_Child in u_Children) this.BuildInto(lc_Child, u_Ctx, v => AddToDictionary(lc_Dictionary, lc_Child, v));
                return;
            }
            Type lc_Type = u_Instance.GetType();
            string lc_Name = ContentPropertyName(lc_Type);
            Member lc_Member = lc_Name != null ? FindMember(lc_Type, lc_Name, false) : null;
            if (lc_Member == null && !IsCollection(lc_Type))
            {
                lc_Member = FindMember(lc_Type, "Content", false) ?? FindMember(lc_Type, "Children", false);
            }
            if (lc_Member != null)
            {
                this.AssignChildren(u_Instance, lc_Member, u_Children, u_Ctx);
                return;
            }
            if (IsCollection(lc_Type))
            {
                foreach (XElement lc_Child in u_Children) this.BuildInto(lc_Child, u_Ctx, v => AddToCollection(u_Instance, v));
                return;
            }
            // Content that the type cannot take is traced and dropped. Xamarin.Forms reports this
            // as a XamlParseException.
            this.Trace(u_Children[0], lc_Type.FullName + " takes no content; " + u_Children.Count + " element(s) skipped");
        }

        void BuildInto(XElement u_Child, Ctx u_Ctx, Action<object> u_Add)
        {
            try
            {
                object lc_Value = this.Build(u_Child, u_Ctx);
                if (lc_Value != null || u_Child.Name == X + "Null") u_Add(lc_Value);
            }
            catch (Exception lc_Exception)
            {
                this.Trace(u_Child, u_Child.Name.LocalName + ": " + Unwrap(lc_Exception).Message);
            }
        }

        /// <summary>Children for one property: a single value that fits is set, else the children go into the property's collection.</summary>
        void AssignChildren(object u_Instance, Member u_Member, List<XElement> u_Children, Ctx u_Ctx)
        {
            Type lc_ValueType = u_Member.ValueType ?? typeof(object);
            if (u_Children.Count == 1)
            {
                object lc_Single = null;
                bool lc_Built = false;
                try
                {
                    lc_Single = this.Build(u_Children[0], u_Ctx);
                    lc_Built = true;
                }
                catch (Exception lc_Exception)
                {
                    this.Trace(u_Children[0], u_Children[0].Name.LocalName + ": " + Unwrap(lc_Exception).Message);
                }
                if (!lc_Built || (lc_Single == null && u_Children[0].Name != X + "Null")) return;
                bool lc_Fits = lc_Single == null || lc_ValueType.IsInstanceOfType(lc_Single) || !IsCollection(lc_ValueType)
                    || (lc_Single.GetType().IsGenericType && (lc_Single.GetType().GetGenericTypeDefinition() == typeof(OnIdiom<>) || lc_Single.GetType().GetGenericTypeDefinition() == typeof(OnPlatform<>)));
                if (lc_Fits)
                {
                    this.ApplyValue(u_Instance, u_Member, lc_Single, u_Ctx, u_Children[0]);
                    return;
                }
                this.AddToMember(u_Instance, u_Member, u_Children[0], lc_Single, u_Ctx);
                return;
            }
            foreach (XElement lc_Child in u_Children)
            {
                this.BuildInto(lc_Child, u_Ctx, v => this.AddToMember(u_Instance, u_Member, lc_Child, v, u_Ctx));
            }
        }

        static bool IsCollection(Type u_Type)
        {
            return typeof(IList).IsAssignableFrom(u_Type) || typeof(IDictionary).IsAssignableFrom(u_Type) || typeof(ResourceDictionary).IsAssignableFrom(u_Type)
                || u_Type.GetInterfaces().Concat(u_Type.IsInterface ? new[] { u_Type } : new Type[0]).Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICollection<>));
        }

        object GetMemberValue(object u_Instance, Member u_Member)
        {
            if (u_Member.Bindable != null && u_Instance is BindableObject) return ((BindableObject)u_Instance).GetValue(u_Member.Bindable);
            if (u_Member.Clr != null && u_Member.Clr.GetMethod != null) return u_Member.Clr.GetValue(u_Instance);
            return null;
        }

        void AddToMember(object u_Instance, Member u_Member, XElement u_Child, object u_Value, Ctx u_Ctx)
        {
            object lc_Collection = this.GetMemberValue(u_Instance, u_Member);
            if (lc_Collection == null && u_Member.ValueType != null && !u_Member.ValueType.IsAbstract && !u_Member.ValueType.IsInterface)
            {
                lc_Collection = Activator.CreateInstance(u_Member.ValueType);
                this.ApplyValue(u_Instance, u_Member, lc_Collection, u_Ctx, u_Child);
            }
            if (lc_Collection is ResourceDictionary) AddToDictionary((ResourceDictionary)lc_Collection, u_Child, u_Value);
            else if (lc_Collection != null) AddToCollection(lc_Collection, u_Value);
            else this.Trace(u_Child, u_Instance.GetType().Name + "." + u_Member.Name + " is not a collection; " + u_Child.Name.LocalName + " skipped");
        }

        static void AddToDictionary(ResourceDictionary u_Dictionary, XElement u_Child, object u_Value)
        {
            XAttribute lc_Key = u_Child.Attribute(X + "Key");
            if (lc_Key != null) u_Dictionary[lc_Key.Value] = u_Value;
            else if (u_Value is ResourceDictionary) u_Dictionary.MergedDictionaries.Add((ResourceDictionary)u_Value);
            else if (u_Value is Style) u_Dictionary[((Style)u_Value).TargetType.FullName] = u_Value;
            else throw new XamlParseException("Resources need an x:Key: " + u_Child.Name.LocalName);
        }

        static void AddToCollection(object u_Collection, object u_Value)
        {
            IList lc_List = u_Collection as IList;
            if (lc_List != null)
            {
                lc_List.Add(u_Value);
                return;
            }
            MethodInfo lc_Add = u_Collection.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == "Add" && m.GetParameters().Length == 1 && (u_Value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(u_Value)));
            if (lc_Add == null)
            {
                foreach (Type lc_Interface in u_Collection.GetType().GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICollection<>)))
                {
                    if (u_Value == null || lc_Interface.GetGenericArguments()[0].IsInstanceOfType(u_Value)) lc_Add = lc_Interface.GetMethod("Add");
                }
            }
            if (lc_Add == null) throw new XamlParseException("cannot add " + (u_Value == null ? "null" : u_Value.GetType().Name) + " to " + u_Collection.GetType().Name);
            lc_Add.Invoke(u_Collection, new[] { u_Value });
        }

        #endregion

        #region ' Values '

        void ApplyValue(object u_Target, Member u_Member, object u_Value, Ctx u_Ctx, XObject u_Where)
        {
            if (u_Member.Event != null)
            {
                this.WireEvent(u_Target, u_Member.Event, u_Value as string, u_Where);
                return;
            }
            if (u_Value is DeferredSource)
            {
                DeferredSource lc_Deferred = (DeferredSource)u_Value;
                u_Ctx.Scope.Fixups.Add(() =>
                {
                    object lc_Found = lc_Deferred.Resolve();
                    // An x:Reference that is still unresolved when the fixups run is only traced
                    // here. Xamarin.Forms throws as soon as the reference cannot be found.
                    if (lc_Found == null) this.Trace(u_Where, "x:Reference not found for " + u_Member.Name);
                    else this.ApplyValue(u_Target, u_Member, lc_Found, u_Ctx, u_Where);
                });
                return;
            }

            BindableObject lc_Bindable = u_Target as BindableObject;
            Type lc_ValueType = u_Member.ValueType ?? typeof(object);
            if (u_Value is BindingBase && lc_ValueType != typeof(BindingBase) && !(lc_ValueType == typeof(object) && u_Member.Bindable == null))
            {
                if (u_Member.Bindable != null && lc_Bindable != null)
                {
                    lc_Bindable.SetBinding(u_Member.Bindable, (BindingBase)u_Value);
                    return;
                }
                if (u_Value is AppThemeBinding)
                {
                    u_Value = ((AppThemeBinding)u_Value).GetValue();
                }
                else
                {
                    this.Trace(u_Where, u_Target.GetType().Name + "." + u_Member.Name + " is not bindable; binding skipped");
                    return;
                }
            }
            if (u_Value is DynamicResourceValue && lc_ValueType != typeof(object))
            {
                if (u_Member.Bindable != null && u_Target is Element)
                {
                    ((Element)u_Target).SetDynamicResource(u_Member.Bindable, ((DynamicResourceValue)u_Value).Key);
                    return;
                }
                u_Value = this.FindResource(u_Ctx, ((DynamicResourceValue)u_Value).Key);
            }

            object lc_Converted = u_Value is string ? this.ConvertString((string)u_Value, lc_ValueType, u_Member, u_Ctx) : u_Value;
            if (lc_Converted is DeferredSource)
            {
                this.ApplyValue(u_Target, u_Member, lc_Converted, u_Ctx, u_Where);
                return;
            }
            if (!(u_Value is string))
            {
                object lc_Result;
                if (!TypeConversion.TryConvert(lc_Converted, lc_ValueType, out lc_Result)) throw new XamlParseException("cannot convert " + u_Value + " to " + lc_ValueType.Name);
                lc_Converted = lc_Result;
            }

            if (u_Member.Bindable != null && lc_Bindable != null && !u_Member.Bindable.IsReadOnly)
            {
                lc_Bindable.SetValue(u_Member.Bindable, lc_Converted);
            }
            else if (u_Member.AttachedSetter != null)
            {
                u_Member.AttachedSetter.Invoke(null, new[] { u_Target, lc_Converted });
            }
            else if (u_Member.Clr != null && u_Member.Clr.SetMethod != null)
            {
                u_Member.Clr.SetValue(u_Target, lc_Converted);
            }
            else if (u_Member.Clr != null && lc_Converted is IEnumerable && !(lc_Converted is string) && u_Member.Clr.GetValue(u_Target) != null)
            {
                object lc_Collection = u_Member.Clr.GetValue(u_Target);
                foreach (object lc_Item in ((IEnumerable)lc_Converted).Cast<object>().ToList()) AddToCollection(lc_Collection, lc_Item);
            }
            else
            {
                // A value that cannot be assigned is traced and skipped. Xamarin.Forms throws a
                // XamlParseException instead.
                this.Trace(u_Where, u_Target.GetType().Name + "." + u_Member.Name + " cannot be set here; skipped");
            }
        }

        object ConvertString(string u_Text, Type u_Type, Member u_Member, Ctx u_Ctx)
        {
            if (u_Type == typeof(Type)) return this.ResolveTypeName(u_Text, u_Ctx.Element) ?? throw new XamlParseException("type '" + u_Text + "' not found");
            if (u_Type == typeof(BindableProperty)) return this.ResolveSetterProperty(u_Text, u_Ctx);
            if (u_Type == typeof(IList<string>) || u_Type == typeof(IEnumerable<string>)) return u_Text.Split(',').Select(s => s.Trim()).ToList();
            if (typeof(VisualElement).IsAssignableFrom(u_Type))
            {
                object lc_Named = u_Ctx.Scope.Find(u_Text.Trim());
                if (lc_Named != null) return lc_Named;
                Scope lc_Scope = u_Ctx.Scope;
                string lc_Name = u_Text.Trim();
                return new DeferredSource { Resolve = () => lc_Scope.Find(lc_Name) };
            }
            return TypeConversion.FromString(u_Text, u_Type, u_Member == null ? null : u_Member.Name);
        }

        void WireEvent(object u_Target, EventInfo u_Event, string u_Handler, XObject u_Where)
        {
            MethodInfo lc_Method = null;
            for (Type lc_Type = this.prp_Root.GetType(); lc_Type != null && lc_Method == null; lc_Type = lc_Type.BaseType)
            {
                lc_Method = lc_Type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == u_Handler && m.GetParameters().Length == 2);
            }
            if (lc_Method == null)
            {
                this.Trace(u_Where, "event handler '" + u_Handler + "' for " + u_Target.GetType().Name + "." + u_Event.Name + " not found in " + this.prp_Root.GetType().Name + "; skipped");
                return;
            }
            Delegate lc_Delegate = Delegate.CreateDelegate(u_Event.EventHandlerType, this.prp_Root, lc_Method, false);
            if (lc_Delegate == null)
            {
                this.Trace(u_Where, "event handler '" + u_Handler + "' does not fit " + u_Event.EventHandlerType.Name + "; skipped");
                return;
            }
            u_Event.AddEventHandler(u_Target, lc_Delegate);
        }

        #endregion

        #region ' Setters '

        /// <summary>The type a Setter's Property is looked up on: TargetName's element, the Style's TargetType or the element that holds the visual states.</summary>
        Type SetterTargetType(Ctx u_Ctx)
        {
            Setter lc_Setter = u_Ctx.Current as Setter;
            if (lc_Setter != null && !string.IsNullOrEmpty(lc_Setter.TargetName))
            {
                object lc_Named = u_Ctx.Scope.Find(lc_Setter.TargetName);
                if (lc_Named != null) return lc_Named.GetType();
            }
            for (Ctx lc_Ctx = u_Ctx.Parent; lc_Ctx != null; lc_Ctx = lc_Ctx.Parent)
            {
                if (lc_Ctx.Current is Style) return ((Style)lc_Ctx.Current).TargetType;
                if (lc_Ctx.Current is VisualState && ((VisualState)lc_Ctx.Current).TargetType != null) return ((VisualState)lc_Ctx.Current).TargetType;
                if (lc_Ctx.Current is VisualStateGroup && ((VisualStateGroup)lc_Ctx.Current).TargetType != null) return ((VisualStateGroup)lc_Ctx.Current).TargetType;
                if (lc_Ctx.Current is VisualElement) return lc_Ctx.Current.GetType();
            }
            return typeof(VisualElement);
        }

        BindableProperty ResolveSetterProperty(string u_Text, Ctx u_Ctx)
        {
            string lc_Name = u_Text.Trim();
            Type lc_Owner = this.SetterTargetType(u_Ctx);
            int lc_Dot = lc_Name.LastIndexOf('.');
            if (lc_Dot >= 0)
            {
                Type lc_Named = this.ResolveTypeName(lc_Name.Substring(0, lc_Dot), u_Ctx.Element);
                if (lc_Named != null) lc_Owner = lc_Named;
                lc_Name = lc_Name.Substring(lc_Dot + 1);
            }
            BindableProperty lc_Property = FindBindableProperty(lc_Owner, lc_Name);
            if (lc_Property == null) throw new XamlParseException(lc_Owner.Name + " has no bindable property '" + lc_Name + "'");
            return lc_Property;
        }

        /// <summary>A Setter's string Value becomes a value of its property's type.</summary>
        void FinishSetter(Setter u_Setter, Ctx u_Ctx)
        {
            string lc_Text = u_Setter.Value as string;
            if (lc_Text == null || u_Setter.Property == null || u_Setter.Property.ReturnType == typeof(string) || u_Setter.Property.ReturnType == typeof(object)) return;
            try
            {
                u_Setter.Value = this.ConvertString(lc_Text, u_Setter.Property.ReturnType, null, u_Ctx);
            }
            catch (Exception lc_Exception)
            {
                this.Trace(u_Ctx.Element, "Setter " + u_Setter.Property.PropertyName + "=\"" + lc_Text + "\": " + Unwrap(lc_Exception).Message);
            }
        }

        #endregion

        #region ' Markup extensions '

        internal sealed class MarkupNode
        {
            public string Name;
            public readonly List<object> Positional = new List<object>();
            public readonly List<KeyValuePair<string, object>> Named = new List<KeyValuePair<string, object>>();

            /// <summary>{Name arg, Key=Value, Key={Nested …}} — values are strings or nested nodes.</summary>
            public static MarkupNode Parse(string u_Text, ref int r_Position)
            {
                MarkupNode lc_Node = new MarkupNode();
                r_Position++;
                SkipSpaces(u_Text, ref r_Position);
                int lc_Start = r_Position;
                while (r_Position < u_Text.Length && !char.IsWhiteSpace(u_Text[r_Position]) && u_Text[r_Position] != '}' && u_Text[r_Position] != ',') r_Position++;
                lc_Node.Name = u_Text.Substring(lc_Start, r_Position - lc_Start);
                while (r_Position < u_Text.Length)
                {
                    SkipSpaces(u_Text, ref r_Position);
                    if (r_Position >= u_Text.Length) break;
                    char lc_Char = u_Text[r_Position];
                    if (lc_Char == '}') { r_Position++; break; }
                    if (lc_Char == ',') { r_Position++; continue; }
                    string lc_Key = null;
                    int lc_Scan = r_Position;
                    while (lc_Scan < u_Text.Length && u_Text[lc_Scan] != '=' && u_Text[lc_Scan] != ',' && u_Text[lc_Scan] != '}' && u_Text[lc_Scan] != '{' && u_Text[lc_Scan] != '\'' && u_Text[lc_Scan] != '"') lc_Scan++;
                    if (lc_Scan < u_Text.Length && u_Text[lc_Scan] == '=')
                    {
                        lc_Key = u_Text.Substring(r_Position, lc_Scan - r_Position).Trim();
                        r_Position = lc_Scan + 1;
                        SkipSpaces(u_Text, ref r_Position);
                    }
                    object lc_Value = ParseValue(u_Text, ref r_Position);
                    if (lc_Key == null) lc_Node.Positional.Add(lc_Value);
                    else lc_Node.Named.Add(new KeyValuePair<string, object>(lc_Key, lc_Value));
                }
                return lc_Node;
            }

            static object ParseValue(string u_Text, ref int r_Position)
            {
                if (r_Position >= u_Text.Length) return "";
                char lc_Char = u_Text[r_Position];
                if (lc_Char == '{') return Parse(u_Text, ref r_Position);
                if (lc_Char == '\'' || lc_Char == '"')
                {
                    int lc_End = u_Text.IndexOf(lc_Char, r_Position + 1);
                    if (lc_End < 0) lc_End = u_Text.Length;
                    string lc_Quoted = u_Text.Substring(r_Position + 1, lc_End - r_Position - 1);
                    r_Position = Math.Min(u_Text.Length, lc_End + 1);
                    return lc_Quoted;
                }
                StringBuilder lc_Value = new StringBuilder();
                while (r_Position < u_Text.Length && u_Text[r_Position] != ',' && u_Text[r_Position] != '}')
                {
                    if (u_Text[r_Position] == '\\' && r_Position + 1 < u_Text.Length) r_Position++;
                    lc_Value.Append(u_Text[r_Position]);
                    r_Position++;
                }
                return lc_Value.ToString().Trim();
            }

            static void SkipSpaces(string u_Text, ref int r_Position)
            {
                while (r_Position < u_Text.Length && char.IsWhiteSpace(u_Text[r_Position])) r_Position++;
            }
        }

        Type ResolveExtensionType(string u_Name, XElement u_Element)
        {
            int lc_Colon = u_Name.IndexOf(':');
            XNamespace lc_Namespace = lc_Colon < 0 ? u_Element.GetDefaultNamespace() : u_Element.GetNamespaceOfPrefix(u_Name.Substring(0, lc_Colon));
            if (lc_Namespace == null) return null;
            string lc_Local = lc_Colon < 0 ? u_Name : u_Name.Substring(lc_Colon + 1);
            foreach (string lc_Candidate in new[] { lc_Local + "Extension", lc_Local })
            {
                Type lc_Type = this.FindType(lc_Namespace.NamespaceName, lc_Candidate, null);
                if (lc_Type != null && typeof(IMarkupExtension).IsAssignableFrom(lc_Type)) return lc_Type;
            }
            return null;
        }

        object EvaluateMarkup(MarkupNode u_Node, object u_Target, Member u_Member, Ctx u_Ctx)
        {
            Type lc_Type = this.ResolveExtensionType(u_Node.Name, u_Ctx.Element);
            if (lc_Type == null) throw new XamlParseException("markup extension {" + u_Node.Name + "} not found");
            object lc_Extension = Activator.CreateInstance(lc_Type);
            if (u_Node.Positional.Count > 0)
            {
                string lc_Content = ContentPropertyName(lc_Type);
                if (lc_Content == null) throw new XamlParseException("{" + u_Node.Name + "} takes no positional argument");
                this.SetExtensionProperty(lc_Extension, lc_Content, u_Node.Positional[0], u_Ctx);
            }
            foreach (KeyValuePair<string, object> lc_Pair in u_Node.Named) this.SetExtensionProperty(lc_Extension, lc_Pair.Key, lc_Pair.Value, u_Ctx);
            return ((IMarkupExtension)lc_Extension).ProvideValue(this.CreateServiceProvider(u_Ctx, u_Target, u_Member));
        }

        void SetExtensionProperty(object u_Extension, string u_Name, object u_Raw, Ctx u_Ctx)
        {
            PropertyInfo lc_Property = PathBindingExpression.FindProperty(u_Extension.GetType(), u_Name);
            if (lc_Property == null || lc_Property.SetMethod == null) throw new XamlParseException("{" + u_Extension.GetType().Name + "} has no '" + u_Name + "'");
            Member lc_Member = new Member { Name = u_Name, Clr = lc_Property, ValueType = lc_Property.PropertyType };
            object lc_Value = u_Raw is MarkupNode ? this.EvaluateMarkup((MarkupNode)u_Raw, u_Extension, lc_Member, u_Ctx) : u_Raw;
            if (lc_Value is string && lc_Property.PropertyType != typeof(object)) lc_Value = this.ConvertString((string)lc_Value, lc_Property.PropertyType, lc_Member, u_Ctx);
            lc_Property.SetValue(u_Extension, lc_Value);
        }

        #endregion
    }
}
