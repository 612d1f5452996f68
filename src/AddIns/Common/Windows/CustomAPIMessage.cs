/*
 * Wraps a window message registered by name with Windows, so callers can send it, post it, or
 * compare it as an int ID; the ID is set in the constructor and is read-only afterwards.
 */
namespace AddinExpress.AddIns.Common.Windows {
	using System;
	using WinAPI = AddinExpress.AddIns.Common.WinAPI.WinAPI;

	internal class CustomAPIMessage {
		// Registered message ID
		readonly int messageID;
		// String describing the message
		readonly string messageName = string.Empty;
		public CustomAPIMessage( string MessageName ) {
			messageName = MessageName;
			// RegisterWindowMessage returns the same ID for the same name in every process, so
			// windows that build this class from one name agree on the ID.
			messageID = ( int ) WinAPI.RegisterWindowMessage(messageName);
		}
		// Get the message description string
		public override string ToString() { 
			return messageName; 
		}
		/// <summary>
		/// The implicit conversion lets an instance be compared directly with an incoming message
		/// number.
		/// </summary>
		public static implicit operator int ( CustomAPIMessage message ) {
			return message.messageID;
		}
		public IntPtr SendMessage(IntPtr Handle, IntPtr wParam, IntPtr lParam) {
			return WinAPI.SendMessageCheckUnicode(Handle, messageID, wParam, lParam);
		}
		public void PostMessage(IntPtr Handle, IntPtr wParam, IntPtr lParam) {
			WinAPI.PostMessageCheckUnicode(Handle, messageID, wParam, lParam);
		}
	}
}
