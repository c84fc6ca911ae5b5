namespace Toolkit.AppBackupSuite.T4
{
    using System;
    
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 "CopyFileBat.tt"
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "10.0.0.0")]
    public class CopyFileBat : CopyFileBatBase
    {
#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            this.Write("copy /y ");
            
            #line 2 "CopyFileBat.tt"
            // Parm is written as the source folder. A null Parm makes ToStringWithCulture throw,
            // so it must be set before TransformText runs.
            this.Write(this.ToStringHelper.ToStringWithCulture(Toolkit.Suite.Utility.T4Global.Parm));
            
            #line default
            #line hidden
            // The backslash joins the folder to the wildcard, so Parm should not end in a
            // backslash. With Parm "D:\out" the output is "copy /y D:\out\*.zip", and /y
            // overwrites existing copies without asking.
            this.Write("\\*.zip");
            // Output is appended to GenerationEnvironment and never cleared, so a second call on
            // the same instance repeats the command.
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
    public class CopyFileBatBase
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
                // The builder is created lazily on first use. A null assigned through the setter
                // is replaced by a new empty builder on the next read.
                if ((this.generationEnvironmentField == null))
                {
                    this.generationEnvironmentField = new global::System.Text.StringBuilder();
                }
                return this.generationEnvironmentField;
            }
            set
            {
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
                if (iConvertibleType.IsAssignableFrom(type))
                {
                    // IConvertible values such as numbers and dates are formatted with the
                    // invariant culture, so the same text is produced on every machine.
                    return ((System.IConvertible)(objectToConvert)).ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                // This looks for a public ToString(IFormatProvider)-shaped overload. The parameter
                // type searched for is IConvertible, so only a method declared with that exact
                // parameter type matches.
                System.Reflection.MethodInfo methInfo = type.GetMethod("ToString", new System.Type[] {
                            iConvertibleType});
                if ((methInfo != null))
                {
                    return ((string)(methInfo.Invoke(objectToConvert, new object[] {
                                System.Globalization.CultureInfo.InvariantCulture})));
                }
                // Without either overload, the object's own ToString is used, and its result
                // depends on that type.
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
