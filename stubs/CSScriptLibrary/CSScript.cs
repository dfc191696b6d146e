// Stand-in for CS-Script (CSScriptLibrary), which no registry serves: the members the take batch
// processor calls, compiling C# scripts in memory with Roslyn (Microsoft.CodeAnalysis.CSharp) and loading
// them into the running process. It reads the script directives `//css_ref <assembly>` and
// `//css_co /platform:<x86|x64|anycpu>`.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;

namespace CSScriptLibrary
{
    /// <summary>
    /// Which assemblies of the running process a script is compiled against.
    /// </summary>
    public enum DomainAssemblies
    {
        /// <summary>Every loaded assembly that has a file.</summary>
        AllStatic
    }

    public static class CSScript
    {
        /// <summary>
        /// A new evaluator, referencing the runtime's framework assemblies.
        /// </summary>
        public static Evaluator Evaluator
        {
            get { return new Evaluator(); }
        }

        /// <summary>
        /// Compiles a script file against the process's assemblies and those it names, and loads it.
        /// </summary>
        public static Assembly Load(string scriptFile, string assemblyFile, bool debugBuild)
        {
            string code = File.ReadAllText(scriptFile);
            Evaluator evaluator = new Evaluator().ReferenceDomainAssemblies(DomainAssemblies.AllStatic).ReferenceAssembliesFromCode(code);
            return evaluator.CompileCode(code, Path.GetFileNameWithoutExtension(scriptFile), assemblyFile, debugBuild);
        }
    }

    public class Evaluator
    {
        private readonly HashSet<string> mReferences = new HashSet<string>(
            Directory.GetFiles(Path.GetDirectoryName(typeof(object).Assembly.Location), "*.dll")
                .Where(f => Path.GetFileName(f).StartsWith("System.") || Path.GetFileName(f) == "netstandard.dll"),
            StringComparer.OrdinalIgnoreCase);

        public Evaluator ReferenceDomainAssemblies(DomainAssemblies assemblies)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                if (!assembly.IsDynamic && assembly.Location.Length > 0)
                    mReferences.Add(assembly.Location);
            return this;
        }

        /// <summary>
        /// References the assemblies named by the code's `//css_ref` directives and those named like the
        /// namespaces of its using directives, where they can be loaded.
        /// </summary>
        public Evaluator ReferenceAssembliesFromCode(string code)
        {
            foreach (Match match in Regex.Matches(code, @"^\s*(?://css_ref(?:erence)?\s+(?<name>\S+?)(?:\.dll)?\s*;?|using\s+(?<name>[\w.]+)\s*;)\s*$", RegexOptions.Multiline))
            {
                string name = match.Groups["name"].Value;
                try
                {
                    Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name) ?? Assembly.Load(new AssemblyName(name));
                    if (assembly.Location.Length > 0)
                        mReferences.Add(assembly.Location);
                }
                catch (Exception e) when (e is FileNotFoundException || e is FileLoadException || e is BadImageFormatException)
                {
                    // a namespace without an assembly of its name
                }
            }
            return this;
        }

        /// <summary>
        /// Compiles and loads the code and returns a new instance of its first class that implements T.
        /// </summary>
        public T LoadCode<T>(string code) where T : class
        {
            Assembly assembly = CompileCode(code, "script", null, false);
            Type type = assembly.GetTypes().FirstOrDefault(t => t.IsClass && !t.IsAbstract && typeof(T).IsAssignableFrom(t));
            if (type == null)
                throw new InvalidOperationException(string.Format("The script has no class implementing {0}.", typeof(T).Name));
            return (T)Activator.CreateInstance(type);
        }

        internal Assembly CompileCode(string code, string name, string assemblyFile, bool debugBuild)
        {
            Platform platform = Platform.AnyCpu;
            Match option = Regex.Match(code, @"^\s*//css_co\s.*/platform:(\w+)", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            if (option.Success)
                platform = (Platform)Enum.Parse(typeof(Platform), option.Groups[1].Value, true);

            CSharpCompilation compilation = CSharpCompilation.Create(name + "." + Guid.NewGuid().ToString("N"),
                new[] { CSharpSyntaxTree.ParseText(code) },
                mReferences.Select(r => MetadataReference.CreateFromFile(r)),
                new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary, platform: platform,
                    optimizationLevel: debugBuild ? OptimizationLevel.Debug : OptimizationLevel.Release));

            using (MemoryStream image = new MemoryStream())
            {
                var result = compilation.Emit(image);
                if (!result.Success)
                    throw new InvalidOperationException(string.Join(Environment.NewLine,
                        result.Diagnostics.Where(d => d.Severity == DiagnosticSeverity.Error)));
                if (assemblyFile != null)
                    File.WriteAllBytes(assemblyFile, image.ToArray());
                return Assembly.Load(image.ToArray());
            }
        }
    }

    /// <summary>
    /// Creates objects of the types of a loaded script assembly.
    /// </summary>
    public class AsmHelper
    {
        private readonly Assembly mAssembly;

        public AsmHelper(Assembly assembly)
        {
            mAssembly = assembly;
        }

        /// <summary>
        /// A new instance of the type of that full or short name.
        /// </summary>
        public object CreateObject(string typeName)
        {
            Type type = mAssembly.GetTypes().FirstOrDefault(t => t.FullName == typeName || t.Name == typeName);
            if (type == null)
                throw new TypeLoadException(string.Format("Type {0} not found in the script.", typeName));
            return Activator.CreateInstance(type);
        }
    }
}
