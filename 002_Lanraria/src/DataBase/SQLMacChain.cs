/*
 * Keeps a local SQLite store of MacHistory rows. Each row holds a Year/Month/Day key and four
 * slots of MacNumber, Bible and Read flag. Every method opens its own connection to the file under
 * dblibrary and closes it through using, so no connection is shared between calls.
 * createDBMacChain must have run once so the MacHistory table exists before insert, update or
 * select can work. Failures are logged under the "SQLiteEx" tag and turned into a false return, a
 * count of 0, or a result whose ReturnCode is "E".
 */
using System;
using System.Collections.Generic;
using System.IO;

using Android.Content;
using Android.Mtp;
using SQLite;

namespace Lanraria.DataBase
{
    public class SQLMacChain
    {
        #region ♣ 변수정의

        /// <summary>
        /// Combining the Personal folder with "../dbMacChain/" points to a dbMacChain directory
        /// beside the personal folder, not inside it; every method builds the database path from
        /// this value plus MacDB.
        /// </summary>
        string dblibrary = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), @"../dbMacChain/");

        #region ▶ 위치 툴팁 및 마냐스 도장깨기 텍스트 DB 영역
        // 저장소(DB는 비로그인 시에도 상용가능) 
        string MacDB = "MacChain.db";

        /// <summary>
        /// Creates the folder and the database file on first use, and returns true when both
        /// already exist. The table is created only when the file is missing, so an existing file
        /// keeps whatever schema it has. Only SQLiteException is caught, so a failure while
        /// creating the directory reaches the caller instead of returning false.
        /// </summary>
        public bool createDBMacChain()
        {
            try
            {
                if (!System.IO.Directory.Exists(dblibrary))
                {
                    System.IO.Directory.CreateDirectory(dblibrary);
                }

                String file = System.IO.Path.Combine(dblibrary, MacDB);

                if (!System.IO.File.Exists(file))
                {
                    // Opening the connection creates the file, and CreateTable then adds the
                    // MacHistory table mapped from that class.
                    using (SQLiteConnection conn = new SQLiteConnection(System.IO.Path.Combine(dblibrary, MacDB), true))
                    {
                        //Create Table
                        conn.CreateTable<MacHistory>();
                        return true;
                    }
                }

                return true;
            }
            catch (SQLiteException e)
            {
                Android.Util.Log.Info("SQLiteEx", e.Message);
                return false;
            }
        }

        /// <summary>
        /// DB 삭제
        /// </summary>
        public bool deleteDBMacChain()
        {
            // Deletes only the database file and leaves the dbMacChain folder in place. A missing
            // folder or file still counts as success, and any exception, IO errors included, is
            // logged and gives false.
            try
            {
                if (!System.IO.Directory.Exists(dblibrary))
                {
                    return true;
                }

                String file = System.IO.Path.Combine(dblibrary, MacDB);
                
                if (System.IO.File.Exists(file))
                {
                    System.IO.File.Delete(file);
                    return true;
                }
                return true;
            }
            catch (System.Exception e)
            {
                Android.Util.Log.Info("SQLiteEx", e.Message);
                return false;
            }
        }

        /// <summary>
        /// Inserts the row as given on a fresh connection; the result is false only when SQLite
        /// throws, for example when createDBMacChain has not yet made the table.
        /// </summary>
        public bool insertMacChain(MacHistory Item)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(System.IO.Path.Combine(dblibrary, MacDB), true))
                {
                    conn.Insert(Item);
                    return true;
                }
            }
            catch (SQLiteException e)
            {
                Android.Util.Log.Info("SQLiteEx", e.Message);
                return false;
            }
        }

        /// <summary>
        /// Sets Read flag number idx (1 to 4) on every row whose Year, Month and Day match; Query
        /// runs the UPDATE and its empty result is discarded. Example: idx 3 with value true sets
        /// Read3 to true on all rows for y, m, d. An idx outside 1 to 4 runs no statement, and a
        /// date with no rows changes nothing, yet both cases still return true.
        /// </summary>
        public bool updateMacChain(int y, int m, int d, int idx, bool value)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(System.IO.Path.Combine(dblibrary, MacDB), true))
                {
                    switch (idx)
                    {
                        case 1:
                            conn.Query<MacHistory>("UPDATE MacHistory set Read1=? Where Year=? AND Month=? AND Day=?", value, y, m, d);
                            break;
                        case 2:
                            conn.Query<MacHistory>("UPDATE MacHistory set Read2=? Where Year=? AND Month=? AND Day=?", value, y, m, d);
                            break;
                        case 3:
                            conn.Query<MacHistory>("UPDATE MacHistory set Read3=? Where Year=? AND Month=? AND Day=?", value, y, m, d);
                            break;
                        case 4:
                            conn.Query<MacHistory>("UPDATE MacHistory set Read4=? Where Year=? AND Month=? AND Day=?", value, y, m, d);
                            break;
                    }
                    return true;
                }
            }
            catch (SQLiteException e)
            {
                Android.Util.Log.Info("SQLiteEx", e.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns rows newest first by Idx, filtered by the pair (y, m): (0, 0) gives all rows, (y
        /// &gt; 0, 0) one year, and (y &gt; 0, m &gt; 0) one month. Any other pair, such as y 0
        /// with m 5 or a negative value, matches no branch and returns an "S" result with an empty
        /// list and TotalRowCount 0.
        /// </summary>
        public MacHistoryItem selectSermonBookMark(int y, int m)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(System.IO.Path.Combine(dblibrary, MacDB), true))
                {
                    MacHistoryItem item = new MacHistoryItem();
                    item.Items = new List<MacHistory>();
                    item.ReturnCode = "S";
                    List<MacHistory> rows = new List<MacHistory>();
                    if (y == 0 && m == 0)
                        rows = conn.Query<MacHistory>("SELECT * FROM MacHistory ORDER BY Idx DESC");
                    else if (y > 0 && m == 0)
                        rows = conn.Query<MacHistory>("SELECT * FROM MacHistory WHERE Year=? ORDER BY Idx DESC", y);
                    else if (y > 0 && m > 0)
                        rows = conn.Query<MacHistory>("SELECT * FROM MacHistory WHERE Year=? AND Month=? ORDER BY Idx DESC", y, m);
                        
                    // Each row is copied field by field into a new MacHistory, so Items holds
                    // separate objects in the same order as the query.
                    foreach (var eachrow in rows)
                    {
                        MacHistory History = new MacHistory();
                        History.Idx = eachrow.Idx;
                        History.Year = eachrow.Year;
                        History.Month = eachrow.Month;
                        History.Day = eachrow.Day;
                        History.MacNumber1 = eachrow.MacNumber1;
                        History.Bible1 = eachrow.Bible1;
                        History.Read1 = eachrow.Read1;
                        History.MacNumber2 = eachrow.MacNumber2;
                        History.Bible2 = eachrow.Bible2;
                        History.Read2 = eachrow.Read2;
                        History.MacNumber3 = eachrow.MacNumber3;
                        History.Bible3 = eachrow.Bible3;
                        History.Read3 = eachrow.Read3;
                        History.MacNumber4 = eachrow.MacNumber4;
                        History.Bible4 = eachrow.Bible4;
                        History.Read4 = eachrow.Read4;
                        item.Items.Add(History);
                    }
                    // TotalRowCount equals the number of rows read, which is also Items.Count.
                    item.TotalRowCount = rows.Count;
                    return item;
                }
            }
            catch (System.Exception e)
            {
                // On any failure the result carries ReturnCode "E", the exception message and a
                // count of 0, and Items is left unset.
                Android.Util.Log.Info("SQLiteEx", e.Message);
                var item = new MacHistoryItem();
                item.ReturnCode = "E";
                item.ReturnMessage = e.Message;
                item.TotalRowCount = 0;
                return item;
            }
        }

        /// <summary>
        /// Counts the rows stored for one exact day, so a result above 0 means that day already has
        /// at least one row. An error is logged and also yields 0.
        /// </summary>
        public int checkSermonBookMark(int y, int m, int d)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(System.IO.Path.Combine(dblibrary, MacDB), true))
                {
                    List<MacHistory> rows = new List<MacHistory>();
                    rows = conn.Query<MacHistory>("SELECT * FROM MacHistory WHERE Year=? AND Month=? AND Day=?", y, m ,d);
                    return rows.Count;
                }
            }
            catch (System.Exception e)
            {
                Android.Util.Log.Info("SQLiteEx", e.Message);
                return 0;
            }
        }

        #endregion

        #endregion
    }

    /// <summary>
    /// Result wrapper that adds the row list to BaseItem; selectSermonBookMark fills ReturnCode,
    /// ReturnMessage and TotalRowCount, which come from the base class.
    /// </summary>
    public class MacHistoryItem : Share.Models.BaseItem
    {
        public List<MacHistory> Items { get; set; }
    }
}
