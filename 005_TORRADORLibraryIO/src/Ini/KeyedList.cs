using System;
using System.Collections;

namespace TORRADOR.Library.IO.Ini {
	/// <summary>
	/// An OrderedDictionary combines the feature of a HashTable with the IndexOf
	/// method of a List. The goal here is to be able to iterate the keys in the
	/// Dictionary in the order that they were originally added. By default, HashLists
	/// do not support this since they use the hash code of the key to locate the entry.
	/// </summary>
	[Serializable]
	public class KeyedList : IDictionary, IOrderedDictionary, ICollection, IEnumerable {

		//
		// Members
		// 

		/// <summary>
		/// This table is used for lookup when Find by key method is called.
		/// </summary>
		private Hashtable m_objectTable = new Hashtable();

		/// <summary>
		/// This ArrayList object is used to maintain ordering.
		/// </summary>
		private ArrayList m_objectList = new ArrayList();


		//
		// Properties 
		//

		/// <summary>
		/// Returns the Count of the collection
		/// </summary>
		public int Count {
			// Count comes from the list, so it matches enumeration order rather than the table.
			get        { return this.m_objectList.Count; }
		}

		/// <summary>
		/// Returns a value indicating whether the collection
		/// has a fixed size
		/// </summary>
		public bool IsFixedSize {
			get        { return false; }
		}

		/// <summary>
		/// Returns a value indicating whether the collection
		/// is read-only
		/// </summary>
		public bool IsReadOnly {
			get        { return false; }
		}

		/// <summary>
		/// Returns a value indicating whether the collection
		/// is synchronized
		/// </summary>
		public bool IsSynchronized {
			get { return false; }
		}


		//
		// Indexers 
		//

		/// <summary>
		/// Returns an object by the location. Deleting an item
		/// will cause the subsequent items to be bumped up.
		/// </summary>
		public object this[int idx] {
			get { return ((DictionaryEntry) this.m_objectList[idx]).Value; }
			set {
                if (idx < 0 || idx >= Count) {
                    throw new ArgumentOutOfRangeException("index");
                }

                // The key stays fixed; only the value at that position is replaced, in both
                // stores.
                object key                = ((DictionaryEntry) this.m_objectList[idx]).Key;
                this.m_objectList[idx] = new DictionaryEntry(key, value);
                this.m_objectTable[key]   = value;
            }
		}

		/// <summary>
		/// Returns an object by its specified key (item name)
		/// </summary>
		public object this[object key] {
			// A missing key yields null here rather than throwing.
			get        { return this.m_objectTable[key]; }
			set {
                // Existing keys keep their position; only new keys go to the end.
                if (m_objectTable.Contains(key)) {
				    this.m_objectTable[key] = value;
                    // IndexOf is a linear scan, so updating an existing key costs time
                    // proportional to Count.
                    this.m_objectList[IndexOf(key)] = new DictionaryEntry(key, value);
                } else {
                    Add(key, value);
                }
			}
		}

		/// <summary>
		/// Returns an ICollection that contains the keys for
		/// the OrderedDictionary
		/// </summary>
		public ICollection Keys {
			get {
				// Returns a fresh copy in insertion order, so callers may change the collection
				// while walking the result.
				ArrayList keys = new ArrayList();
				for (int i = 0; i < this.m_objectList.Count; i++) {
					keys.Add(((DictionaryEntry) this.m_objectList[i]).Key);
				}
				return keys;
			}
		}

		/// <summary>
		/// Returns an ICollection that contains the values for the
		/// OrderedDictionary
		/// </summary>
		public ICollection Values {
			get {
				ArrayList values = new ArrayList();
				for (int i = 0; i < this.m_objectList.Count; i++) {
					values.Add(((DictionaryEntry) this.m_objectList[i]).Value);
				}
				return values;
			}
		}

		//
		// ICollection Implementation 
		// 

		public object SyncRoot {
			get { return this; }
		}


		//
		// Methods
		//

		/// <summary>
		/// Adds an item to the collection
		/// </summary>
		public void Add(object key, object value) {
			// Hashtable.Add throws on a duplicate key before the list is touched, so the two
			// stores stay in step.
			this.m_objectTable.Add(key, value);
			this.m_objectList.Add(new DictionaryEntry(key, value));
		}

		/// <summary>
		/// Clears all of the items in the OrderedDictionary object
		/// </summary>
		public void Clear() {
			this.m_objectTable.Clear();
			this.m_objectList.Clear();
		}

