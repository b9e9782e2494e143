/*
 * Holds one meter's password data: size constants, identifying fields, and lists of hashed and
 * clear-text passwords per level, filled from JSON by RequestPwdFileFromDb.
 */
using System.IO;
using System.Collections.Generic;

namespace Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisPwd
{
    public partial class MeterPwdDb
    {
        public const int PwdLevels = 8;
        public const int HashedPwdLength = 20;
        /// <summary>
        /// Eight levels of 20-byte hashes give 8 × 20 = 160 bytes.
        /// </summary>
        public const int PwdFileLength = HashedPwdLength * PwdLevels;   // 160
        public const int ClearTextPwdLength = 12;
        public const int SkeletonKeyIdx = 2;
        public const int PwdLevel8Idx = 7;

        public string PasswordFileIdent { get; set; }      // File ident
        public string KeySetId { get; set; }               // KeySetID
        public long? OrderNumber = null;                    // OrderNumber
        public long? RadioAddress = null;                   // Radio address
        public string Skeleton = "";                        // Skeletonkey
        public string Password = "";                        // Password


        /// <summary>
        /// Контейнер съдържащ паролата
        /// </summary>
        public List<byte[]> ListOfHashes = new List<byte[]>();
        /// <summary>
        /// SetPwdFromSkeletonToLvl8inDd sends the last entry, decoded as UTF-8, as the level 8
        /// password; an empty list makes that call return false.
        /// </summary>
        public List<byte[]> ListOfPasswords = new List<byte[]>();

        public MeterPwdDb()
        {
        }
    }
}
