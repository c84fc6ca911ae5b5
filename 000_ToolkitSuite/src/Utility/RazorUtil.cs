/*
 * Renders a Razor template file to text. RazorFileParse has the Razor engine turn the file into C#
 * source for a class derived from RazorTemplateBase, compiles that source in memory, creates one
 * instance, hands it the model dictionary and runs Execute. The generated Execute calls Write,
 * WriteLiteral and WriteAttribute, which all append to the instance's own buffer, and ToString
 * returns what was gathered. Each call parses and compiles afresh, loading a new in-memory
 * assembly.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web.Razor;
using Microsoft.CSharp;

namespace Toolkit.Suite.Utility
{
    /// <summary>
    /// The base of the classes Razor generates from the suites' templates: the template reads
    /// its values from Model and writes its text into the output.
    /// </summary>
    public abstract class RazorTemplateBase
    {
        /// <summary>
        /// Holds the whole output and is never cleared, so running Execute twice on one instance
        /// would write the text twice.
        /// </summary>
        private readonly StringBuilder fOutput = new StringBuilder();

        public Dictionary<string, string> Model { get; set; }

        public abstract void Execute();

        public void Write(object value)
        {
            fOutput.Append(value);
        }

        public void WriteLiteral(string text)
        {
            fOutput.Append(text);
        }

        /// <summary>
        /// An attribute whose value holds code: its prefix, each part's prefix and value, its
        /// suffix, as written.
        /// </summary>
        public void WriteAttribute(string name, Tuple<string, int> prefix, Tuple<string, int> suffix, params object[] values)
        {
            fOutput.Append(prefix.Item1);
            // Each value is a pair of position-tagged pairs, the part's prefix and then its value;
            // the positions are dropped and both strings are appended as they are, without
            // encoding.
            foreach (dynamic value in values)
            {
                fOutput.Append(value.Item1.Item1).Append(value.Item2.Item1);
            }
            fOutput.Append(suffix.Item1);
        }

        public override string ToString()
        {
            return fOutput.ToString();
        }
    }

    public static class RazorUtil
    {
        private const string NAMESPACE = "Toolkit.Suite.Razor";
        private const string CLASS_NAME = "Template";

        /// <summary>
        /// Renders the Razor template file with the dictionary as its Model.
        /// </summary>
        public static string RazorFileParse(string fileName, Dictionary<string, string> model)
        {
            RazorEngineHost host = new RazorEngineHost(new CSharpRazorCodeLanguage())
            {
                DefaultBaseClass = typeof(RazorTemplateBase).FullName,
                DefaultNamespace = NAMESPACE,
                DefaultClassName = CLASS_NAME
            };
            // Lets template code use System types without qualifying them.
            host.NamespaceImports.Add("System");
            GeneratorResults generated;
            using (TextReader reader = File.OpenText(fileName))
            {
                generated = new RazorTemplateEngine(host).GenerateCode(reader);
            }
            if (!generated.Success)
            {
                // Only the first parser error is reported, after the file name.
                throw new InvalidOperationException(string.Format("{0}: {1}", fileName, generated.ParserErrors[0]));
            }
            // The generated class needs the assembly that defines RazorTemplateBase, found through
            // its Location.
            CompilerParameters parameters = new CompilerParameters(new[] { "System.dll", "System.Core.dll", typeof(RazorTemplateBase).Assembly.Location })
            {
                GenerateInMemory = true
            };
            CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromDom(parameters, generated.GeneratedCode);
            if (compiled.Errors.HasErrors)
            {
                throw new InvalidOperationException(string.Format("{0}: {1}", fileName, compiled.Errors[0]));
            }
            // The full name must match the namespace and class name given to the host, here
            // Toolkit.Suite.Razor.Template.
            RazorTemplateBase template = (RazorTemplateBase)compiled.CompiledAssembly.CreateInstance(NAMESPACE + "." + CLASS_NAME);
            template.Model = model;
            template.Execute();
            return template.ToString();
        }
    }
}
