/*
 * Pairs a MessageBoxResult with a message; unset fields are None and null.
 */
using System.Windows;
using System.Windows.Media.Animation;

public sealed class DialogOutcome {
	public System.Windows.MessageBoxResult Result;
	public string Message;
}
