/*
 * Runs the Windows pnputil tool to add and install the matching driver INF files from this
 * program's own folder. It then saves pnputil's console output, followed by its exit code, to a
 * timestamped log in the temp folder, and returns that exit code as this program's own.
 */
using System; 
using System.Diagnostics;
using System.IO; 

namespace RegisterDrivers
{
	class Program
	{
		static int Main(string[] args)
		{
			string baseDirectory = AppContext.BaseDirectory;
			string pnpPath = Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\pnputil.exe";
			ProcessStartInfo startInfo = new ProcessStartInfo(pnpPath);

			startInfo.UseShellExecute = false;
			startInfo.RedirectStandardOutput = true;
			startInfo.Arguments = "-i -a \"" + baseDirectory + "DORROMEX-HeartStation_*.inf\"";
			startInfo.WindowStyle = ProcessWindowStyle.Hidden;
			startInfo.CreateNoWindow = true;

			int result = 0;
			using (Process exeProcess = Process.Start(startInfo))
			{
				// Reads all output before WaitForExit, because waiting first could block if the
				// redirected output pipe fills.
				string output = exeProcess.StandardOutput.ReadToEnd();
				exeProcess.WaitForExit();

				result = exeProcess.ExitCode;

				string logFile = Path.GetTempPath() + "\\RegisterDriver-" + String.Format("{0:yyyy-MM-dd_hh-mm-ss}", DateTime.Now) + ".log";
				File.WriteAllText(logFile, output);
				File.AppendAllText(logFile, String.Format("Process Result = {0}", result));
			}
			return result;
		}
	}
}
