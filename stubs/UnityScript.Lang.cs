// Stand-in for UnityScript's runtime Array: a list that grows when a slot past its end is set.
using System.Collections.Generic;

namespace UnityScript.Lang {
	public class Array {
		private List<object> items;

		public Array(params object[] values) {
			items = new List<object>(values);
		}

		public object this[int i] {
			get { return items[i]; }
			set {
				while (items.Count <= i) items.Add(null);
				items[i] = value;
			}
		}

		public int length {
			get { return items.Count; }
		}

		public void push(object value) {
			items.Add(value);
		}
	}
}
