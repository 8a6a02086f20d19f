/*
 * Stores a job record in a local SQLite table through sqlite-net attributes. Only ID, PKID, the
 * four check flags, IsSent and SentDate are mapped to columns. Every member marked [Ignore] lives
 * only in memory: JobCode, the picture and signature bytes, their file names and JobUpdates.
 */
using SQLite;

using System;
using System.Collections.ObjectModel;

namespace ZalleDor.Models
{
    public class JobDTO
    {
        #region properties
        /// <summary>
        /// ID is the local row key, which sqlite-net assigns on insert. PKID is an ordinary column
        /// kept separately.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        public long PKID { get; set; }
        public bool IsInstallerBehaviour { get; set; }
        public bool IsSTBRemoteControl { get; set; }
        public bool IsFineProduct { get; set; }
        public bool IsPictureQuality { get; set; }
        /// <summary>
        /// IsSent is an int rather than a bool, so values other than 0 and 1 can be stored and read
        /// back.
        /// </summary>
        public int IsSent { get; set; }
        public DateTime SentDate { get; set; }
        /// <summary>
        /// Each [Ignore] member below is skipped by the table mapping, so it is empty on a row read
        /// back from the database and must be filled again in memory.
        /// </summary>
        [Ignore]
        public string JobCode { get; set; }
        [Ignore]
        public byte[] SatMeterFileByBytes { get; set; }
        [Ignore]
        public byte[] TVFileByBytes { get; set; }
        [Ignore]
        public byte[] SignatureFileByBytes { get; set; }
        [Ignore]
        public byte[] DishPictureFileBytes { get; set; }
        [Ignore]
        public byte[] LevelMeterFileByBytes { get; set; }
        [Ignore]
        public byte[] SkewFileByBytes { get; set; }
        [Ignore]
        public byte[] ElevationFileByBytes { get; set; }
        [Ignore]
        public byte[] NIDBackFileByBytes { get; set; }
        [Ignore]
        public string DishPictureFileNameWithExtention { get; set; }
        [Ignore]
        public string SatMeterFileNameWithExtension { get; set; }
        [Ignore]
        public string TVFileNameWithExtension { get; set; }
        [Ignore]
        public string SignatureFileNameWithExtension { get; set; }
        [Ignore]
        public string LevelFileNameWithExtension { get; set; }
        [Ignore]
        public string SkewFileNameWithExtension { get; set; }
        [Ignore]
        public string ElevationFileNameWithExtension { get; set; }
        [Ignore]
        public string NIDBackFileNameWithExtension { get; set; }
        [Ignore]
        public ObservableCollection<MyJobUpdate> JobUpdates { get; set; }
        #endregion
    }
}
