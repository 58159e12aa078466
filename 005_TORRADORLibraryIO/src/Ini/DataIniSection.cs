/*
 * Holds a section as a grid of string rows, optionally with named columns so that cells can be
 * reached by row and index or by row and name. Parse and ToString share one text form. A header
 * "[[name]]" is used when there are no names, or "[[[name]]]" when a line of comma-separated
 * column names follows. After the header comes one comma-separated line per row. The name indexer
 * logs and throws when the section has no names or the name is unknown.
 */
using System;
using System.Text;

using log4net;

using TORRADOR.Library.Test.Attributes;

namespace TORRADOR.Library.IO.Ini {

	public class DataIniSection : IniSection {

		//
		// Members
		//

		private static readonly ILog log = LogManager.GetLogger(typeof(DataIniSection));
		/// <summary>
		/// Maps each column name to its 0-based position, in the order given; null when the section
		/// has no names.
		/// </summary>
		private KeyedList m_columnNames;
		private string[][] m_data;

		//
		// Properties
		//

		public string this[int rowIdx, int colIdx] {
			get { return this.m_data[rowIdx][colIdx]; }
			set { this.m_data[rowIdx][colIdx] = value; }
		}

		[Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
		public string this[int rowIdx, string colName] {
			get {
				if (m_columnNames == null) {
					string error = string.Format("TORRADOR.Library.IO.Ini.DataIniSection: Cannot retrieve data by column name {0} from section {1} " +
						"because the section has no column names.", colName, m_name);
					log.Error(error);
					throw new Exception(error);
				}
				if (!m_columnNames.Contains(colName)) {
					string error = string.Format("TORRADOR.Library.IO.Ini.DataIniSection: Cannot retrieve data by column name {0} from section {1} " +
						"because the column name is not recognised.", colName, m_name);
					log.Error(error);
					throw new Exception(error);
				}
				// With names "id,qty", "qty" maps to 1, so this[0, "qty"] reads m_data[0][1]; row
				// or index out of range throws from the array.
				return m_data[rowIdx][(int)m_columnNames[colName]];
			}
			set {
				if (m_columnNames == null) {
					string error = string.Format("TORRADOR.Library.IO.Ini.DataIniSection: Cannot set data by column name {0} from section {1} " +
						"because the section has no column names.", colName, m_name);
					log.Error(error);
					throw new Exception(error);
				}
				if (!m_columnNames.Contains(colName)) {
					string error = string.Format("TORRADOR.Library.IO.Ini.DataIniSection: Cannot set data by column name {0} from section {1} " +
						"because the column name is not recognised.", colName, m_name);
					log.Error(error);
					throw new Exception(error);
				}
				m_data[rowIdx][(int)m_columnNames[colName]] = value;
			}
		}

		public string[][] Data {
			get { return this.m_data; }
			set { this.m_data = value; }
		}

		//
		// Ctors
		//
		public DataIniSection(string name, string[][] data) : base(name) {
			this.m_data = data;
		}

		/// <summary>
		/// Null column names are allowed here and leave the section reachable by index only.
		/// </summary>
		public DataIniSection(string name, string[] columnNames, string[][] data) : base(name) {
			if (columnNames != null) {
				m_columnNames = new KeyedList();
				for (int i = 0; i < columnNames.Length; i++) {
					// A repeated name keeps only its last index, and Keys then lists it once.
					m_columnNames[columnNames[i]] = i;
				}
			}
			this.m_data = data;
		}

		/// <summary>
		/// Unlike the other constructors this one requires names, and it builds ttlRows rows, each
		/// with one null cell per name.
		/// </summary>
		[Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
		public DataIniSection(string name, string[] columnNames, int ttlRows) : base(name) {
			if (columnNames != null) {
				m_columnNames = new KeyedList();
				for (int i = 0; i < columnNames.Length; i++) {
					m_columnNames[columnNames[i]] = i;
				}
				string[][] data = new string[ttlRows][];
				for (int i = 0; i < data.Length; i++)
					data[i] = new string[columnNames.Length];
				this.m_data = data;
			} else {
				// No colum names defined
				string error = "TORRADOR.Library.IO.Ini.DataIniSection.Ctor: Column names can not be null";
				log.Error(error);
				throw new Exception(error);
			}
		}

		//
		// Methods
		//
		
		public override string ToString() {
			StringBuilder b = new StringBuilder();
			// Three brackets mark a section with a names line, two mark one without, which is what
			// Parse checks for.
			b.Append("[[");
			if (m_columnNames != null)
				b.Append("[");
			b.Append(m_name);
			if (m_columnNames != null)
				b.Append("]");
			b.Append("]]\n");
			if (m_columnNames != null) {
				foreach (object key in m_columnNames.Keys) {
					b.Append(key);
					b.Append(",");
				}
				// Drops the comma after the last name.
				b.Remove(b.Length - 1, 1);
				b.Append('\n');
			}
			// GetLength(0) of a jagged array is its row count; null cells join as empty text.
			for (int i = 0; i < this.m_data.GetLength(0); i++) {
				b.Append(string.Join(",", m_data[i]));
				b.Append('\n');
			}
			// Drops the final newline; with no rows and no names this is the newline after the
			// header.
			b.Remove(b.Length - 1, 1);
			return b.ToString();
		}

		public static DataIniSection Parse(string s) {
			// Seperate out the raw section lines into lines
			string[] lines = s.Split(new char[] { '\n' });
			// Take the first line and format it to find the name
			string sectionName = lines[0].Trim().Trim(new char[] { '[', ']' });

			string[] columnNames = null;

			// Check whether there are column names
			int skipLines = 1;
			// "[[[" anywhere in the header means the next line holds column names.
			if (lines[0].IndexOf("[[[") > -1) {
				// The column names are on their own line
				columnNames = Array.ConvertAll(lines[1].Split(','), n => n.Trim());
				skipLines = 2;
			}

			// Every remaining line becomes a row; cells are not trimmed, unlike the names, and row
			// widths are not checked.
			string[][] valueArray = new string[lines.Length - skipLines][];

			for (int i = 0; i < valueArray.GetLength(0); i++) {
				string[] rowValues = lines[i + skipLines].Split(',');
				valueArray[i] = rowValues;
			}

			// Create the new section
			return new DataIniSection(sectionName, columnNames, valueArray);
		}
	}

}
