// Stands in for the Xamarin.Forms XAML build step (XamlG): gives each XAML class (x:Class) its x:Name fields and InitializeComponent().
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Text;

namespace Xamarin.Forms.Generator
{
    [Generator(LanguageNames.CSharp)]
    public sealed class XamlGenerator : IIncrementalGenerator
    {
        #region ' Constants '

        private const string CONST_XamarinFormsUri = "http://xamarin.com/schemas/2014/forms";
        private const string CONST_ToolkitUri = "http://xamarin.com/schemas/2020/toolkit";
        private const string CONST_DesignUri = "http://xamarin.com/schemas/2014/forms/design";
        private const string CONST_MarkupCompatibilityUri = "http://schemas.openxmlformats.org/markup-compatibility/2006";
        private const string CONST_Xaml2009Uri = "http://schemas.microsoft.com/winfx/2009/xaml";
        private const string CONST_Xaml2006Uri = "http://schemas.microsoft.com/winfx/2006/xaml";
        private const string CONST_ClrNamespace = "clr-namespace:";

        // x:Name below these elements belongs to a template, style or visual state, not to the page
        private static readonly HashSet<string> CONST_ScopeElements = new HashSet<string> { "DataTemplate", "ControlTemplate", "Style", "Setter", "VisualStateGroup", "VisualStateGroupList" };

        private static readonly DiagnosticDescriptor CONST_UnreadableXaml = new DiagnosticDescriptor("XFG0001", "XAML file cannot be read", "{0}", "XamlG", DiagnosticSeverity.Warning, true);
        private static readonly DiagnosticDescriptor CONST_UnknownType = new DiagnosticDescriptor("XFG0002", "Type of x:Name not found", "Type '{0}' of x:Name '{1}' cannot be resolved; no field is generated", "XamlG", DiagnosticSeverity.Warning, true);
        private static readonly DiagnosticDescriptor CONST_DuplicateClass = new DiagnosticDescriptor("XFG0003", "x:Class in two XAML files", "x:Class '{0}' is already generated from {1}; this file is skipped", "XamlG", DiagnosticSeverity.Warning, true);

        #endregion

        #region ' Model '

        private sealed class cls_XamlType
        {
            public string Uri;
            public string Name;
            public string Text;
            public List<cls_XamlType> Arguments = new List<cls_XamlType>();
        }

        private sealed class cls_XamlField
        {
            public string Name;
            public cls_XamlType Type;
            public LinePosition Position;
        }

        private sealed class cls_XamlFile
        {
            public string Path;
            public string ClassName;
            public string Error;
            public LinePosition Position;
            public List<cls_XamlField> Fields = new List<cls_XamlField>();
        }

        #endregion

        #region ' Pipeline '

        public void Initialize(IncrementalGeneratorInitializationContext u_Context)
        {
            IncrementalValuesProvider<cls_XamlFile> lc_Files = u_Context.AdditionalTextsProvider
                .Where(u_File => u_File.Path.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase))
                .Select((u_File, u_Cancel) => ReadXaml(u_File, u_Cancel))
                .Where(u_File => u_File != null);

            u_Context.RegisterSourceOutput(lc_Files.Collect().Combine(u_Context.CompilationProvider), (u_Output, u_Input) => Generate(u_Output, u_Input.Left, u_Input.Right));
        }

        #endregion

        #region ' Reading the XAML '

