/*
 * Writes a jagged string array as comma-separated text, one row per line, each ending with the
 * writer's NewLine. Rows may differ in length because no width is checked. The static helpers make
 * a throwaway instance and go through the base Writer, which creates the file and its directory.
 */
using System;
using System.IO;

using log4net;

using TORRADOR.Library.Test.Attributes;

namespace TORRADOR.Library.IO.Csv {

	public class CsvWriter : Writer {

		//
		// Members
		//
		private static readonly ILog log = LogManager.GetLogger(typeof(CsvWriter));
		
		//
		// Methods 
		//

		public static void Write(string filePath, string[][] values) {
			new CsvWriter().Write(filePath, values, null);
		}

		public static void Write(Stream stream, string[][] values) {
			new CsvWriter().Write(stream, values, null);
		}

		[Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
		protected override void Write(Stream stream, object data, object options) {
			string[][] values = (string[][])data;

			// The writer is closed in the finally block, which flushes it and closes the caller's
			// stream with it.
			StreamWriter w = new StreamWriter(stream);

			try {
				for(int r=0; r<values.Length; r++) {
					for (int c=0; c<values[r].Length; c++) {

						// Seperator here
						if (c > 0)
							w.Write(',');

						// Escape the value
						string value = EscapeValue(values[r][c]);
						w.Write(value);

					}
					w.Write(w.NewLine);
				}
			} catch (Exception e) {
				log.Error("TORRADOR.Library.IO.Csv.CsvWriter.Write: Unable to write", e);
				throw e;
			} finally {
				w.Close();
			} 
			
		}

		private static string EscapeValue(string value) {
			return value;
		}
	}
}
