/*
 * Collects attachment paths, then sends one message through MAPISendMail. Before the call, the
 * paths are copied into an unmanaged MapiFileDesc array, and that array is freed after the call.
 * Nothing removes paths from the list, so later sends on the same instance carry them again.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PDFEditor {
	/// <summary>
	/// Sends mail through Simple MAPI, letting the mail client show its compose dialog.
	/// </summary>
	public class MAPI {
		private const int MAPI_LOGON_UI = 0x00000001;
		private const int MAPI_DIALOG = 0x00000008;
		private const int SUCCESS_SUCCESS = 0;
		private const int MAPI_USER_ABORT = 1;

		private ArrayList m_attachments = new ArrayList();

		public void AddAttachment(string filePath) {
			m_attachments.Add(filePath);
		}

		/// <summary>
		/// Returns the Simple MAPI result; any code other than success or the user's own cancel is
		/// shown to the user.
		/// </summary>
		public int SendMailPopup(string subject, string body) {
			MapiMessage msg = new MapiMessage();
			msg.subject = subject;
			msg.noteText = body;
			// No recipients are set (recipCount 0), so the user chooses them in the client's
			// dialog.
			msg.fileCount = m_attachments.Count;
			msg.files = GetAttachments();

			int error = MAPISendMail(IntPtr.Zero, IntPtr.Zero, msg, MAPI_LOGON_UI | MAPI_DIALOG, 0);

			// The array is freed whatever the result, and before any error is shown.
			FreeAttachments(msg.files);
			if(error != SUCCESS_SUCCESS && error != MAPI_USER_ABORT) {
				MessageBox.Show("The mail could not be sent (MAPI error " + error + ").", Application.ProductName);
			}
			return error;
		}

		private IntPtr GetAttachments() {
			if(m_attachments.Count == 0)
				return IntPtr.Zero;

			// Elements are laid out back to back: with three attachments, the third starts at
			// files + 2 * size.
			int size = Marshal.SizeOf(typeof(MapiFileDesc));
			IntPtr files = Marshal.AllocHGlobal(m_attachments.Count * size);
			for(int i = 0; i < m_attachments.Count; i++) {
				MapiFileDesc file = new MapiFileDesc();
				// In Simple MAPI, a position of -1 means the attachment is not placed inside the
				// body text.
				file.position = -1;
				file.path = (string)m_attachments[i];
				file.name = Path.GetFileName(file.path);
				// fDeleteOld is false because the freshly allocated block holds no earlier strings
				// to free.
				Marshal.StructureToPtr(file, new IntPtr(files.ToInt64() + i * size), false);
			}
			return files;
		}

		private void FreeAttachments(IntPtr files) {
			if(files == IntPtr.Zero)
				return;

			int size = Marshal.SizeOf(typeof(MapiFileDesc));
			// This must use the same count that GetAttachments allocated, so the list must not
			// change between the two calls.
			for(int i = 0; i < m_attachments.Count; i++) {
				// DestroyStructure frees the ANSI strings marshaled into each element before the
				// block itself is released.
				Marshal.DestroyStructure(new IntPtr(files.ToInt64() + i * size), typeof(MapiFileDesc));
			}
			Marshal.FreeHGlobal(files);
		}

		/// <summary>
		/// CharSet.Ansi makes the strings marshal as single-byte char pointers, which the Simple
		/// MAPI entry point expects.
		/// </summary>
		[DllImport("mapi32.dll", CharSet = CharSet.Ansi)]
		private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

		/// <summary>
		/// Declared as a class so it is passed by reference, as the native lpMessage pointer. The
		/// field order must match the native MapiMessage.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private class MapiMessage {
			public int reserved;
			public string subject;
			public string noteText;
			public string messageType;
			public string dateReceived;
			public string conversationID;
			public int flags;
			public IntPtr originator;
			public int recipCount;
			public IntPtr recips;
			public int fileCount;
			public IntPtr files;
		}

		/// <summary>
		/// The field order must match the native MapiFileDesc, because elements are written with
		/// StructureToPtr at fixed strides.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private class MapiFileDesc {
			public int reserved;
			public int flags;
			public int position;
			public string path;
			public string name;
			public IntPtr type;
		}
	}
}
