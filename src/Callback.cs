/*
 * Wraps a no-argument Action as the base class's Boo callable.
 */
using System;

public class Callback : CompilerGenerated.HandlerCallable
{
	public Callback(Action handler) : base(handler) {
	}
}
