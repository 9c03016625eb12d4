using System;

/// <summary>
/// The callable types of the original scripts: each wraps a delegate as a Boo.Lang.ICallable and
/// equals another wrapper of the same delegate (same target and method).
/// </summary>
public class CompilerGenerated
{
	public class HandlerCallable : Boo.Lang.ICallable
	{
		private readonly Action handler;

		public HandlerCallable(Action handler) {
			this.handler = handler;
		}

		public object Call(object[] args) {
			handler();
			return null;
		}

		public override bool Equals(object obj) {
			HandlerCallable other = obj as HandlerCallable;
			return other != null && Equals(other.handler, handler);
		}

		public override int GetHashCode() {
			return handler.GetHashCode();
		}
	}

	public class MessageCallable : Boo.Lang.ICallable
	{
		private readonly Action<Message> handler;

		public MessageCallable(Action<Message> handler) {
			this.handler = handler;
		}

		public object Call(object[] args) {
			handler(args != null && args.Length > 0 ? args[0] as Message : null);
			return null;
		}

		public override bool Equals(object obj) {
			MessageCallable other = obj as MessageCallable;
			return other != null && Equals(other.handler, handler);
		}

		public override int GetHashCode() {
			return handler.GetHashCode();
		}
	}
}
