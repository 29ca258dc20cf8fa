/*
 * Creates or empties a log file in the application's base directory when constructed, then reopens
 * that file for appending on each write. WriteEntry adds the current date and time in front of the
 * text, while AppendLine writes the text as given. Each write opens, flushes and closes its own
 * writer, so no handle stays open between calls.
 */
using System;
using System.IO;
using System.Windows.Forms;

///////////////////////////////////////////////////////////////////////////////////////////////
/// Implementacja klasy FileLogger.

internal sealed class FileLogger
{
	//------------------------------------------------------------------------------------------

	public FileLogger
	(string filename)
	{
		string path = System.AppDomain.CurrentDomain.BaseDirectory;

		// The file name goes straight after the base directory with ".log" added, so a name of
		// "app" ends up as "app.log" inside that directory.
		logPath = path + filename + ".log";
		logFile = new FileInfo(logPath);
		// CreateText truncates any existing file, so each new logger starts with an empty log.
		StreamWriter writer = logFile.CreateText();
		writer.Close();
	}

	//------------------------------------------------------------------------------------------

	public void WriteEntry(string line)
	{
		// The date and the time come from two separate reads of DateTime.Now.
		string entry = DateTime.Now.ToShortDateString()
			+ " " + DateTime.Now.ToLongTimeString()
			+ " " + line;

		StreamWriter sw = logFile.AppendText();
		sw.WriteLine(entry);
		sw.Flush();
		sw.Close();
	}

	//------------------------------------------------------------------------------------------

	public void AppendLine(string entry)
	{
		StreamWriter sw = logFile.AppendText();
		sw.WriteLine(entry);
		sw.Flush();
		sw.Close();
	}

	//////////////////////////////////////////////////////////////////////////////////////////
	// Sk³adowe.

	private System.IO.FileInfo logFile;
	private string logPath;
}
