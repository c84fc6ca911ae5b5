/*
 * Builds the text of a NAnt build file from Toolkit.Suite.Utility.T4Global.Parm, read through
 * dynamic so its members are bound only at run time. TransformText writes a "run" target that
 * first calls "deploy", then adds one nant call per project; the "deploy" target follows. All text
 * goes through Write into the lazily created StringBuilder held by the base class, and each
 * inserted value passes through SecurityElement.Escape and then ToStringWithCulture. TransformText
 * never clears that builder, so a second call on the same instance returns the earlier output
 * followed by the new one.
 */
namespace Toolkit.AppBackupSuite.T4
{
    using System;
    
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 "SaveBuild.tt"
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "10.0.0.0")]
    public class SaveBuild : SaveBuildBase
    {
#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            
            #line 2 "SaveBuild.tt"
 // Must be enumerable at run time, and each item must expose SubDirectory and ProjectName, or the
 // runtime binder throws when the loop reaches them.
 dynamic proj=Toolkit.Suite.Utility.T4Global.Parm.Projects;
            
            #line default
            #line hidden
            
            #line 3 "SaveBuild.tt"
 // A null SlnName comes back null from SecurityElement.Escape, and ToStringWithCulture then throws
 // ArgumentNullException.
 dynamic sln=Toolkit.Suite.Utility.T4Global.Parm.SlnName;
            
            #line default
            #line hidden
            this.Write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<project name=\"Simple\" default=\"run\" xmlns:s=\"http" +
                    "://schemas.microsoft.com/developer/msbuild/2003\">\r\n  <property name=\"sln\" value=\"");
            
            #line 6 "SaveBuild.tt"
            // Names go into attribute values escaped, so quotes, ampersands or angle brackets in
            // them keep the XML valid.
            this.Write(this.ToStringHelper.ToStringWithCulture(global::System.Security.SecurityElement.Escape(sln)));
            
            #line default
            #line hidden
            // Inside "run", deploy is called before any per-project build is listed.
            this.Write("\" />\r\n  <target name=\"run\">\r\n    <call target=\"deploy\"/>\r\n  ");
            
            #line 8 "SaveBuild.tt"
// Each project yields one nant element; an empty collection leaves the "run" target with only the
// deploy call.
foreach(var p in  proj) {
            
            #line default
            #line hidden
            this.Write("  <nant buildfile=\"");
            
            #line 9 "SaveBuild.tt"
            // The sub-build file is found at SubDirectory/Project.build. For example, a
            // SubDirectory of "Web" gives "Web/Project.build".
            this.Write(this.ToStringHelper.ToStringWithCulture(global::System.Security.SecurityElement.Escape(p.SubDirectory)));
            
            #line default
            #line hidden
            this.Write("/Project.build\">\r\n      <properties>\r\n        <property name=\"project\" value=\"");
            
            #line 11 "SaveBuild.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(global::System.Security.SecurityElement.Escape(p.ProjectName)));
            
            #line default
            #line hidden
            // ${sln} is written literally. NAnt resolves it to the top-level sln property, which
            // passes the solution name to each sub-build.
            this.Write("\"/>\r\n        <property name=\"sln\" value=\"${sln}\"/>\r\n      </properties>\r\n    </nant" +
                    ">\r\n  ");
            
            #line 14 "SaveBuild.tt"
}
            
            #line default
            #line hidden
            // The deploy target first deletes any old _Deploy.zip. It then zips _Deploy without
            // bin, Temp, .svn and .scc files, copies the archive over any copy in r:\ under the
            // solution's folder, and deletes the local zip.
            this.Write("</target>\r\n  <target name=\"deploy\">\r\n    <delete file=\"_Deploy.zip\"/>\r\n    <zip zipfi" +
                    "le=\"_Deploy.zip\">\r\n      <fileset basedir=\"_Deploy\">\r\n        <include name=\"**.*" +
                    "\"/>\r\n        <exclude name=\"bin/**.*\"/>\r\n        <exclude name=\"Temp/**.*\"/>\r\n" +
                    "        <exclude name=\".svn/**.*\"/>\r\n        <exclude name=\"**.scc\"/>\r\n      </fi" +
                    "leset>\r\n    </zip>\r\n    <copy todir=\"r:\\${sln}\" overwrite=\"true\">\r\n      <fileset b" +
                    "asedir=\".\">\r\n        <include name=\"_Deploy.zip\"/>\r\n      </fileset>\r\n    </copy>\r" +
                    "\n    <delete file=\"_Deploy.zip\"/>\r\n  </target>\r\n</project>");
            return this.GenerationEnvironment.ToString();
        }
    }
    
    #line default
    #line hidden
    #region Base class
    /// <summary>
    /// Base class for this transformation
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "10.0.0.0")]
    public class SaveBuildBase
    {
        #region Fields
        private global::System.Text.StringBuilder generationEnvironmentField;
        
        #endregion
        #region Properties
        /// <summary>
        /// The string builder that generation-time code is using to assemble generated output
        /// </summary>
        protected System.Text.StringBuilder GenerationEnvironment
        {
            get
            {
                // The builder is created on first use, so Write works without any setup step.
                if ((this.generationEnvironmentField == null))
                {
                    this.generationEnvironmentField = new global::System.Text.StringBuilder();
                }
                return this.generationEnvironmentField;
            }
            set
            {
                // Assigning a new builder redirects all later Write calls to it. This is also the
                // only way to start from empty.
                this.generationEnvironmentField = value;
            }
        }
        #endregion
        /// <summary>
        /// Write text directly into the generated output
        /// </summary>
        public void Write(string textToAppend)
        {
            this.GenerationEnvironment.Append(textToAppend);
        }
        
        #region ToString Helpers
        /// <summary>
        /// Utility class to produce culture-oriented representation of an object as a string.
        /// </summary>
        public class ToStringInstanceHelper
        {
            /// <summary>
            /// Produces culture-oriented representation of an object as a string. This method retains the invariant value.
            /// </summary>
            /// <param name="objectToConvert">The object to convert to a string.</param>
            public string ToStringWithCulture(object objectToConvert)
            {
                if ((objectToConvert == null))
                {
                    throw new System.ArgumentNullException("objectToConvert");
                }
                System.Type type = objectToConvert.GetType();
                System.Type iConvertibleType = typeof(System.IConvertible);
                // Strings are IConvertible, so the escaped values above always take this branch
                // and come back unchanged. Numbers render with invariant formatting, for example
                // 1.5 as "1.5" under any current culture.
                if (iConvertibleType.IsAssignableFrom(type))
                {
                    return ((System.IConvertible)(objectToConvert)).ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                // This looks up a ToString overload whose single parameter is typed IConvertible
                // and calls it with the invariant culture.
                System.Reflection.MethodInfo methInfo = type.GetMethod("ToString", new System.Type[] {
                            iConvertibleType});
                if ((methInfo != null))
                {
                    return ((string)(methInfo.Invoke(objectToConvert, new object[] {
                                System.Globalization.CultureInfo.InvariantCulture})));
                }
                // When neither path applies, the result is the object's ordinary ToString.
                return objectToConvert.ToString();
            }
        }
        
        /// <summary>
        /// Helper to produce culture-oriented representation of an object as a string
        /// </summary>
        public ToStringInstanceHelper ToStringHelper = new ToStringInstanceHelper();
        #endregion
    }
    #endregion
}
