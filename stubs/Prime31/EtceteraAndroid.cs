// Stand-in for the Prime31 Etcetera plug-in (native Android alerts and the review prompt). Prints
// one line for what the device would show and keeps the one open alert until the host presses one
// of its buttons.
using System.Text;
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		// The open alert's buttons, null when no alert is open (a new alert replaces the open one).
		static string[] openAlertButtons;

		public static void showAlert(string title, string message, string positiveButton)
		{
			ShowAlert(title, message, new[] { positiveButton });
		}

		public static void showAlert(string title, string message, string positiveButton, string negativeButton)
		{
			ShowAlert(title, message, new[] { positiveButton, negativeButton });
		}

		static void ShowAlert(string title, string message, string[] buttons)
		{
			var line = new StringBuilder("alert ").Append(title).Append(": ").Append(message);
			foreach (string button in buttons) line.Append(" [").Append(button).Append(']');
			openAlertButtons = buttons;
			Host.Print(line.ToString());
		}

		// The review prompt, with the game's title and message (its timing options are not modelled:
		// each call shows it).
		public static void askForReview(int option1, int option2, int option3, string title, string message, bool option4)
		{
			Host.Print("review " + title + ": " + message);
		}

		public static void resetAskForReview()
		{
			Host.Print("review reset");
		}

		// Host-side (not part of the plug-in): the player presses BUTTON on the open alert. When an
		// alert is open and has that button, it closes at once and alertButtonClickedEvent(BUTTON)
		// is raised at the start of the next frame, as the plug-in calls back; returns true.
		// Otherwise returns false and changes nothing.
		public static bool pressAlertButton(string button)
		{
			if (openAlertButtons == null || System.Array.IndexOf(openAlertButtons, button) < 0) return false;
			openAlertButtons = null;
			Host.NextFrame(() => EtceteraAndroidManager.RaiseAlertButtonClicked(button));
			return true;
		}
	}
}
