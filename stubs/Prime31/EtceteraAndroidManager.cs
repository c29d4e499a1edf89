// Stand-in for the Prime31 Etcetera plug-in's event manager (native Android alerts): the event the
// game subscribes to when the player presses a button of a native alert.
using System;

namespace Prime31
{
	public static class EtceteraAndroidManager
	{
		// Carries the text of the pressed button, as the game compares it ("Quit", "Clear"…).
		public static event Action<string> alertButtonClickedEvent;

		internal static void RaiseAlertButtonClicked(string button)
		{
			var handler = alertButtonClickedEvent;
			if (handler != null) handler(button);
		}
	}
}
