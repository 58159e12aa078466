/*
 * Base section that holds a name; ToString is new virtual, so subclass text needs an
 * IniSection-typed call.
 */
namespace TORRADOR.Library.IO.Ini {
	public class IniSection {

		//
		// Abstract getters, setters
		//

		protected string m_name;
		public string Name {
			get { return m_name; }
			set { m_name = value; }
		}

		//
		// Ctors
		//

		public IniSection(string name) { this.m_name = name; }

		//
		// Methods
		//
		
		public new virtual string ToString() {
			return "[" + m_name + "]";
		}

	}

}
