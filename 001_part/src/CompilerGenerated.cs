using System;

/// <summary>
/// The callable types of the original scripts: each wraps a delegate as a Boo.Lang.ICallable and
/// equals another wrapper of the same delegate (same target and method).
/// </summary>
public class CompilerGenerated
{
	public class go : Boo.Lang.ICallable
	{
		private readonly Action handler;

		public go(Action handler) {
			this.handler = handler;
		}

		public object Call(object[] args) {
			handler();
			return null;
		}

		public override bool Equals(object obj) {
			go other = obj as go;
			return other != null && Equals(other.handler, handler);
		}

		public override int GetHashCode() {
			return handler.GetHashCode();
		}
	}

	public class gp : Boo.Lang.ICallable
	{
		private readonly Action<Message> handler;

		public gp(Action<Message> handler) {
			this.handler = handler;
		}

		public object Call(object[] args) {
			handler(args != null && args.Length > 0 ? args[0] as Message : null);
			return null;
		}

		public override bool Equals(object obj) {
			gp other = obj as gp;
			return other != null && Equals(other.handler, handler);
		}

		public override int GetHashCode() {
			return handler.GetHashCode();
		}
	}
}
