using System;

public class Callback : CompilerGenerated.go
{
	public Callback(Action handler) : base(handler) {
	}
}
