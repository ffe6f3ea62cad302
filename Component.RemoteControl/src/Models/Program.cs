/*
 * Maps a row of the SQLite table "Program" to one hearing-instrument program's stored settings.
 * These are the left and right volume slider values, tinnitus values, other control values,
 * availability flags and a user-chosen name. Id is the table's generated key and is separate from
 * ProgramID.
 */
using SQLite;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using Component.RemoteControl.Helpers;

namespace Component.RemoteControl.Models
{
    [Table("Program")]
    public class Program : BindableBase
    {
        /// <summary>
        /// Database Ids
        /// </summary>
        [PrimaryKey]
        [AutoIncrement]
        public int Id { get; set; }
        public int ProgramID { get; set; }
        public bool IsSelectable { get; set; }
        public int ProgramNameLabel { get; set; }
        public int VcValueLeft { get; set; }
        public int VcValueRight { get; set; }
        public int TinnitusValueLeft { get; set; }
        public int TinnitusValueRight { get; set; }
        public int ScValue { get; set; }
        public int CrossVcValue { get; set; }
        public string UserDefinedName { get; set; }
        public bool CrosVcAvailableLeft { get; set; }
        public bool CrosVcAvailableRight { get; set; }
        public bool VcAvailable { get; set; }
        public bool ScAvailable { get; set; }
        public int SoundControlShape { get; set; }
        public bool TinitusMaskerVcAvailable { get; set; }

        /// <summary>
        /// The SQLite library builds objects for rows through this parameterless constructor.
        /// </summary>
        public Program()
        {
        }

        /// <summary>
        /// Sets only the two volume values; every other column keeps its default, such as 0 or
        /// false, and UserDefinedName stays null.
        /// </summary>
        public Program(int leftVolume, int rightVolume)
        {
            VcValueLeft = leftVolume;
            VcValueRight = rightVolume;
        }

        public override string ToString()
        {
            // Lists eight of the fields; a null UserDefinedName prints as "N/A".
            return $"ProgramID: {ProgramID}, VcValueLeft: {VcValueLeft}, VcValueRight: {VcValueRight}, " +
                   $"TinnitusValueLeft: {TinnitusValueLeft}, TinnitusValueRight: {TinnitusValueRight}, " +
                   $"ScValue: {ScValue}, CrossVcValue: {CrossVcValue}, UserDefinedName: {UserDefinedName ?? "N/A"}";
        }

    }
}
