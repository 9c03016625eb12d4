// Stand-in for UnityScript.Lang.UnityRuntimeServices (UnityScript's for-in loop support).
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static readonly IEnumerator EmptyEnumerator = new object[0].GetEnumerator();

		public static IEnumerator GetEnumerator(object obj)
		{
			IList list = obj as IList;
			return list != null ? new ListEnumerator(list) : ((IEnumerable)obj).GetEnumerator();
		}

		// A for-in loop writes its (coerced) loop variable back into the list it walks.
		public static void Update(IEnumerator enumerator, object newValue)
		{
			ListEnumerator e = enumerator as ListEnumerator;
			if (e != null && !Equals(e.Current, newValue))
				e.list[e.index] = newValue;
		}

		class ListEnumerator : IEnumerator
		{
			public readonly IList list;
			public int index = -1;

			public ListEnumerator(IList list)
			{
				this.list = list;
			}

			public object Current
			{
				get { return list[index]; }
			}

			public bool MoveNext()
			{
				return ++index < list.Count;
			}

			public void Reset()
			{
				index = -1;
			}
		}
	}
}
