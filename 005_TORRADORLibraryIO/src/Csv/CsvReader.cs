/*
 * Reads a stream line by line and splits each line on every comma. Each field is trimmed of
 * whitespace and then of double quotes, and the rows come back as a jagged string array. The first
 * row fixes the column count, and any later row of a different width throws InvalidDataException.
 * The static helpers make a throwaway instance and go through the base Reader, which opens paths.
 */
using System.Collections;
using System.IO;
using log4net;
using System;
using TORRADOR.Library.Test.Attributes;

namespace TORRADOR.Library.IO.Csv {

	public class CsvReader : Reader {
		
		//
		// Members
		//
		private static readonly ILog log = LogManager.GetLogger(typeof(CsvReader));
		
		//
		// Methods 
		//
		
		public static string[][] Read(string filePath) {
			return (string[][])(new CsvReader().Read(filePath, null));
		}

		public static string[][] Read(Stream stream) {
			return (string[][])(new CsvReader().Read(stream, null));
		}

		[Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
		protected override object Read(Stream stream, object options) {
			ArrayList rows = new ArrayList();
			// -1 means no row has been seen yet; the first row's width becomes the width every
			// later row must match.
			int noOfColumns = -1;

			StreamReader r = new StreamReader(stream);
			try {
				string row = r.ReadLine();
				while(row != null) {

					string[] columns = row.Split(new char[] {',',});
					if (noOfColumns == -1)
						noOfColumns = columns.Length;

					if (columns.Length != noOfColumns) {
						log.Error("TORRADOR.Library.IO.Csv.CsvReader.Read: CSV file has inconsistent number of columns");
						throw new InvalidDataException("CSV file has inconsistent number of columns");
					}

					for (int i=0; i<columns.Length; i++) {
						columns[i]=columns[i].Trim();
						// Whitespace goes first, so ` "b" ` becomes `b`, while `" b "` keeps its
						// inner spaces.
						columns[i] = columns[i].Trim(new char[] { '"' });
					}

					rows.Add(columns);
					row = r.ReadLine();
				}
			} finally {
				r.Close();
			}		
			
			// An empty stream yields an empty array.
			return (string[][])rows.ToArray(typeof(string[]));
		}
	}
}
