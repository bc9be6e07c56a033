// Stand-in for the ET199 USB licence-key SDK (the native ETEnum/ETOpen/ETControl/ETVerifyPin/
// ETExecute/ETClose library that g.CHECK() talks to). The key cannot be had here, so this stand-in
// always answers "no key": ETEnum finds no device, and every other call fails the same way.
// Compiled into HardCtrl.dll (see HardCtrl/HardCtrl.csproj).
using System;

namespace HardCtrl {
	public static class Et199 {
		public const uint ET_SUCCESS = 0;
		/// <summary>No ET199 device is plugged in.</summary>
		public const uint ET_E_NO_DEVICE = 0xF0000003;

		public static uint ETEnum(byte[] ids, ref uint n) { n = 0; return ET_E_NO_DEVICE; }
		public static uint ETOpen(byte[] id) { return ET_E_NO_DEVICE; }
		public static uint ETControl(byte[] id, uint code, byte[] inBuf, int inLen, byte[] outBuf, int outLen, ref uint retLen) { retLen = 0; return ET_E_NO_DEVICE; }
		public static uint ETVerifyPin(byte[] id, byte[] pin, int len, int type) { return ET_E_NO_DEVICE; }
		public static uint ETExecute(byte[] id, string file, byte[] inBuf, int inLen, byte[] outBuf, int outLen, ref uint retLen) { retLen = 0; return ET_E_NO_DEVICE; }
		public static uint ETClose(byte[] id) { return ET_E_NO_DEVICE; }

		/// <summary>Reports a failed key call; key failures are silent for the user.</summary>
		public static void Msg(uint ret, string op) {
			System.Diagnostics.Debug.WriteLine("ET199 " + op + ": 0x" + ret.ToString("X8"));
		}
		/// <summary>Upper-case hex without separators, e.g. {0x29,0x2E} gives "292E".</summary>
		public static string HexStr(byte[] bytes) {
			return BitConverter.ToString(bytes).Replace("-", "");
		}
	}
}
