/*
 * Stores sermon bookmarks in a SQLite file through sqlite-net and opens a new connection for each
 * call. createDBSermonBookMark creates the folder and table and must run first, since the other
 * methods assume the table exists. selectSermonBookMark maps rows into SermonBookMarkItem and
 * SermonBookMarkItems with ReturnCode "S" or "E". The other methods log any error and report it as
 * false or 0.
 */
using Android.Util;
using Share.Models;
using SQLite;
using System;
using System.Collections.Generic;
using System.IO;
using static Android.Provider.MediaStore.Audio;

namespace Lanraria.DataBase
{
    public class SQLSermonBookMark
    {
        /// <summary>
        /// Resolves to a folder one level above the personal documents folder; each method joins
        /// the file name onto it.
        /// </summary>
        string dblibrary = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "../dbSermonBookMark/");
        string bookmarkDB = "SermonBookMark.db";

        /// <summary>
        /// Only SQLiteException becomes false; an I/O error from creating the folder reaches the
        /// caller.
        /// </summary>
        public bool createDBSermonBookMark()
        {
            try
            {
                if (!Directory.Exists(dblibrary))
                {
                    Directory.CreateDirectory(dblibrary);
                }

                var file = Path.Combine(dblibrary, bookmarkDB);
                // An existing file counts as success without checking that the table exists.
                if (File.Exists(file))
                {
                    return true;
                }

                using (var con = new SQLiteConnection(Path.Combine(dblibrary, bookmarkDB), true))
                {
                    con.CreateTable<SermonBookMark>();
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
        public bool deleteDBSermonBookMark()
        {
            try
            {
                if (!Directory.Exists(dblibrary))
                    return true;

                var file = Path.Combine(dblibrary, bookmarkDB);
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
        /// Always adds a new row, with Idx set by SQLite. Mid is not checked for duplicates, so
        /// bookmarking the same sermon twice gives two rows, and both deleteBookMark and
        /// checkSermonBookMark see both.
        /// </summary>
        public bool insertSermonBookMark(SermonBookMark Item)
        {
            try
            {
                using (var con = new SQLiteConnection(Path.Combine(dblibrary, bookmarkDB), true))
                {
                    con.Insert(Item);
                    return true;
                }
            }
            catch (SQLiteException SqlEx)
            {
                Log.Info("SQLiteEx", SqlEx.Message);
                return false;
            }
        }

        public SermonBookMarkItem selectSermonBookMark(string searchText)
        {
            try
            {
                using (var con = new SQLiteConnection(Path.Combine(dblibrary, bookmarkDB), true))
                {
                    SermonBookMarkItem item = new SermonBookMarkItem();
                    item.Items = new List<SermonBookMarkItems>();
                    item.ReturnCode = "S";

                    List<SermonBookMark> lstData = new List<SermonBookMark>();
                    // Blank or whitespace-only text lists every bookmark, highest Idx first. A
                    // null searchText throws in Trim and is returned as "E".
                    if (searchText.Trim() == string.Empty)
                        lstData = con.Query<SermonBookMark>("SELECT * FROM SermonBookMark ORDER BY Idx DESC");
                    else
                    {
                        string query = "SELECT * FROM SermonBookMark WHERE Subject LIKE ? OR SISubject LIKE ? OR ActorName LIKE ? ORDER BY Idx DESC";
                        // The same pattern is bound to all three placeholders. For example,
                        // "grace" becomes "%grace%" and matches anywhere in Subject, SISubject or
                        // ActorName. The untrimmed text is used, so " grace" keeps its space, and
                        // any % or _ typed by the user act as wildcards.
                        string pattern = "%" + searchText + "%";
                        lstData = con.Query<SermonBookMark>(query, pattern, pattern, pattern);
                    }
                    foreach (var data in lstData)
                    {
                        SermonBookMarkItems d = new SermonBookMarkItems();
                        d.Idx       = data.Idx;
                        d.Mid       = data.Mid;
                        d.SISubject = data.SISubject;
                        d.Subject   = data.Subject;
                        d.ActorName = data.ActorName;
                        d.SermonDate= data.SermonDate;
                        d.RegDate   = data.RegDate;
                        item.Items.Add(d);
                    }
                    // When a search is given, this counts only the matching rows, not the whole
                    // table.
                    item.TotalRowCount = lstData.Count;
                    return item;
                }
            }
            catch (Exception e)
            {
                Log.Info("SQLiteEx", e.Message);
                // Any error, including a missing table, returns "E" with the message and a count
                // of 0; Items is not filled on this path.
                SermonBookMarkItem item = new SermonBookMarkItem();
                item.ReturnCode = "E";
                item.ReturnMessage = e.Message;
                item.TotalRowCount = 0;
                return item;
            }
        }

        /// <summary>
        /// All deletes run in one transaction: if any fails, Rollback keeps every row and the
        /// result is false. An empty list commits nothing and returns true.
        /// </summary>
        public bool transacDelSermonBookMark(List<SermonBookMark> item)
        {
            try
            {
                using (var con = new SQLiteConnection(Path.Combine(dblibrary, bookmarkDB), true))
                {
                    con.BeginTransaction();
                    try
                    {
                        for (int i = 0; i < item.Count; i++)
                            con.Query<SermonBookMark>("DELETE FROM SermonBookMark WHERE Idx=?", item[i].Idx);

                        con.Commit();
                        return true;
                    }
                    catch (Exception e)
                    {
                        Log.Info("SQLiteEx", e.Message);
                        con.Rollback();
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                Log.Info("SQLiteEx", e.Message);
                return false;
            }
        }

        /// <summary>
        /// Removes every row with this Mid, including duplicates; returns true even if nothing
        /// matched.
        /// </summary>
        public bool deleteBookMark(int mid)
        {
            try
            {
                using (var con = new SQLiteConnection(Path.Combine(dblibrary, bookmarkDB), true))
                {
                    con.Query<SermonBookMark>("DELETE FROM SermonBookMark WHERE Mid=?", mid);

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
        /// Drops the table but keeps the file, so createDBSermonBookMark then returns true without
        /// recreating the table, because the file exists.
        /// </summary>
        public bool dropTable()
        {
            try
            {
                using (var con = new SQLiteConnection(Path.Combine(dblibrary, bookmarkDB), true))
                {
                    con.DropTable<SermonBookMark>();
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
        /// A count above 0 means the sermon is bookmarked. Errors also return 0.
        /// </summary>
        public int checkSermonBookMark(int mid)
        {
            try
            {
                using (var con = new SQLiteConnection(Path.Combine(dblibrary, bookmarkDB), true))
                {
                    List<SermonBookMark> lstData = new List<SermonBookMark>();

                    lstData = con.Query<SermonBookMark>("SELECT * FROM SermonBookMark WHERE Mid=?", mid);
                    return lstData.Count;
                }
            }
            catch (Exception e)
            {
                Log.Info("SQLiteEx", e.Message);
                return 0;
            }
        }
    }

    /// <summary>
    /// Row model; Idx is assigned by SQLite, and both dates are stored as text.
    /// </summary>
    public class SermonBookMark
    {
        [PrimaryKey, AutoIncrement]
        public int Idx { get; set; }
        public int Mid { get; set; }
        public string SISubject { get; set; }
        public string Subject { get; set; }
        public string ActorName { get; set; }
        public string SermonDate { get; set; }
        public string RegDate { get; set; }
    }
}
