/*
 * Enables or disables every present device of one SetupAPI class whose registry property 0 reads
 * "USBXpress Device". USB opens a device info set for szGuid with only present devices and walks
 * it by index. For each device it reads the property into a 1000-character buffer and hands
 * matches to set. set fills SP_PROPCHANGE_PARAMS for a global ENABLE or DISABLE, copies it and the
 * device data to unmanaged memory, registers them with SetupDiSetClassInstallParams, then runs
 * SetupDiCallClassInstaller.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CyraNex {
    class myUsb {
        [DllImport("setupapi.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern IntPtr SetupDiGetClassDevs(ref Guid guid,
            UInt32 enumerator, IntPtr hwndParent, DIGCF flags);

        [DllImport("setupapi.dll", SetLastError = true)]
        static extern bool SetupDiEnumDeviceInfo(IntPtr pInfoSet, UInt32 dwIndex,
            SP_DEVINFO_DATA devInfoData);

        [DllImport("setupapi.dll", SetLastError = true)]
        static extern bool SetupDiGetDeviceRegistryProperty(IntPtr pInfoSet,
            SP_DEVINFO_DATA DeviceInfoData, UInt32 property,
            UInt32 propertyRegDataType, StringBuilder propertyBuffer,
            UInt32 propertyBufferSize, IntPtr requiredSize);

        [DllImport("setupapi.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern Boolean SetupDiSetClassInstallParams(IntPtr pInfoSet, IntPtr pDevInfoData,
            IntPtr pClassInstallParams, int classInstallParamsSize);

        [DllImport("setupapi.dll", CharSet = CharSet.Auto)]
        static extern Boolean SetupDiCallClassInstaller(DIF installFunction, IntPtr pInfoSet, IntPtr pInfoData);

        /// <summary>
        /// Class passed to SetupDiGetClassDevs; it decides which devices are enumerated.
        /// </summary>
        Guid szGuid = new Guid("36fc9e60-c465-11cf-8056-444553540000");

        [StructLayout(LayoutKind.Sequential)]
        class SP_DEVINFO_DATA {
            /// <summary>
            /// SetupAPI checks cbSize, so it is set to the marshalled size of this layout.
            /// </summary>
            public Int32 cbSize = Marshal.SizeOf(typeof(SP_DEVINFO_DATA));
            public Guid classGuid = Guid.Empty;
            public Int32 devInst = 0;
            public IntPtr reserved = IntPtr.Zero;
        }

        [StructLayout(LayoutKind.Sequential)]
        class SP_CLASSINSTALL_HEADER {
            public Int32 cbSize;
            public DIF installFunction;
        }

        [StructLayout(LayoutKind.Sequential)]
        class SP_PROPCHANGE_PARAMS {
            /// <summary>
            /// Header first, with sequential layout, so the unmanaged block begins with cbSize and
            /// installFunction, followed by the change fields.
            /// </summary>
            public SP_CLASSINSTALL_HEADER classInstallHeader = new SP_CLASSINSTALL_HEADER();
            public DICS stateChange;
            public DICS scope;
            public Int32 hwProfile;
        }

        enum DIGCF : uint {
            DEFAULT = 1,
            PRESENT = 2,
            ALLCLASSES = 4,
            PROFILE = 8,
            DEVICEINTERFACE = 16,
        };

        /// Device installation action.
        enum DIF : uint {
            PROPERTYCHANGE = 0x00000012,
        };

        /// Specifies how the driver is to be affected by a state change.
        enum DICS : int {
            FLAG_GLOBAL = 1,
            FLAG_CONFIGSPECIFIC = 2,
            /// <summary>
            /// These share values with the FLAG_ members because they go into the stateChange
            /// field, while the flags go into scope.
            /// </summary>
            ENABLE = 1,
            DISABLE = 2,
        };

        public void USB(bool plug) {
            IntPtr pDevInfo = SetupDiGetClassDevs(ref szGuid, 0, IntPtr.Zero, DIGCF.PRESENT);
            SP_DEVINFO_DATA devInfoData = new SP_DEVINFO_DATA();
            StringBuilder propertyBuffer = new StringBuilder(1000);

            // Stops at the first index where SetupDiEnumDeviceInfo fails, meaning no further
            // device; the same devInfoData object is refilled each round.
            for (uint i = 0; SetupDiEnumDeviceInfo(pDevInfo, i, devInfoData); i++) {
                bool result = SetupDiGetDeviceRegistryProperty(pDevInfo,
                    devInfoData, 0x0, 0, propertyBuffer, 1000, IntPtr.Zero);
                // One failed read shows the Win32 error code and ends the whole scan, leaving
                // later devices unchanged.
                if (!result) {
                    MessageBox.Show("Win32错误: " + Marshal.GetLastWin32Error());
                    return;
                }

                string property = propertyBuffer.ToString();
                // Exact, case-sensitive match; all other devices are skipped.
                if (property != "USBXpress Device") continue;

                set(pDevInfo, devInfoData, DICS.FLAG_GLOBAL, plug ? DICS.ENABLE : DICS.DISABLE);
            }
        }

        /// <summary>
        /// Returns true only when both SetupAPI calls succeed; USB ignores the result.
        /// </summary>
        bool set(IntPtr pDevInfo, SP_DEVINFO_DATA devInfoData, DICS scope, DICS stateChange) {
            SP_PROPCHANGE_PARAMS propChange = new SP_PROPCHANGE_PARAMS();
            propChange.classInstallHeader.cbSize = Marshal.SizeOf(typeof(SP_CLASSINSTALL_HEADER));
            propChange.classInstallHeader.installFunction = DIF.PROPERTYCHANGE;
            propChange.scope = scope;
            propChange.stateChange = stateChange;
            propChange.hwProfile = 0;

            // devInst stays 0 when the enumeration did not fill it, and then nothing is sent.
            if (devInfoData.devInst != 0) {
                int structSize = Marshal.SizeOf(devInfoData);
                IntPtr devInfoPtr = Marshal.AllocHGlobal(structSize);
                Marshal.StructureToPtr(devInfoData, devInfoPtr, true);

                int propChangeSize = Marshal.SizeOf(propChange);
                IntPtr propChangePtr = Marshal.AllocHGlobal(propChangeSize);
                Marshal.StructureToPtr(propChange, propChangePtr, true);
                int size = Marshal.SizeOf(typeof(SP_PROPCHANGE_PARAMS));

                bool result = SetupDiSetClassInstallParams(pDevInfo, devInfoPtr,
                    propChangePtr, size);
                // The installer reads the parameters registered just before, so
                // SetupDiSetClassInstallParams must precede this call.
                if (result && SetupDiCallClassInstaller(DIF.PROPERTYCHANGE, pDevInfo, devInfoPtr))
                    return true;
            }
            return false;
        }
    }
}
