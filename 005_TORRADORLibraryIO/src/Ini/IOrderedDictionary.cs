/*
 * Adds index-based insert and remove to an ordered dictionary.
 */
namespace TORRADOR.Library.IO.Ini {
	public interface IOrderedDictionary {
		void Insert(int index, object key, object value);
		void RemoveAt(int index);
	}

}
