/*
 * Base for writers: subclasses write data to a stream. The path overloads create a missing parent
 * directory, open the file to overwrite or append, delegate, and close. WriteLine writes one
 * formatted ASCII line straight to a stream.
 */
using System;
using System.IO;

using log4net;

using TORRADOR.Library.Test.Attributes;

namespace TORRADOR.Library.IO {

	public abstract class Writer {
		
		//
		// Members
		//
		
		private static readonly ILog log = LogManager.GetLogger(typeof(Writer));
		
		//
		// Methods 
		//

		protected abstract void Write(Stream stream, object data, object options);
		
		protected virtual void Write(string filePath, object data, object options) {
			Write(filePath, data, false, options);
		}

		[Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
		protected virtual void Write(string filePath, object data, bool append, object options) {

			// Make sure the directory exists
			if (!Directory.GetParent(filePath).Exists) {
				Directory.GetParent(filePath).Create();
			}

			FileStream f;
			// Create truncates an existing file, while Append writes after its end and creates it
			// if absent.
			if (append)
				f = new FileStream(filePath, FileMode.Append);
			else
				f = new FileStream(filePath, FileMode.Create);

			try {
				Write(f, data, options);
			} catch (Exception e) {
				log.Error("TORRADOR.Library.IO.Writer.Write: Unable to write", e);
				throw e;
			} finally {
				f.Close();
			}
		}

		protected virtual void WriteLine(Stream stream, string line, params object[] args) {

			string outputLine;
			// Formatting runs only when arguments are given, so a line with literal braces and no
			// arguments passes through unchanged.
			if (args != null && args.Length > 0)
				outputLine = string.Format(line, args);
			else
				outputLine = line;

			// Adds the platform newline unless the line already ends with one.
			if (!outputLine.EndsWith(Environment.NewLine))
				outputLine += Environment.NewLine;

			// ASCII encoding writes characters outside ASCII as '?'.
			byte[] b = System.Text.Encoding.ASCII.GetBytes(outputLine);
			stream.Write(b, 0, b.Length);
		}

	}
}
