namespace Toolkit.AppSuite.T4
{
	using System;
	using System.CodeDom.Compiler;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Reflection;
	using System.Text;

	/// <summary>
	/// Base class for the template output
	/// </summary>
	[GeneratedCode("Microsoft.VisualStudio.TextTemplating", "10.0.0.0")]
	public class ApplicationXmlTk4Base
	{
		private StringBuilder generationEnvironmentField;
		private CompilerErrorCollection errorsField;
		private List<int> indentLengthsField;
		private string currentIndentField = "";
		private bool endsWithNewline;
		private IDictionary<string, object> sessionField;
		private ToStringInstanceHelper toStringHelperField = new ToStringInstanceHelper();

		/// <summary>
		/// The string builder that generation-time code is using to assemble generated output
		/// </summary>
		protected StringBuilder GenerationEnvironment
		{
			get
			{
				if (this.generationEnvironmentField == null)
				{
					this.generationEnvironmentField = new StringBuilder();
				}

				return this.generationEnvironmentField;
			}

			set
			{
				this.generationEnvironmentField = value;
			}
		}

		/// <summary>
		/// The error collection for the generation process
		/// </summary>
		public CompilerErrorCollection Errors
		{
			get
			{
				if (this.errorsField == null)
				{
					this.errorsField = new CompilerErrorCollection();
				}

				return this.errorsField;
			}
		}

		/// <summary>
		/// A list of the lengths of each indent that was added with PushIndent
		/// </summary>
		private List<int> indentLengths
		{
			get
			{
				if (this.indentLengthsField == null)
				{
					this.indentLengthsField = new List<int>();
				}

				return this.indentLengthsField;
			}
		}

		/// <summary>
		/// Gets the current indent we use when adding lines to the output
		/// </summary>
		public string CurrentIndent
		{
			get { return this.currentIndentField; }
		}

		/// <summary>
		/// Current transformation session
		/// </summary>
		public virtual IDictionary<string, object> Session
		{
			get { return this.sessionField; }
			set { this.sessionField = value; }
		}

		/// <summary>
		/// Helper to produce culture-oriented representation of an object as a string
		/// </summary>
		public ToStringInstanceHelper ToStringHelper
		{
			get { return this.toStringHelperField; }
		}

		/// <summary>
		/// Write text directly into the generated output
		/// </summary>
		public void Write(string textToAppend)
		{
			if (string.IsNullOrEmpty(textToAppend))
			{
				return;
			}

			if (this.GenerationEnvironment.Length == 0 || this.endsWithNewline)
			{
				this.GenerationEnvironment.Append(this.currentIndentField);
				this.endsWithNewline = false;
			}

			if (textToAppend.EndsWith(Environment.NewLine, StringComparison.CurrentCulture))
			{
				this.endsWithNewline = true;
			}

			if (this.currentIndentField.Length == 0)
			{
				this.GenerationEnvironment.Append(textToAppend);
				return;
			}

			textToAppend = textToAppend.Replace(Environment.NewLine, Environment.NewLine + this.currentIndentField);
			if (this.endsWithNewline)
			{
				this.GenerationEnvironment.Append(textToAppend, 0, textToAppend.Length - this.currentIndentField.Length);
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
			this.endsWithNewline = true;
		}

		/// <summary>
		/// Write formatted text directly into the generated output
		/// </summary>
		public void Write(string format, params object[] args)
		{
			this.Write(string.Format(CultureInfo.CurrentCulture, format, args));
		}

		/// <summary>
		/// Write formatted text directly into the generated output
		/// </summary>
		public void WriteLine(string format, params object[] args)
		{
			this.WriteLine(string.Format(CultureInfo.CurrentCulture, format, args));
		}

		/// <summary>
		/// Raise an error
		/// </summary>
		public void Error(string message)
		{
			CompilerError error = new CompilerError();
			error.ErrorText = message;
			this.Errors.Add(error);
		}

		/// <summary>
		/// Raise a warning
		/// </summary>
		public void Warning(string message)
		{
			CompilerError error = new CompilerError();
			error.ErrorText = message;
			error.IsWarning = true;
			this.Errors.Add(error);
		}

		/// <summary>
		/// Increase the indent
		/// </summary>
		public void PushIndent(string indent)
		{
			if (indent == null)
			{
				throw new ArgumentNullException("indent");
			}

			this.currentIndentField = this.currentIndentField + indent;
			this.indentLengths.Add(indent.Length);
		}

		/// <summary>
		/// Remove the last indent that was added with PushIndent
		/// </summary>
		public string PopIndent()
		{
			string returnValue = "";
			if (this.indentLengths.Count > 0)
			{
				int indentLength = this.indentLengths[this.indentLengths.Count - 1];
				this.indentLengths.RemoveAt(this.indentLengths.Count - 1);
				if (indentLength > 0)
				{
					returnValue = this.currentIndentField.Substring(this.currentIndentField.Length - indentLength);
					this.currentIndentField = this.currentIndentField.Remove(this.currentIndentField.Length - indentLength);
				}
			}

			return returnValue;
		}

		/// <summary>
		/// Remove any indentation
		/// </summary>
		public void ClearIndent()
		{
			this.indentLengths.Clear();
			this.currentIndentField = "";
		}

		/// <summary>
		/// Utility class to produce culture-oriented representation of an object as a string.
		/// </summary>
		public class ToStringInstanceHelper
		{
			private IFormatProvider formatProviderField = CultureInfo.InvariantCulture;

			/// <summary>
			/// Gets or sets format provider to be used by ToStringWithCulture method.
			/// </summary>
			public IFormatProvider FormatProvider
			{
				get
				{
					return this.formatProviderField;
				}

				set
				{
					if (value != null)
					{
						this.formatProviderField = value;
					}
				}
			}

			/// <summary>
			/// This is called from the compile/run appdomain to convert objects within an expression block to a string
			/// </summary>
			public string ToStringWithCulture(object objectToConvert)
			{
				if (objectToConvert == null)
				{
					throw new ArgumentNullException("objectToConvert");
				}

				Type type = objectToConvert.GetType();
				MethodInfo method = type.GetMethod("ToString", new Type[] { typeof(IFormatProvider) });
				if (method == null)
				{
					return objectToConvert.ToString();
				}

				return (string)method.Invoke(objectToConvert, new object[] { this.formatProviderField });
			}
		}
	}
}
