using System;

namespace HardCtrl {
	/// <summary>Input of the licence key's program "0001": the current time.</summary>
	public class Input {
		public long time;
		/// <summary>The time as 8 little-endian bytes.</summary>
		public byte[] Bytes { get { return BitConverter.GetBytes(time); } }
	}

	/// <summary>Reply of the licence key's program "0001": the edition as a 4-byte integer.</summary>
	public class Output {
		public bool ok = false;
		/// <summary>The edition; negative when the key grants none.</summary>
		public int version = -1;

		public void Parse(byte[] data) {
			ok = data != null && data.Length >= 4;
			version = ok ? BitConverter.ToInt32(data, 0) : -1;
		}
	}
}
