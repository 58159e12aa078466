/*
 * Base for readers: subclasses parse an open stream. The path overload checks that the file
 * exists, opens it read-only with shared read access, delegates to the stream overload, and closes
 * the file afterwards.
 */
using System;
using System.IO;

using log4net;

using TORRADOR.Library.Test.Attributes;

namespace TORRADOR.Library.IO {

	public abstract class Reader {

		//
		// Members
		//

		private static readonly ILog log = LogManager.GetLogger(typeof(Reader));

		//
		// Methods 
		//

		protected abstract object Read(Stream stream, object options);
		
		[Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
		protected virtual object Read(string filePath, object options) {

			// A missing file is logged and raises FileNotFoundException before any stream is
			// opened.
			if (!File.Exists(filePath)) {
				log.Error("TORRADOR.Library.IO.Reader.Read: No such file exists '" + filePath + "'");
				throw new FileNotFoundException("File not found: " + filePath);
			}
			FileStream f = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
			try {
				return Read(f, options);
			} catch(Exception e) {
				log.Error("TORRADOR.Library.IO.Reader.Read: Unable to read.", e);
				throw e;
			} finally {
				f.Close();
			}
		}

	}

}
