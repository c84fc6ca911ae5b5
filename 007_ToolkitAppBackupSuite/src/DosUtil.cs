using System.Diagnostics;

namespace Toolkit.AppBackupSuite
{
	class DosUtil
	{
		/// <summary>
		/// Runs the text through a hidden cmd shell and waits for it, so the caller can rely on what
		/// the command did.
		/// </summary>
		public static void Command(string command)
		{
			Process process = new Process();
			process.StartInfo.FileName = "cmd ";
			process.StartInfo.UseShellExecute = false;
			process.StartInfo.RedirectStandardInput = true;
			process.StartInfo.RedirectStandardOutput = true;
			process.StartInfo.RedirectStandardError = true;
			process.StartInfo.CreateNoWindow = true;
			process.Start();
			// Both outputs are drained as they come, so a command that writes a lot never blocks
			// on a full pipe.
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
			process.StandardInput.WriteLine(command);
			// Sending exit lets the shell end once the command finishes instead of waiting for
			// more input.
			process.StandardInput.WriteLine("exit ");
			process.WaitForExit();
			process.Close();
		}
	}
}
