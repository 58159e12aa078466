/*
 * Keeps named sections in insertion order and routes each indexer by section type. A (section,
 * key) lookup goes to a ClassicIniSection, while the row/column and row/name forms go to a
 * DataIniSection. A wrong section type always throws. A missing section throws for the key getter
 * and the grid setters, gives null from the grid getters, and is created as a classic section by
 * the key setter. Every error is logged before it is thrown.
 */
using System;

using log4net;

using TORRADOR.Library.Test.Attributes;

namespace TORRADOR.Library.IO.Ini {

	public class IniFile {

		//
		// Members
		//
		private static readonly ILog log = LogManager.GetLogger(typeof(IniFile));
		/// <summary>
		/// Section name to IniSection, iterated in the order sections were first added.
		/// </summary>
		private KeyedList m_sections;

		//
		// Properties
		//

		public IniSection this[string section] {
			// Returns null for an absent section, since the lookup falls through to a Hashtable.
			get { return (IniSection)m_sections[section]; }
		}

		[Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
		public string this[string section, string key] {
			get {
				if (m_sections.Contains(section)) {
					if (m_sections[section] is ClassicIniSection) {
						string s = ((ClassicIniSection)m_sections[section])[key];
						// A classic section gives null for an absent key, so a missing key, or one
						// set to null, is reported as an error.
						if (s == null) {
							string error = string.Format("TORRADOR.Library.IO.Ini.IniFile.Indexer: Ini file is missing required field {0} in section [{1}].", key, section);
							log.Error(error);
							throw new Exception(error);
						}
						return s;
					} else {
						string error = string.Format("TORRADOR.Library.IO.Ini.IniFile.Indexer: Cannot query section {0} by key.", section);
						log.Error(error);
						throw new Exception(error);
					}
				} else {
					string error = string.Format("TORRADOR.Library.IO.Ini.IniFile.Indexer: Ini file is missing required section [{0}].", section);
					log.Error(error);
					throw new Exception(error);
				}
			}
			set {
				if (!m_sections.Contains(section)) {
					// A new section is named after the indexer argument, then the key is stored.
					m_sections[section] = new ClassicIniSection(section);
					((ClassicIniSection)m_sections[section])[key] = value;
				} else if (m_sections[section] is ClassicIniSection) {
					((ClassicIniSection)m_sections[section])[key] = value;
				} else {
					string error = string.Format("TORRADOR.Library.IO.Ini.IniFile.Indexer: Cannot set section {0} by key.", section);
					log.Error(error);
					throw new Exception(error);
				}
			}
		}

		[Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
		public string this[string section, int rowIdx, int colIdx] {
			get {
				if (m_sections.Contains(section)) {
					if (m_sections[section] is DataIniSection) {
						return ((DataIniSection)m_sections[section])[rowIdx, colIdx];
					} else {
						string error = string.Format("TORRADOR.Library.IO.Ini.IniFile.Indexer: Cannot query section {0} by row and column index because " +
							"the section is of the wrong type.", section);
						log.Error(error);
						throw new Exception(error);
					}
				} else {
					// An absent section reads as null here, whereas the key getter throws.
					return null;
				}
			}
			set {
				if (m_sections.Contains(section)) {
					if (m_sections[section] is DataIniSection) {
						((DataIniSection)m_sections[section])[rowIdx, colIdx] = value;
					} else {
						string error = string.Format("TORRADOR.Library.IO.Ini.IniFile.Indexer: Cannot assign to section {0} by row and column index because " +
							"the section is of the wrong type.", section);
						log.Error(error);
						throw new Exception(error);
					}
				} else {
					string error = string.Format("TORRADOR.Library.IO.Ini.IniFile.Indexer: Cannot assign to section {0} by row and column index until " +
						"the section is added.", section);
					log.Error(error);
					throw new Exception(error);
				}
			}
		}

		[Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
		public string this[string section, int rowIdx, string columnName] {
			get {
				if (m_sections.Contains(section)) {
					if (m_sections[section] is DataIniSection) {
						return ((DataIniSection)m_sections[section])[rowIdx, columnName];
					} else {
						string error = string.Format("TORRADOR.Library.IO.Ini.IniFile.Indexer: Cannot query section {0} by row and column name.", section);
						log.Error(error);
						throw new Exception(error);
					}
				} else {
					return null;
				}
			}
			set {
				if (m_sections.Contains(section)) {
					if (m_sections[section] is DataIniSection) {
						((DataIniSection)m_sections[section])[rowIdx, columnName] = value;
					} else {
						string error = string.Format("TORRADOR.Library.IO.Ini.IniFile.Indexer: Cannot set section {0} by row and column name because " +
							"the section is of the wrong type.", section);
						log.Error(error);
						throw new Exception(error);
					}
				} else {
					string error = string.Format("TORRADOR.Library.IO.Ini.IniFile.Indexer: Cannot assign to section {0} by row and column name until " +
						"the section is created.", section);
					log.Error(error);
					throw new Exception(error);
				}
			}
		}

		/// <summary>
		/// Returns the live list, so changes made through it change this file.
		/// </summary>
		public KeyedList Sections {
			get { return m_sections; }
		}

		//
		// Ctors
		//

		public IniFile() {
			this.m_sections = new KeyedList();
		}

		//
		// Methods
		//

		public void AddSection(IniSection s) {
			// A section whose name already exists replaces the old one at its original position; a
			// null name makes the Hashtable throw.
			m_sections[s.Name] = s;
		}
	}

}
