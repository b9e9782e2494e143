using System.Collections.Generic;

namespace Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisPwd
{
    /// <summary>
    /// Meter password file container.
    /// Contains the complete list of hashed (20 bytes) and cleartext password (12 bytes) levels.
    /// </summary>
    public class MeterPwdDb
    {
        public const int PwdLevels = 8;
        public const int HashedPwdLength = 20;
        /// <summary>
        /// Eight levels of 20-byte hashes: 8 × 20 = 160.
        /// </summary>
        public const int PwdFileLength = 160;
		public const int ClearTextPwdLength = 12;

        public const int SkeletonKeyIdx = 2;
		/// <summary>
		/// Zero-based, so index 7 is the eighth and last level, PwdLevels - 1.
		/// </summary>
		public const int PwdLevel8Idx = 7;

		public long? OrderNumber;
        public long? RadioAddress;
		public string PasswordFileIdent { get; set; }
		public string KeySetId { get; set; }
		public string Skeleton = "";
		public string Password = "";
		public List<byte[]> ListOfHashes = new List<byte[]>();
		public List<byte[]> ListOfPasswords = new List<byte[]>();
    }
}
