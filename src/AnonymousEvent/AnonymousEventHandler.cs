/*
 * Declares a generic event handler whose argument type must derive from EventArgs.
 */
using System;

namespace AnonymousEvent
{
	public delegate void AnonymousEventHandler<T>(object sender, T arg) where T : EventArgs;
}
