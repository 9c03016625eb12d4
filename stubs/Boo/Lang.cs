// Stand-in for the Boo.Lang runtime types (Boo language library) that the compiled scripts use.
using System;
using System.Collections;

namespace Boo.Lang
{
	public class Hash : Hashtable
	{
	}

	public interface ICallable
	{
		object Call(object[] args);
	}

	public class DuckTypedAttribute : Attribute
	{
	}
}