		/// <summary>
		/// Returns true if the OrderedDictionary contains the key, otherwise
		/// false is returned.
		/// </summary>
		public bool Contains(object key) {
			return this.m_objectTable.Contains(key);
		}

		/// <summary>
		/// Copies the items in the collection to a DictionaryEntry array 
		/// </summary>
		public void CopyTo(Array array, int idx) {
			// Copies from the Hashtable, so the entries come out in hash order, not insertion
			// order.
			this.m_objectTable.CopyTo(array, idx);
		}

		/// <summary>
		/// Insert an item into the OrderedDictionary object at the
		/// index specified.
		/// </summary>
		public void Insert(int idx, object key, object value) {
			// An index equal to Count is allowed and appends.
			if (idx > Count) {
				throw new ArgumentOutOfRangeException("index");
			}

			this.m_objectTable.Add(key, value);
			this.m_objectList.Insert(idx, new DictionaryEntry(key, value));
		}

		/// <summary>
		/// Removes the item from the given key
		/// </summary>
		/// <param name="key"></param>
		public void Remove(object key) {
			this.m_objectTable.Remove(key);
			// The lookup runs after the table removal but scans only the list, so it still finds
			// the entry; a key that is not there leaves the list as it is.
			int idx = IndexOf(key);
			if (idx > -1)
				this.m_objectList.RemoveAt(idx);
		}

		/// <summary>
		/// Remove an item at a specified index
		/// </summary>
		public void RemoveAt(int idx) {
			// Negative indexes are not checked here and fail inside ArrayList.
			if (idx >= Count) {
				throw new ArgumentOutOfRangeException("index");
			}

			this.m_objectTable.Remove(((DictionaryEntry) this.m_objectList[idx]).Key);
			this.m_objectList.RemoveAt(idx);
		}


		//
		// IDictionary Implementation 
		// 

		/// <summary>
		/// Returns a IDictionaryEnumerator object that is used to iterate over the
		/// item collection. MoveNext must be called to move to the first item.
		/// </summary>
		IDictionaryEnumerator IDictionary.GetEnumerator() {
			// The enumerator shares the live list, so changing the collection during enumeration
			// shifts what it returns.
			return new KeyedListEnumerator(this.m_objectList);
		}


		//
		// IEnumerable Implementation 
		// 

		/// <summary>
		/// The default enumeration if the foreach statement is used.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator() {
			return new KeyedListEnumerator(this.m_objectList);
		}


		//
		// Utility Methods and Ctors 
		// 

		/// <summary>
		/// Ctor
		/// </summary>
		public KeyedList() {}

		/// <summary>
		/// Utility method for retrieving the position of an item in the
		/// collection based on the key.
		/// </summary>
		private int IndexOf(object key) {
			for (int i = 0; i < this.m_objectList.Count; i++) {
				if (((DictionaryEntry) this.m_objectList[i]).Key.Equals(key)) {
					return i;
				}
			}
			return -1;
		}

	}


	//
	// A KeyedListEnumerator implements IDictionaryEnumerator for iterating
	// over the contents of the collection.
	//
	public class KeyedListEnumerator : IDictionaryEnumerator {

		//
		// Members
		// 

		// The ArrayList object that allows the enumeration over the OrderedDictionary
		// contents.
		private ArrayList m_objs;

		// The current position within the ArrayList
		private int m_idx = -1;
		

		//
		// Ctor
		//

		/// <summary>
		/// Constructor
		/// </summary>
		internal KeyedListEnumerator(ArrayList list) {
			this.m_objs = list;
		}


		//
		// IDictionaryEnumerator Implementation 
		//

		/// <summary>
		/// Gets the current object in the set.
		/// </summary>
		public object Current {
			get {
				// Throws before the first MoveNext and after the last one.
				if (m_idx < 0 || m_idx >= m_objs.Count) {
					throw new InvalidOperationException();
				}
				return this.m_objs[m_idx];
			}
		}

		/// <summary>
		/// A DictionaryEntry object for the current element
		/// </summary>
		public DictionaryEntry Entry { 
			get { return (DictionaryEntry) Current; }
		}

		/// <summary>
		/// Key for the current item
		/// </summary>
		public object Key { 
			get { return Entry.Key; }
		}

		/// <summary>
		/// Value of the current item
		/// </summary>
		public object Value {
			get { return Entry.Value; }
		}

		/// <summary>
		/// Moves to the next element in the OrderedDictionary. 
		/// </summary>
		public bool MoveNext() {
			this.m_idx ++;
			if (this.m_idx >= m_objs.Count) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Resets the enumerator
		/// </summary>
		public void Reset() {
			this.m_idx = -1;
		}
	}

}
