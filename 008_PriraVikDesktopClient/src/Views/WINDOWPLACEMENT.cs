/*
 * A sequential-layout, serializable struct holding window placement values: length, flags, show
 * command, minimized and maximized points, normal rectangle and a MachineName string.
 */
using System;
using System.Runtime.InteropServices;

namespace PriraVik.Desktop.Client.Views
{
    [StructLayout(LayoutKind.Sequential)]
    [Serializable]
    public struct WINDOWPLACEMENT
    {
        public int length;
        public int flags;
        public int showCmd;
        public POINT minPosition;
        public POINT maxPosition;
        public RECT normalPosition;
        public string MachineName;
    }
}
