using System;
using System.Collections;

[System.Serializable]
public class MsgDispatcher
{
	// message name -> ArrayList of Boo.Lang.ICallable
	private Hashtable listeners = new Hashtable();

	public virtual void addListener(string name, Boo.Lang.ICallable listener) {
		ArrayList list = listeners[name] as ArrayList;
		if (list == null) {
			list = new ArrayList();
			listeners[name] = list;
		}
		if (!list.Contains(listener)) list.Add(listener);
	}

	public virtual void addListener(string name, Action<Message> listener) {
		addListener(name, new CompilerGenerated.MessageCallable(listener));
	}

	/// <summary>
	/// Wrappers compare by the delegate they hold, so a new wrapper of the same method removes it.
	/// </summary>
	public virtual void removeListener(string name, Boo.Lang.ICallable listener) {
		ArrayList list = listeners[name] as ArrayList;
		if (list != null) list.Remove(listener);
	}

	public virtual void removeListener(string name, Action<Message> listener) {
		removeListener(name, new CompilerGenerated.MessageCallable(listener));
	}

	/// <summary>
	/// Runs over a copy, so listeners may add or remove listeners; one removed meanwhile is skipped.
	/// </summary>
	public virtual void dispatch(Message msg) {
		ArrayList list = listeners[msg.name] as ArrayList;
		if (list == null) return;
		foreach (Boo.Lang.ICallable listener in list.ToArray()) {
			if (list.Contains(listener)) listener.Call(new object[] { msg });
		}
	}
}
