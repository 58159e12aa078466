/*
 * Writes each section's text in insertion order, each followed by a blank line, then closes the
 * stream.
 */
using System;
using System.IO;

using log4net;

using TORRADOR.Library.Test.Attributes;

namespace TORRADOR.Library.IO.Ini {

	public class IniWriter : Writer {

		//
		// Members
		//
		private static readonly ILog log = LogManager.GetLogger(typeof(IniWriter));
		
		//
		// Methods 
		//

		public static void Write(string filePath, IniFile iniFile) {
			new IniWriter().Write(filePath, iniFile, null);
		}

		public static void Write(Stream stream, IniFile iniFile) {
			new IniWriter().Write(stream, iniFile, null);
		}

		[Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
		protected override void Write(Stream stream, object data, object options) {
			IniFile iniFile = (IniFile)data;
			StreamWriter w = new StreamWriter(stream);
			try {
				foreach (IniSection s in iniFile.Sections.Values) {
					// s is typed IniSection, so this call reaches the subclass override of the new
					// virtual ToString.
					w.WriteLine(s.ToString());
					w.WriteLine();
				}
			} catch (Exception e) {
				log.Error("TORRADOR.Library.IO.Ini.IniWriter.Write: Unable to write", e);
				throw e;
			} finally {
				w.Close();
			}
		}
	}

}
