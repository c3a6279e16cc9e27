/*
 * Passes a string to another process through a registered window message, one byte per message.
 * The sender encodes the text with Encoding.Default, posts each byte in lParam and then posts
 * lParam zero as a terminator. The receiver's native window collects the bytes in WndProc until
 * the terminator, decodes them and raises GetMessage. The message id is registered by name, so
 * every process obtains the same value, and the server window is located by its caption.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms; //add as reference

namespace CSharpMessaging
{
    /// <summary>
    /// Owns a native window handle that is created in the constructor and given up in Dispose.
    /// </summary>
    public class clsWindowMessaging : System.Windows.Forms.NativeWindow, IDisposable
    {
        private readonly string MSG_CSHARP_TO_CSHARP = "MCL_C#_TO_C#";
        private readonly string CSHARP_WINDOWTITLE_SERVER = "C#-MessageServer";
        private readonly string CSHARP_WINDOWTITLE_CLIENT = "C#-MessageClient";

        /// <summary>
        /// Holds the last decoded text only briefly, because BuildString resets it right after
        /// raising GetMessage.
        /// </summary>
        private string tempMessage = "";

        /// <summary>
        /// Collects bytes between terminators across separate WndProc calls.
        /// </summary>
        private System.Collections.Generic.List<byte> tempBytes = new System.Collections.Generic.List<byte>();

        /// <summary>
        /// Stays zero until the CSHARP_TO_CSHARP_MessageId property registers the message on first
        /// use.
        /// </summary>
        private IntPtr CSHARP_TO_CSHARPMessageId = new IntPtr();

        private bool disposed = false;

        [DllImport("user32.dll")]
        public static extern IntPtr RegisterWindowMessage(string lpString);

        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern IntPtr PostMessage(IntPtr hwnd, IntPtr wMsg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessageSetWindowText(IntPtr hWnd, IntPtr wMsg, int wParam, string new_text);

        public event GetMessageDelegate GetMessage;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="isServer">
        /// True: creates as C#-server.
        /// False: creates as C#-client.
        /// </param>
        public clsWindowMessaging(bool isServer)
        {
            // Only a caption is set, with no visible style, so the window stays hidden but
            // FindWindow can still locate it by title.
            CreateParams cp = new CreateParams();

            if (isServer)
                cp.Caption = CSHARP_WINDOWTITLE_SERVER;
            else
                cp.Caption = CSHARP_WINDOWTITLE_CLIENT;

            this.CreateHandle(cp);
        }

        protected override void WndProc(ref Message m)
        {
            // Only the registered id is handled here, and every other message goes to default
            // processing.
            if (m.Msg == CSHARP_TO_CSHARP_MessageId.ToInt32())
                this.BuildString(m.LParam);
            else
                base.WndProc(ref m);
        }

        /// <summary>
        /// A non-zero lParam is one payload byte, taken from the low 8 bits by the cast, while zero
        /// ends the message. For example, "ab" in an ASCII-compatible encoding arrives as 97, 98
        /// and then 0, because zero is reserved as the terminator.
        /// </summary>
        public void BuildString(IntPtr b)
        {
            IntPtr zero = IntPtr.Zero;
            if (!zero.Equals(b))
            {
                this.tempBytes.Add((byte)(int)b);
            }
            else
            {
                // Decoding uses Encoding.Default, the same encoding both send methods use, so the
                // text makes the round trip.
                this.tempMessage = System.Text.Encoding.Default.GetString(this.tempBytes.ToArray());
                this.tempBytes.Clear();
                GetMessageDelegate handler = this.GetMessage;
                if (handler != null)
                    handler(this, this.tempMessage);
                this.tempMessage = "";
            }
        }

        /// <summary>
        /// Sends to the window titled "C#-MessageServer" and does nothing if none exists.
        /// PostMessage returns without waiting, and messages posted to one window are delivered in
        /// order, so the bytes arrive in sequence.
        /// </summary>
        public void SendMessageToCSHARP(string mess)
        {
            IntPtr CSHARP_TO_CSHARP_WindowHandle = this.CSHARP_WindowHandle;
            IntPtr CSHARP_TO_CSHARPMessageId1 = this.CSHARP_TO_CSHARP_MessageId;
            IntPtr zero = IntPtr.Zero;
            if (!zero.Equals(CSHARP_TO_CSHARP_WindowHandle))
            {
                foreach (byte num in System.Text.Encoding.Default.GetBytes(mess))
                    PostMessage(CSHARP_TO_CSHARP_WindowHandle, CSHARP_TO_CSHARPMessageId1, 0, num);
                PostMessage(CSHARP_TO_CSHARP_WindowHandle, CSHARP_TO_CSHARPMessageId1, 0, 0);
            }
        }

        /// <summary>
        /// This method sends a message to a specific window. The target is identified by it's hwnd value
        /// </summary>
        /// <param name="mess">message to send</param>
        /// <param name="hwndTarget">the hwnd value of the target window</param>
        public void SendMessageToCSHARP(string mess, IntPtr hwndTarget)
        {
            // A null message sends nothing, while an empty string sends only the terminator, so
            // the receiver raises GetMessage with "".
            if (mess == null)
                return;

            IntPtr CSHARP_TO_CSHARPMessageId = this.CSHARP_TO_CSHARP_MessageId;
            IntPtr zero = IntPtr.Zero;
            if (!zero.Equals(hwndTarget))
            {
                foreach (byte num in System.Text.Encoding.Default.GetBytes(mess))
                    PostMessage(hwndTarget, CSHARP_TO_CSHARPMessageId, 0, num);
                PostMessage(hwndTarget, CSHARP_TO_CSHARPMessageId, 0, 0);
            }
        }

        public IntPtr CSHARP_WindowHandle
        {
            // The window is looked up again on every access, so it reflects whichever server
            // window exists at that moment.
            get { return FindWindow(null, CSHARP_WINDOWTITLE_SERVER); }
        }

        public IntPtr CSHARP_TO_CSHARP_MessageId
        {
            get
            {
                IntPtr zero = IntPtr.Zero;

                // RegisterWindowMessage returns the same id for the same string everywhere in the
                // session, which is why independent processes agree on the id.
                if (zero.Equals(this.CSHARP_TO_CSHARPMessageId))
                    this.CSHARP_TO_CSHARPMessageId = RegisterWindowMessage(MSG_CSHARP_TO_CSHARP);
                return this.CSHARP_TO_CSHARPMessageId;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize((object)this);
        }

        /// <summary>
        /// Detaches the handle through ReleaseHandle at most once, and the disposed flag keeps a
        /// later finalizer call from repeating it.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (!this.Handle.Equals((object)IntPtr.Zero))
                    this.ReleaseHandle();
            }
            this.disposed = true;
        }

        ~clsWindowMessaging()
        {
            this.Dispose(false);
        }
    }
}
