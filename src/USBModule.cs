/*
 * Wraps the FTDI D2XX driver for a single device, index 0, behind one static handle and an open
 * flag. Purge, write and read check that flag and do nothing, or return "", while the port is
 * closed. The reset-line methods open the port themselves before driving DTR. Text crosses the
 * link as ISO-8859-1, one byte per character.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace PacerPerformanceSystem
{
    /// <summary>
    /// The USB link to the XPV7 interface unit, through FTDI's D2XX driver (FTD2XX.dll). The
    /// unit's reset line is the DTR line.
    /// </summary>
    internal static class USBModule
    {
        public const string PortOpenText = "USB Port is open.";
        private const uint FT_OK = 0;
        private const uint FT_PURGE_RX = 1;
        private const uint FT_PURGE_TX = 2;

        [DllImport("FTD2XX.dll")]
        private static extern uint FT_Open(int deviceNumber, ref IntPtr handle);
        [DllImport("FTD2XX.dll")]
        private static extern uint FT_Close(IntPtr handle);
        [DllImport("FTD2XX.dll")]
        private static extern uint FT_Purge(IntPtr handle, uint mask);
        [DllImport("FTD2XX.dll")]
        private static extern uint FT_Write(IntPtr handle, byte[] buffer, uint bytesToWrite, ref uint bytesWritten);
        [DllImport("FTD2XX.dll")]
        private static extern uint FT_GetQueueStatus(IntPtr handle, ref uint rxBytes);
        [DllImport("FTD2XX.dll")]
        private static extern uint FT_Read(IntPtr handle, byte[] buffer, uint bytesToRead, ref uint bytesReturned);
        [DllImport("FTD2XX.dll")]
        private static extern uint FT_SetDtr(IntPtr handle);
        [DllImport("FTD2XX.dll")]
        private static extern uint FT_ClrDtr(IntPtr handle);

        //the commands carry single-byte codes (see Configure_Remote_Output), so one byte a character
        private static readonly Encoding PortEncoding = Encoding.GetEncoding("iso-8859-1");
        private static IntPtr FT_Handle = IntPtr.Zero;
        private static bool PortOpen;

        public static string Open_USB_Port()
        {
            if (PortOpen)
                return PortOpenText;
            // Device 0 is the first FTDI device the driver lists, and the driver writes the handle
            // into FT_Handle. On failure the flag stays false, so the next call tries again.
            uint status = FT_Open(0, ref FT_Handle);
            if (status != FT_OK)
                return "USB Port could not be opened: no XPV7 interface unit found (FTDI status " + status + ").";
            PortOpen = true;
            return PortOpenText;
        }

        public static string Close_USB_Port()
        {
            if (!PortOpen)
                return "USB Port was not open.";
            // The close status is not checked: the flag drops either way, so a later Open always
            // calls FT_Open afresh.
            FT_Close(FT_Handle);
            PortOpen = false;
            return "USB Port is closed.";
        }

        //drops what is waiting both ways
        public static void USB_Purge()
        {
            // The two masks OR together to 3, which clears the receive and transmit queues in one
            // call.
            if (PortOpen)
                FT_Purge(FT_Handle, FT_PURGE_RX | FT_PURGE_TX);
        }

        public static void USB_write(ref string Command_Str)
        {
            if (!PortOpen)
                return;
            byte[] bytes = PortEncoding.GetBytes(Command_Str);
            uint written = 0;
            FT_Write(FT_Handle, bytes, (uint)bytes.Length, ref written);
        }

        //all that is waiting, as text; "" when nothing is
        public static string USB_read()
        {
            uint waiting = 0;
            // The queue is asked about only while open, and a failed query is treated like an
            // empty queue.
            if (!PortOpen || FT_GetQueueStatus(FT_Handle, ref waiting) != FT_OK || waiting == 0)
                return "";
            byte[] bytes = new byte[waiting];
            uint received = 0;
            // Only the received count is decoded, so if 12 bytes were waiting but 10 came back,
            // the result has 10 characters.
            FT_Read(FT_Handle, bytes, waiting, ref received);
            return PortEncoding.GetString(bytes, 0, (int)received);
        }

        //the reset line is set after the port was closed, so it opens the port first
        public static void USB_Reset_Line_High()
        {
            // The match holds both when the port was already open and when it opens now. A failure
            // message differs, so DTR is left alone.
            if (Open_USB_Port() == PortOpenText)
                FT_SetDtr(FT_Handle);
        }

        public static void USB_Reset_Line_Low()
        {
            if (Open_USB_Port() == PortOpenText)
                FT_ClrDtr(FT_Handle);
        }
    }
}