        private static cls_XamlFile ReadXaml(AdditionalText u_File, CancellationToken u_Cancel)
        {
            cls_XamlFile lc_File = new cls_XamlFile { Path = u_File.Path };
            XDocument lc_Document;
            try
            {
                lc_Document = XDocument.Parse(u_File.GetText(u_Cancel)?.ToString() ?? string.Empty, LoadOptions.SetLineInfo);
            }
            catch (XmlException e)
            {
                lc_File.Error = e.Message;
                lc_File.Position = new LinePosition(Math.Max(e.LineNumber - 1, 0), Math.Max(e.LinePosition - 1, 0));
                return lc_File;
            }

            XElement lc_Root = lc_Document.Root;
            lc_File.ClassName = (string)(lc_Root.Attribute(XName.Get("Class", CONST_Xaml2009Uri)) ?? lc_Root.Attribute(XName.Get("Class", CONST_Xaml2006Uri)));
            if (string.IsNullOrWhiteSpace(lc_File.ClassName))
                return null;
            lc_File.ClassName = lc_File.ClassName.Trim();

            // mc:Ignorable="d" – design-time elements are not part of the page
            HashSet<string> lc_Ignorable = new HashSet<string> { CONST_DesignUri, CONST_MarkupCompatibilityUri };
            foreach (string ls_Prefix in ((string)lc_Root.Attribute(XName.Get("Ignorable", CONST_MarkupCompatibilityUri)) ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                XNamespace lc_Namespace = lc_Root.GetNamespaceOfPrefix(ls_Prefix);
                if (lc_Namespace != null)
                    lc_Ignorable.Add(lc_Namespace.NamespaceName);
            }

            HashSet<string> lc_Names = new HashSet<string>();
            foreach (XElement lc_Element in lc_Root.DescendantsAndSelf())
            {
                string ls_Name = (string)(lc_Element.Attribute(XName.Get("Name", CONST_Xaml2009Uri)) ?? lc_Element.Attribute(XName.Get("Name", CONST_Xaml2006Uri)));
                if (string.IsNullOrWhiteSpace(ls_Name) || lc_Element.Name.LocalName.Contains("."))
                    continue;
                if (lc_Element.AncestorsAndSelf().Any(u_Element => lc_Ignorable.Contains(u_Element.Name.NamespaceName)))
                    continue;
                if (lc_Element.Ancestors().Any(u_Element => CONST_ScopeElements.Contains(u_Element.Name.LocalName) || u_Element.Name.LocalName.EndsWith(".VisualStateGroups", StringComparison.Ordinal)))
                    continue;
                // OnPlatform / OnIdiom give a value, not an element of the name scope
                if (lc_Element.Name.NamespaceName == CONST_XamarinFormsUri && (lc_Element.Name.LocalName == "OnPlatform" || lc_Element.Name.LocalName == "OnIdiom"))
                    continue;

                cls_XamlType lc_Type = new cls_XamlType { Uri = lc_Element.Name.NamespaceName, Name = lc_Element.Name.LocalName, Text = lc_Element.Name.LocalName };
                string ls_Prefix = lc_Element.GetPrefixOfNamespace(lc_Element.Name.Namespace);
                if (!string.IsNullOrEmpty(ls_Prefix))
                    lc_Type.Text = ls_Prefix + ":" + lc_Type.Name;

                string ls_Arguments = (string)(lc_Element.Attribute(XName.Get("TypeArguments", CONST_Xaml2009Uri)) ?? lc_Element.Attribute(XName.Get("TypeArguments", CONST_Xaml2006Uri)));
                foreach (string ls_Argument in (ls_Arguments ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] lc_Parts = ls_Argument.Trim().Split(':');
                    XNamespace lc_Namespace = lc_Parts.Length > 1 ? lc_Element.GetNamespaceOfPrefix(lc_Parts[0]) : lc_Element.GetDefaultNamespace();
                    lc_Type.Arguments.Add(new cls_XamlType { Uri = lc_Namespace?.NamespaceName ?? string.Empty, Name = lc_Parts[lc_Parts.Length - 1], Text = ls_Argument.Trim() });
                }
                if (lc_Type.Arguments.Count > 0)
                    lc_Type.Text += "(" + string.Join(", ", lc_Type.Arguments.Select(u_Argument => u_Argument.Text)) + ")";

                if (!lc_Names.Add(ls_Name.Trim()))
                    continue;

                IXmlLineInfo lc_Line = lc_Element;
                lc_File.Fields.Add(new cls_XamlField { Name = ls_Name.Trim(), Type = lc_Type, Position = new LinePosition(Math.Max(lc_Line.LineNumber - 1, 0), Math.Max(lc_Line.LinePosition - 1, 0)) });
            }
            return lc_File;
        }

        #endregion

        #region ' Resolving the types '

        private static IEnumerable<string> CandidateNamespaces(Compilation u_Compilation, string u_Uri)
        {
            if (u_Uri == CONST_XamarinFormsUri)
                return new[] { "Xamarin.Forms", "Xamarin.Forms.Shapes" };
            if (u_Uri == CONST_Xaml2009Uri || u_Uri == CONST_Xaml2006Uri)
                return new[] { "System" };
            if (u_Uri.StartsWith(CONST_ClrNamespace, StringComparison.Ordinal))
                return new[] { u_Uri.Substring(CONST_ClrNamespace.Length).Split(';')[0].Trim() };
            if (u_Uri == CONST_ToolkitUri)
            {
                // the toolkit URI covers every Xamarin.CommunityToolkit.* namespace
                List<string> lc_Namespaces = new List<string>();
                INamespaceSymbol lc_Toolkit = u_Compilation.GlobalNamespace.GetNamespaceMembers().FirstOrDefault(u_Namespace => u_Namespace.Name == "Xamarin")?.GetNamespaceMembers().FirstOrDefault(u_Namespace => u_Namespace.Name == "CommunityToolkit");
                Stack<INamespaceSymbol> lc_Open = new Stack<INamespaceSymbol>();
                if (lc_Toolkit != null)
                    lc_Open.Push(lc_Toolkit);
                while (lc_Open.Count > 0)
                {
                    INamespaceSymbol lc_Namespace = lc_Open.Pop();
                    lc_Namespaces.Add(lc_Namespace.ToDisplayString());
                    foreach (INamespaceSymbol lc_Child in lc_Namespace.GetNamespaceMembers())
                        lc_Open.Push(lc_Child);
                }
                return lc_Namespaces;
            }
            return Enumerable.Empty<string>();
        }

        private static ITypeSymbol ResolveType(Compilation u_Compilation, cls_XamlType u_Type)
        {
            ITypeSymbol[] lc_Arguments = u_Type.Arguments.Select(u_Argument => ResolveType(u_Compilation, u_Argument)).ToArray();
            if (lc_Arguments.Any(u_Argument => u_Argument == null))
                return null;

            string ls_MetadataName = lc_Arguments.Length == 0 ? u_Type.Name : u_Type.Name + "`" + lc_Arguments.Length;
            INamedTypeSymbol lc_Type = CandidateNamespaces(u_Compilation, u_Type.Uri)
                .Select(u_Namespace => u_Compilation.GetTypeByMetadataName(u_Namespace + "." + ls_MetadataName))
                .FirstOrDefault(u_Found => u_Found != null);
            if (lc_Type == null || lc_Arguments.Length == 0)
                return lc_Type;
            return lc_Type.Construct(lc_Arguments);
        }

        #endregion

        #region ' Generating the partial classes '

        private static void Generate(SourceProductionContext u_Output, ImmutableArray<cls_XamlFile> u_Files, Compilation u_Compilation)
        {
            Dictionary<string, string> lc_Generated = new Dictionary<string, string>();
            foreach (cls_XamlFile lc_File in u_Files)
            {
                u_Output.CancellationToken.ThrowIfCancellationRequested();
                if (lc_File.Error != null)
                {
                    u_Output.ReportDiagnostic(Diagnostic.Create(CONST_UnreadableXaml, At(lc_File.Path, lc_File.Position), lc_File.Error));
                    continue;
                }
                if (lc_Generated.TryGetValue(lc_File.ClassName, out string ls_Other))
                {
                    u_Output.ReportDiagnostic(Diagnostic.Create(CONST_DuplicateClass, At(lc_File.Path, new LinePosition(0, 0)), lc_File.ClassName, ls_Other));
                    continue;
                }
                lc_Generated.Add(lc_File.ClassName, lc_File.Path);

                // the compilation given to the generator holds the code-behind only, not this generator's output
                INamedTypeSymbol lc_Class = u_Compilation.Assembly.GetTypeByMetadataName(lc_File.ClassName);
                int li_Dot = lc_File.ClassName.LastIndexOf('.');
                string ls_Namespace = li_Dot < 0 ? null : lc_File.ClassName.Substring(0, li_Dot);
                string ls_Class = lc_File.ClassName.Substring(li_Dot + 1);

                List<KeyValuePair<string, string>> lc_Fields = new List<KeyValuePair<string, string>>();
                foreach (cls_XamlField lc_Field in lc_File.Fields)
                {
                    if (lc_Class != null && !lc_Class.GetMembers(lc_Field.Name).IsEmpty)
                        continue;
                    ITypeSymbol lc_Type = ResolveType(u_Compilation, lc_Field.Type);
                    if (lc_Type == null)
                    {
                        u_Output.ReportDiagnostic(Diagnostic.Create(CONST_UnknownType, At(lc_File.Path, lc_Field.Position), lc_Field.Type.Text, lc_Field.Name));
                        continue;
                    }
                    lc_Fields.Add(new KeyValuePair<string, string>(lc_Field.Name, lc_Type.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat)));
                }
                bool lb_Initialize = lc_Class == null || !lc_Class.GetMembers("InitializeComponent").OfType<IMethodSymbol>().Any(u_Method => u_Method.Parameters.IsEmpty);
                if (lc_Fields.Count == 0 && !lb_Initialize)
                    continue;

                StringBuilder lc_Source = new StringBuilder();
                lc_Source.AppendLine("// <auto-generated/>");
                lc_Source.AppendLine("// Generated by the stand-in of the Xamarin.Forms XAML build step (XamlG) from " + System.IO.Path.GetFileName(lc_File.Path));
                lc_Source.AppendLine("#nullable disable");
                lc_Source.AppendLine();
                string ls_Indent = ls_Namespace == null ? string.Empty : "    ";
                if (ls_Namespace != null)
                    lc_Source.AppendLine("namespace " + ls_Namespace).AppendLine("{");
                lc_Source.AppendLine(ls_Indent + "partial class " + ls_Class).AppendLine(ls_Indent + "{");
                foreach (KeyValuePair<string, string> lc_Field in lc_Fields)
                    lc_Source.AppendLine(ls_Indent + "    private " + lc_Field.Value + " " + lc_Field.Key + ";");
                if (lb_Initialize)
                {
                    if (lc_Fields.Count > 0)
                        lc_Source.AppendLine();
                    lc_Source.AppendLine(ls_Indent + "    private void InitializeComponent()").AppendLine(ls_Indent + "    {");
                    lc_Source.AppendLine(ls_Indent + "        global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(" + ls_Class + "));");
                    foreach (KeyValuePair<string, string> lc_Field in lc_Fields)
                        lc_Source.AppendLine(ls_Indent + "        " + lc_Field.Key + " = global::Xamarin.Forms.NameScopeExtensions.FindByName<" + lc_Field.Value + ">(this, \"" + lc_Field.Key + "\");");
                    lc_Source.AppendLine(ls_Indent + "    }");
                }
                lc_Source.AppendLine(ls_Indent + "}");
                if (ls_Namespace != null)
                    lc_Source.AppendLine("}");

                u_Output.AddSource(lc_File.ClassName + ".xaml.g.cs", SourceText.From(lc_Source.ToString(), Encoding.UTF8));
            }
        }

        private static Location At(string u_Path, LinePosition u_Position)
        {
            return Location.Create(u_Path, new TextSpan(0, 0), new LinePositionSpan(u_Position, u_Position));
        }

        #endregion
    }
}
