namespace Toolkit.AppBackupSuite.T4
{
	using System;
	using Toolkit.Suite.Utility;
	
	/// <summary>
	/// Class to produce the template output
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "10.0.0.0")]
	public class BatFile : BatFileBase
	{
		public virtual string TransformText() {
			this.Write("subst r: \"");
			// TempPath and SlnName come from the shared T4Global.Parm, which must be set before
			// TransformText runs or the value is missing or stale.
			this.Write(this.ToStringHelper.ToStringWithCulture( Toolkit.Suite.Utility.T4Global.Parm.TempPath ));
			// The del step clears zips left in the solution's folder on r: before NAnt runs
			// Save.build.
			this.Write("\"\r\ndel r:");
			// The leading backslash is joined to the name so a null SlnName throws in
			// ToStringWithCulture instead of writing a bare drive root.
			this.Write(this.ToStringHelper.ToStringWithCulture( "\\" + Toolkit.Suite.Utility.T4Global.Parm.SlnName ));
			this.Write("\\*.zip\r\nnant -buildfile:Save.build\r\n\r\n\r\n\r\n");
			return this.GenerationEnvironment.ToString();
		}
	}
		#region Base class
		/// <summary>
		/// Base class for this transformation
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "10.0.0.0")]
		public class BatFileBase
		{
			#region Private Fields
			private global::System.Text.StringBuilder generationEnvironmentField;
			private global::System.Collections.Generic.List<int> indentLengthsField;
			private global::System.CodeDom.Compiler.CompilerErrorCollection errorsField;
			private string currentIndentField = "";
			private bool endsWithNewline;
			private string sessionField;
			#endregion
			#region Public Properties
			/// <summary>
			/// The string builder that generation-time code is using to assemble generated output
			/// </summary>
			public System.Text.StringBuilder GenerationEnvironment
			{
				get
				{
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
			/// <summary>
			/// A list of the lengths of each indent that was added with PushIndent
			/// </summary>
			private System.Collections.Generic.List<int> indentLengths
			{
				get
				{
					if ((this.indentLengthsField == null))
					{
						this.indentLengthsField = new global::System.Collections.Generic.List<int>();
					}
					return this.indentLengthsField;
				}
			}
			/// <summary>
			/// Gets the current indent we use when adding lines to the output
			/// </summary>
			public string CurrentIndent
			{
				get
				{
					return this.currentIndentField;
				}
			}
			/// <summary>
			/// Current transformation session
			/// </summary>
			public virtual string Session
			{
				get
				{
					return this.sessionField;
				}
				set
				{
					this.sessionField = value;
				}
			}
			/// <summary>
			/// Gets the current indent length
			/// </summary>
			private int CurrentIndentLength
			{
				get
				{
					return this.indentLengths[(this.indentLengths.Count - 1)];
				}
			}
			#endregion
			#region Public Methods
			/// <summary>
			/// Write text directly into the generated output
			/// </summary>
			public void Write(string textToAppend)
			{
				// Null and empty text is dropped here, so it never triggers the pending indent.
				if (string.IsNullOrEmpty(textToAppend))
				{
					return;
				}
				// If we're starting off, or if the previous text ended with a newline,
				// we have to append the current indent first.
				if (((this.GenerationEnvironment.Length == 0) 
							|| this.endsWithNewline))
				{
					this.GenerationEnvironment.Append(this.currentIndentField);
					this.endsWithNewline = false;
				}
				// Check if the current text ends with a newline
				if (textToAppend.EndsWith(global::System.Environment.NewLine, global::System.StringComparison.CurrentCulture))
				{
					this.endsWithNewline = true;
				}
				// This is an optimization. If the current indent is "", then we don't have to do any
				// of the more complex stuff further down.
				if ((this.currentIndentField.Length == 0))
				{
					this.GenerationEnvironment.Append(textToAppend);
					return;
				}
				// Everywhere there is a newline in the text, add an indent after it
				textToAppend = textToAppend.Replace(global::System.Environment.NewLine, (global::System.Environment.NewLine + this.currentIndentField));
				// If the text ends with a newline, then we should strip off the indent added at the very end
				// because the appropriate indent will be added when the next time Write() is called
				if (this.endsWithNewline)
				{
					// The Replace also indented after the final newline; trimming that indent's
					// length leaves it for the next Write, e.g. indent "  " and "a\r\n" become
					// "a\r\n  ", then "a\r\n".
					this.GenerationEnvironment.Append(textToAppend, 0, (textToAppend.Length - this.currentIndentField.Length));
				}
				else
				{
					this.GenerationEnvironment.Append(textToAppend);
				}
			}
			/// <summary>
			/// Write text directly into the generated output
			/// </summary>
			public void WriteLine(string textToAppend)
			{
				this.Write(textToAppend);
				this.GenerationEnvironment.AppendLine();
				// AppendLine bypasses Write, so the flag is set by hand to indent the next line.
				this.endsWithNewline = true;
			}
			/// <summary>
			/// Write formatted text directly into the generated output
			/// </summary>
			public void Write(string format, params object[] args)
			{
				this.Write(string.Format(global::System.Globalization.CultureInfo.CurrentCulture, format, args));
			}
			/// <summary>
			/// Write formatted text directly into the generated output
			/// </summary>
			public void WriteLine(string format, params object[] args)
			{
				this.WriteLine(string.Format(global::System.Globalization.CultureInfo.CurrentCulture, format, args));
			}
			#endregion
			#region ToString Helpers
			/// <summary>
			/// Utility class to produce culture-oriented representation of an object as a string.
			/// </summary>
			public class ToStringInstanceHelper
			{
				private System.IFormatProvider formatProviderField  = global::System.Globalization.CultureInfo.InvariantCulture;
				/// <summary>
				/// Gets or sets format provider to be used by ToStringWithCulture method.
				/// </summary>
				public System.IFormatProvider FormatProvider
				{
					get
					{
						return this.formatProviderField ;
					}
					set
					{
						// A null provider is ignored, keeping the previous one.
						if ((value != null))
						{
							this.formatProviderField  = value;
						}
					}
				}
				/// <summary>
				/// This is called from the compile/run appdomain to convert objects within an expression block to a string
				/// </summary>
				public string ToStringWithCulture(object objectToConvert)
				{
					// A null expression value throws rather than printing an empty string.
					if ((objectToConvert == null))
					{
						throw new global::System.ArgumentNullException("objectToConvert");
					}
					System.Type t = objectToConvert.GetType();
					// Types with ToString(IFormatProvider) get the invariant culture by default,
					// so numbers and dates render the same on every machine; others fall back to
					// plain ToString.
					System.Reflection.MethodInfo method = t.GetMethod("ToString", new System.Type[] {
								typeof(System.IFormatProvider)});
					if ((method == null))
					{
						return objectToConvert.ToString();
					}
					else
					{
						return ((string)(method.Invoke(objectToConvert, new object[] {
									this.formatProviderField })));
					}
				}
			}
			private ToStringInstanceHelper toStringHelperField = new ToStringInstanceHelper();
			/// <summary>
			/// Helper to produce culture-oriented representation of an object as a string
			/// </summary>
			public ToStringInstanceHelper ToStringHelper
			{
				get
				{
					return this.toStringHelperField;
				}
			}
			#endregion
		}
		#endregion
}
