// Stands in for the MobileNativePopups plugin (TheNextFlow.UnityPlugins): the device's native alert dialog.
// Nothing is shown; the open dialog is kept in EngineHost.OpenAlert and EngineHost.PressAlertButton presses its button.
using System;
using UnityEngine;

namespace TheNextFlow.UnityPlugins
{
	public static class MobileNativePopups
	{
		static MobileNativePopups() { EngineHost.Resetting += () => EngineHost.OpenAlert = null; }

		public static void OpenAlertDialog(string title, string message, string cancel, Action onCancel)
		{
			EngineHost.OpenAlert = new EngineHost.AlertDialog { Title = title, Message = message, Button = cancel, OnButton = onCancel };
		}
	}
}

namespace UnityEngine
{
	public static partial class EngineHost
	{
		public class AlertDialog
		{
			public string Title, Message, Button;
			internal Action OnButton;
		}

		// The native alert on screen, null when none is open.
		public static AlertDialog OpenAlert;

		public static void PressAlertButton()
		{
			var dialog = OpenAlert;
			OpenAlert = null;
			dialog.OnButton?.Invoke();
		}
	}
}
