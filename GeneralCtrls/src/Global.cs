using System;
using System.Runtime.InteropServices;

namespace GeneralCtrls
{
    public static class Global
    {
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Auto)]
        private static extern IntPtr kernel32_LoadLibrary(string lpFileName);

        /// <summary>
        /// 载入动态库; IntPtr.Zero when it fails (kernel32 is missing under Mono).
        /// </summary>
        public static IntPtr LoadLibrary(string lpFileName)
        {
            try { return kernel32_LoadLibrary(lpFileName); }
            catch (TypeLoadException) { return IntPtr.Zero; }
        }
    }
}
