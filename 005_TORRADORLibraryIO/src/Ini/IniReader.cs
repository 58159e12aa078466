using System;
using System.IO;
using System.Text;

using log4net;

using TORRADOR.Library.Test.Attributes;

namespace TORRADOR.Library.IO.Ini {

	/// <summary>
	/// Reads sections whose first line starts with '['; blank lines and lines beginning with '#'
	/// are skipped.
	/// </summary>
	public class IniReader : Reader {
	
		//
		// Members
		//
		private static readonly ILog log = LogManager.GetLogger(typeof(IniReader));
		
		//
		// Methods 
		//
		
		public static IniFile Read(string filePath) {
			return (IniFile)(new IniReader().Read(filePath, null));
		}

		public static IniFile Read(Stream stream) {
			return (IniFile)(new IniReader().Read(stream, null));
		}

		[Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
		protected override object Read(Stream stream, object options) {
			IniFile iniFile = new IniFile();
			StreamReader r = new StreamReader(stream);

			// An empty stream gives an empty IniFile rather than an error.
			if (r.EndOfStream) {
				return iniFile;
			}

			try {
				// Cache the raw section lines here
				StringBuilder rawSection = new StringBuilder();
                

				string readLine;
			    	while((readLine = r.ReadLine()) != null) {

					// If its a blank line or a comment, ignore it.
					if (readLine.Trim() == "" || readLine.Trim()[0] == '#') {
						continue;
					}

					// If its at the start of a section and there are already
					// lines for a section, process these lines and then 
					// add the section to the ini file before creating a new one.
					if (readLine[0] == '[') {
						if (rawSection.Length > 0) {
							rawSection.Remove(rawSection.Length-1, 1);
							iniFile.AddSection(ParseSection(rawSection.ToString()));
							rawSection = new StringBuilder();
						}
					}

					rawSection.Append(readLine);
					rawSection.Append('\n');
                        
				}

				// Handle the last section in the file.
				if (rawSection.Length > 0) {
					rawSection.Remove(rawSection.Length-1, 1);
					iniFile.AddSection(ParseSection(rawSection.ToString()));
				}

				return iniFile;

            } catch (Exception e) {
				log.Error("TORRADOR.Library.IO.Ini.IniReader.Read: Unable to read", e);
                throw e;
            } finally {
                r.Close();
            }
		}

		private static IniSection ParseSection(string s) {
			// Two leading brackets select a data section; a single bracket selects a keyed
			// section.
			if (s.Substring(0,2) == "[[") {
				return DataIniSection.Parse(s);
			} else {
				return ClassicIniSection.Parse(s);
			}
		}
	}

}
