/*
 * Row model for sqlite-net: a date split into Year, Month and Day, plus four numbered groups of
 * MacNumber, Bible and Read.
 */
using SQLite;
using Share.Models;

namespace Lanraria.DataBase
{
    public class MacHistory
    {
        /// <summary>
        /// SQLite assigns Idx on insert.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Idx { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public int Day { get; set; }
        public int MacNumber1 { get; set; }
        public string Bible1 { get; set; }
        public bool Read1 { get; set; }
        public int MacNumber2 { get; set; }
        public string Bible2 { get; set; }
        public bool Read2 { get; set; }
        public int MacNumber3 { get; set; }
        public string Bible3 { get; set; }
        public bool Read3 { get; set; }
        public int MacNumber4 { get; set; }
        public string Bible4 { get; set; }
        public bool Read4 { get; set; }
    }
}
