// Stand-in for UnityScript.Lang.Array (UnityScript's JavaScript-style growable array).
using System.Collections;

namespace UnityScript.Lang
{
	public class Array : CollectionBase
	{
		public Array()
		{
		}

		public Array(int length)
		{
			for (int i = 0; i < length; i++)
				InnerList.Add(null);
		}

		public Array(params object[] items)
		{
			InnerList.AddRange(items);
		}

		public object this[int index]
		{
			get { return InnerList[index]; }
			set
			{
				while (InnerList.Count <= index)
					InnerList.Add(null);
				InnerList[index] = value;
			}
		}

		public int length
		{
			get { return InnerList.Count; }
		}

		public void Add(object value)
		{
			InnerList.Add(value);
		}

		public int Push(object value)
		{
			return InnerList.Add(value) + 1;
		}

		public object Pop()
		{
			if (InnerList.Count == 0)
				return null;
			object last = InnerList[InnerList.Count - 1];
			InnerList.RemoveAt(InnerList.Count - 1);
			return last;
		}

		public object pop()
		{
			return Pop();
		}

		public static implicit operator Array(System.Array items)
		{
			if (items == null)
				return null;
			Array a = new Array();
			a.InnerList.AddRange(items);
			return a;
		}
	}
}
