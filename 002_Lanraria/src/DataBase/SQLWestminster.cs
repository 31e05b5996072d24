/*
 * Keeps Westminster question-and-answer rows, each with a Read flag, in a SQLite file through
 * sqlite-net, and opens a new connection for each call. createDBWestminster creates the folder and
 * table once. selectWestminster and viewWestminster map rows into WestminsterItem and
 * WestminsterItems from Share.Models, and writes log errors and return false. Most methods catch
 * only SQLiteException, so other exceptions reach the caller.
 */
using Android.Util;
using Share.Models;
using SQLite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static Android.Provider.MediaStore.Audio;

namespace Lanraria.DataBase
{
    public class SQLWestminster
    {
        /// <summary>
        /// Resolves to a folder one level above the personal documents folder; each method joins
        /// the file name onto it.
        /// </summary>
        string dblibrary = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "../dbWestminster/");
        string westDB = "Westminster.db";

        public bool createDBWestminster()
        {
            try
            {
                if (!Directory.Exists(dblibrary))
                {
                    Directory.CreateDirectory(dblibrary);
                }

                var file = Path.Combine(dblibrary, westDB);
                // An existing file counts as success without checking that the table exists.
                if (File.Exists(file))
                {
                    return true;
                }

                using (var con = new SQLiteConnection(Path.Combine(dblibrary, westDB), true))
                {
                    con.CreateTable<Westminster>();
                    return true;
                }
            }
            catch (SQLiteException SqlEx)
            {
                Log.Info("SQLiteEx", SqlEx.Message);
                return false;
            }
        }

        /// <summary>
        /// Deletes the whole file. A missing folder or file counts as success, and any exception
        /// gives false.
        /// </summary>
        public bool deleteDBWestminster()
        {
            try
            {
                if (!Directory.Exists(dblibrary))
                    return true;

                var file = Path.Combine(dblibrary, westDB);
                if (File.Exists(file))
                {
                    File.Delete(file);
                    return true;
                }

                return true;
            }
            catch (Exception e)
            {
                Log.Info("SQLiteEx", e.Message);
                return false;
            }
        }

        /// <summary>
        /// Westminster declares no key attributes, so Idx is stored as supplied. Callers must set
        /// it for update, delete and view to find the row.
        /// </summary>
        public bool insertWestminster(Westminster westItem)
        {
            try
            {
                using (var con = new SQLiteConnection(Path.Combine(dblibrary, westDB), true))
                {
                    con.Insert(westItem);
                    return true;
                }
            }
            catch (SQLiteException SqlEx)
            {
                Log.Info("SQLiteEx", SqlEx.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads the whole table without any ordering. On a SQLite error the result carries "E",
        /// the message and a count of 0.
        /// </summary>
        public WestminsterItem selectWestminster()
        {
            try
            {
                using (var con = new SQLiteConnection(Path.Combine(dblibrary, westDB), true))
                {
                    List<Westminster> lstData = new List<Westminster>();
                    lstData = con.Table<Westminster>().ToList();

                    WestminsterItem item = new WestminsterItem();
                    item.ReturnCode = "S";
                    foreach (var data in lstData)
                    {
                        WestminsterItems d = new WestminsterItems();
                        d.Idx = data.Idx;
                        d.Read = data.Read;
                        d.Qnum = data.Qnum;
                        d.Question = data.Question;
                        d.Answer = data.Answer;
                        item.Items.Add(d);
                    }
                    item.TotalRowCount = lstData.Count;
                    return item;

                }
            }
            catch (SQLiteException SqlEx)
            {
                Log.Info("SQLiteEx", SqlEx.Message);
                WestminsterItem item = new WestminsterItem();
                item.ReturnCode = "E";
                item.ReturnMessage = SqlEx.Message;
                item.TotalRowCount = 0;
                return item;
            }
        }

        /// <summary>
        /// Sets Read on the row with this Idx. An Idx that matches nothing changes no row and still
        /// returns true.
        /// </summary>
        public bool updateWestminster(int idx, bool value)
        {
            try
            {
                using (var con = new SQLiteConnection(Path.Combine(dblibrary, westDB), true))
                {
                    con.Query<Westminster>("UPDATE Westminster set Read=? Where Idx=?", value, idx);

                    return true;
                }
            }
            catch (SQLiteException SqlEx)
            {
                Log.Info("SQLiteEx", SqlEx.Message);
                return false;
            }
        }

        /// <summary>
        /// Removes the rows with this Idx; returns true even if nothing matched.
        /// </summary>
        public bool deleteWestminster(int idx)
        {
            try
            {
                using (var con = new SQLiteConnection(Path.Combine(dblibrary, westDB), true))
                {
                    con.Query<Westminster>("DELETE FROM Westminster WHERE Idx=?", idx);

                    return true;
                }
            }
            catch (SQLiteException SqlEx)
            {
                Log.Info("SQLiteEx", SqlEx.Message);
                return false;
            }
        }

        /// <summary>
        /// Removes every row but keeps the table, unlike dropWestminster.
        /// </summary>
        public bool deleteAllWestminster()
        {
            try
            {
                using (var con = new SQLiteConnection(Path.Combine(dblibrary, westDB), true))
                {
                    con.Query<Westminster>("DELETE FROM Westminster");

                    return true;
                }
            }
            catch (SQLiteException SqlEx)
            {
                Log.Info("SQLiteEx", SqlEx.Message);
                return false;
            }
        }

        /// <summary>
        /// Drops the table but keeps the file, so createDBWestminster then returns true without
        /// recreating the table.
        /// </summary>
        public bool dropWestminster()
        {
            try
            {
                using (var con = new SQLiteConnection(Path.Combine(dblibrary, westDB), true))
                {
                    con.DropTable<Westminster>();
                    return true;
                }
            }
            catch (Exception e)
            {
                Log.Info("SQLiteEx", e.Message);
                return false;
            }
        }

        /// <summary>
        /// Copies only the first matching row. An Idx with no row makes the indexing throw
        /// ArgumentOutOfRangeException, which the SQLiteException handler does not catch; null
        /// comes back only on a SQLite error.
        /// </summary>
        public WestminsterItems viewWestminster(int idx)
        {
            try
            {
                using (var con = new SQLiteConnection(Path.Combine(dblibrary, westDB), true))
                {
                    List<Westminster> lstData = new List<Westminster>();
                    lstData = con.Query<Westminster>("SELECT * FROM Westminster WHERE Idx=?", idx);

                    WestminsterItems d = new WestminsterItems();
                    d.Idx = lstData[0].Idx;
                    d.Read = lstData[0].Read;
                    d.Qnum = lstData[0].Qnum;
                    d.Question = lstData[0].Question;
                    d.Answer = lstData[0].Answer;
                    return d;

                }
            }
            catch (SQLiteException SqlEx)
            {
                Log.Info("SQLiteEx", SqlEx.Message);
                return null;
            }
        }
    }

    /// <summary>
    /// Row model; Qnum is stored as text, and Read is the flag that updateWestminster sets.
    /// </summary>
    public class Westminster
    {
        public int Idx { get; set; }
        public bool Read { get; set; }
        public string Qnum { get; set; }
        public string Question { get; set; }
        public string Answer { get; set; }
    }
}
