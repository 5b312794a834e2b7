/*
 * Produces synthetic keystrokes through the Win32 SendInput call, and starts or stops an external
 * hand-input program whose path comes from the Pms plug-in. Press and Release each send one key
 * event, and Type(Key) pairs them. Type(string) maps each character to a key with VkKeyScan and
 * wraps it in Shift when needed. Reset releases every key that WPF reports as down. The static
 * constructor calls AssemblyHelper.GetMain<IPms>, so the first use of this class loads that
 * plug-in and fails if it cannot.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Input;

namespace IXDENIA.Helper
{
    public static class KeyboardHelper
    {
        /// <summary>
        /// P/Invoke declarations, structs and constants for the user32 input functions.
        /// </summary>
        internal static class NativeMethods
        {
            /// <summary>
            /// VkKeyScan packs the shift state in its high byte and the virtual key in its low
            /// byte. These masks split the two parts.
            /// </summary>
            internal const int VKeyShiftMask = 0x100;
            internal const int VKeyCharMask = 0xFF;

            internal const int KeyeventfExtendedkey = 0x0001;
            internal const int KeyeventfKeyup = 0x0002;
            internal const int KeyeventfScancode = 0x0008;

            internal const int MouseeventfVirtualdesk = 0x4000;

            internal const int SMXvirtualscreen = 76;
            internal const int SMYvirtualscreen = 77;
            internal const int SMCxvirtualscreen = 78;
            internal const int SMCyvirtualscreen = 79;

            internal const int XButton1 = 0x0001;
            internal const int XButton2 = 0x0002;

            internal const int WheelDelta = 120;

            internal const int InputMouse = 0;
            internal const int InputKeyboard = 1;

            [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
            internal static extern int GetSystemMetrics(int nIndex);

            [DllImport("user32.dll", CharSet = CharSet.Auto)]
            internal static extern int MapVirtualKey(int nVirtKey, int nMapType);

            [DllImport("user32.dll", SetLastError = true)]
            internal static extern int SendInput(int nInputs, ref INPUT mi, int cbSize);

            [StructLayout(LayoutKind.Sequential)]
            internal struct INPUT
            {
                internal int type;
                internal INPUTUNION union;
            }

            /// <summary>
            /// Both members sit at offset 0, like the native union. Including the larger MOUSEINPUT
            /// makes Marshal.SizeOf(INPUT) match the size SendInput expects, even though only
            /// keyboard fields are filled.
            /// </summary>
            [StructLayout(LayoutKind.Explicit)]
            internal struct INPUTUNION
            {
                [FieldOffset(0)]
                internal MOUSEINPUT mouseInput;
                [FieldOffset(0)]
                internal KEYBDINPUT keyboardInput;
            }

            internal struct KEYBDINPUT
            {
                internal short wVk;
                internal short wScan;
                internal int dwFlags;
                internal int time;
                internal IntPtr dwExtraInfo;
            }

            internal struct MOUSEINPUT
            {
                internal int dx;
                internal int dy;
                internal int mouseData;
                internal int dwFlags;
                internal int time;
                internal IntPtr dwExtraInfo;
            }

            [Flags]
            internal enum SendMouseInputFlags
            {
                Move = 0x0001,
                LeftDown = 0x0002,
                LeftUp = 0x0004,
                RightDown = 0x0008,
                RightUp = 0x0010,
                MiddleDown = 0x0020,
                MiddleUp = 0x0040,
                XDown = 0x0080,
                XUp = 0x0100,
                Wheel = 0x0800,
                Absolute = 0x8000
            }

            [DllImport("user32.dll", CharSet = CharSet.Auto)]
            internal static extern short VkKeyScan(char ch);
        }

        /// <summary>
        /// Path of the external hand-input program, as reported by the Pms plug-in.
        /// </summary>
        static string _FilenameHandInput;
        /// <summary>
        /// Lower-cased file name without extension, compared against ProcessName.ToLower() because
        /// process names carry no extension.
        /// </summary>
        static string _ProceeName;
        static KeyboardHelper()
        {
            _FilenameHandInput = AssemblyHelper.GetMain<Interface.IPms>().FilenameHandInput;
            _ProceeName = Path.GetFileNameWithoutExtension(_FilenameHandInput).ToLower();
        }
        /// <summary>
        /// Keys that need the extended-key flag, such as arrows, Insert and Delete, and the
        /// right-side Ctrl and Alt. Without the flag, SendInput would produce the numeric keypad or
        /// left-side version of the key.
        /// </summary>
        static readonly Key[] ExtendedKeys = new[] {
                        Key.RightAlt,
                        Key.RightCtrl,
                        Key.Insert,
                        Key.Delete,
                        Key.Home,
                        Key.End,
                        Key.Next,
                        Key.Prior,
                        Key.Up,
                        Key.Right,
                        Key.Left,
                        Key.Down,
                        Key.NumLock,
                        Key.Apps,
                        Key.RWin,
                        Key.LWin};
        /// <summary>
        /// Toggles the program. If a process with the same name is running, the first one found is
        /// killed; otherwise the file is started. Nothing happens when the file is missing, even if
        /// such a process is running.
        /// </summary>
        public static void ChangeHandInput()
        {
            if (File.Exists(_FilenameHandInput))
            {
                var p = System.Diagnostics.Process.GetProcesses().Where(ii => ii.ProcessName.ToLower() == _ProceeName).FirstOrDefault();
                if (p != null)
                {
                    p.Kill();
                }
                else
                {
                    System.Diagnostics.Process.Start(_FilenameHandInput);
                }
            }
        }
        /// <summary>
        /// Kills only the first matching process, whether or not the program file exists.
        /// </summary>
        public static void KillHandInput()
        {
            var p = System.Diagnostics.Process.GetProcesses().Where(ii => ii.ProcessName.ToLower() == _ProceeName).FirstOrDefault();
            if (p != null)
            {
                p.Kill();
            }
        }

        /// <summary>
        /// Sends one key-down or key-up event. It throws Win32Exception when SendInput returns 0,
        /// meaning no event was inserted.
        /// </summary>
        [PermissionSet(SecurityAction.Assert, Name = "FullTrust")]
        static void SendKeyboardInput(Key key, bool press)
        {
            System.Security.PermissionSet permission = new(PermissionState.Unrestricted);
            permission.Demand();

            var ki=new NativeMethods.INPUT() { type = NativeMethods.InputKeyboard };

            // The WPF Key becomes a virtual key, then MapVirtualKey with map type 0 gives its scan
            // code. For example, Key.A gives VK 0x41 and scan 0x1E on a US layout.
            ki.union.keyboardInput.wVk = (short)KeyInterop.VirtualKeyFromKey(key);
            ki.union.keyboardInput.wScan = (short)NativeMethods.MapVirtualKey(ki.union.keyboardInput.wVk, 0);
            var flags = 0;
            // A nonzero scan code sets the scan-code flag, so the scan code rather than wVk
            // identifies the key. When the flag is clear, the event is a key-down.
            if (ki.union.keyboardInput.wScan > 0) flags |= NativeMethods.KeyeventfScancode;
            if (!press) flags |= NativeMethods.KeyeventfKeyup;

            ki.union.keyboardInput.dwFlags = flags;
            // The extended flag is added on top of the scan-code and key-up flags.
            if (ExtendedKeys.Contains(key)) ki.union.keyboardInput.dwFlags |= NativeMethods.KeyeventfExtendedkey;
            ki.union.keyboardInput.time = 0;
            ki.union.keyboardInput.dwExtraInfo = new IntPtr(0);

            // Send the input
            if (NativeMethods.SendInput(1, ref ki, Marshal.SizeOf(ki)) == 0)
                throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
        }

        public static void Press(Key key)
        {
            SendKeyboardInput(key, true);
        }

        public static void Release(Key key)
        {
            SendKeyboardInput(key, false);
        }

        /// <summary>
        /// Walks every Key value and sends a key-up for each one WPF reports as down, for example
        /// to clear a held Shift. Key.None is skipped.
        /// </summary>
        public static void Reset()
        {
            var values = Enum.GetValues(typeof(Key));

            foreach (Key key in values)
            {
                if (key == Key.None)
                    continue;

                if ((Keyboard.GetKeyStates(key) & KeyStates.Down) > 0)
                {
                    Release(key);
                }
            }
        }

        /// <summary>
        /// Key-down followed immediately by key-up, with no delay between them.
        /// </summary>
        public static void Type(Key key)
        {
            Press(key);
            Release(key);
        }

        /// <summary>
        /// Be aware that this method does NOT support Unicode characters.
        /// </summary>
        /// <param name="text">The text to type</param>
        public static void Type(string text)
        {
            // Characters are typed one at a time, in string order.
            foreach (var character in text)
            {
                // Uses the current keyboard layout. For example, on a US layout 'A' gives 0x0141:
                // bit 0x100 means Shift and the low byte 0x41 is the key.
                short vkCode = NativeMethods.VkKeyScan(character);

                var shift = (vkCode & NativeMethods.VKeyShiftMask) == NativeMethods.VKeyShiftMask;

                // Only the low byte is turned back into a WPF Key.
                Key key = KeyInterop.KeyFromVirtualKey(vkCode & NativeMethods.VKeyCharMask);

                // Only the Shift bit is acted on. Other modifier bits in the high byte are not
                // checked.
                if (shift)
                    Type(key, new[] { Key.LeftShift });
                else
                    Type(key);
            }
        }

        /// <summary>
        /// Presses the modifiers in order, types the key, then releases the modifiers in reverse
        /// order, so the key is seen with every modifier held.
        /// </summary>
        private static void Type(Key key, Key[] modifierKeys)
        {
            foreach (var modifierKey in modifierKeys)
            {
                Press(modifierKey);
            }

            Type(key);

            foreach (var modifierKey in modifierKeys.Reverse())
            {
                Release(modifierKey);
            }
        }
    }
}
