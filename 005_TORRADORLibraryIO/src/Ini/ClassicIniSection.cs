using System;
using System.Text;

namespace TORRADOR.Library.IO.Ini {
	public class ClassicIniSection : IniSection {

		//
		// Members
		//

		private KeyedList m_data;
		public string this[string key] {
			get        { return (string)m_data[key]; }
			set        { m_data[key] = value; }
		}
		public KeyedList Data {
			get        { return m_data; }
			set { m_data = value; }
		}

		//
		// Ctors
		//

		public ClassicIniSection(string name, KeyedList data) : base(name) { this.m_data = data; }
		public ClassicIniSection(string name) : base(name) { this.m_data = new KeyedList(); }
		
		//
		// Methods
		//

		public override string ToString() {
			StringBuilder b = new StringBuilder();
			b.Append("[");
			b.Append(m_name);
			b.Append("]\n");
			foreach (string key in m_data.Keys) {
				b.Append(string.Format("{0}={1}", key, m_data[key]));
				b.Append("\n");
			}
			b.Remove(b.Length - 1, 1);
			return b.ToString();
		}

		/// <summary>
		/// Expects the first line to be "[name]" and reads a key from every later line that contains
		/// '='; splitting on the first '=' only keeps any further '=' in the value, e.g. "a=b=c"
		/// gives key "a" and value "b=c".
		/// </summary>
		public static ClassicIniSection Parse(string s) {
			// Seperate out the raw section lines into lines
			string[] lines = s.Split(new char[] { '\n' });
			// Take the first line and format it to find the name
			string sectionName = lines[0].Trim().Trim(new char[] { '[', ']' });

			// Create the new section
			ClassicIniSection cis = new ClassicIniSection(sectionName);

			// Add data from the lines of the raw input.
			for(int i=1; i<lines.Length; i++) {
				string[] fields = lines[i].Split(new char[] { '=' }, 2);
				// A blank line or one without '=' holds no key.
				if (fields.Length < 2)
					continue;
				// A repeated key overwrites the earlier value but keeps its first position.
				cis[fields[0].Trim()] = fields[1].Trim();
			}

			// Return the new section
			return cis;
		}

	}

}
