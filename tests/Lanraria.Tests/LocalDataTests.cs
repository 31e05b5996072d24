/*
 * Exercises the SQLite-backed stores directly, without a phone. Each test creates a database, then
 * inserts, reads, updates and deletes rows, and ends by dropping the table or deleting the
 * database. The stores place their files under HOME, so the constructor points HOME at a fresh
 * temporary folder, and Dispose restores the old value and deletes the folder. Read results carry
 * ReturnCode S on success and E once the table or database is gone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lanraria.DataBase;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lanraria.Tests
{
    // The SQLite stores keep their files in $HOME/Documents/../dbX/: each test gets a HOME of its own.
    public class LocalDataTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance per test, so a new GUID here gives each test its own folder.
        /// </summary>
        readonly string home = Path.Combine(Path.GetTempPath(), "lanraria-home-" + Guid.NewGuid().ToString("N"));
        readonly string oldHome = Environment.GetEnvironmentVariable("HOME");

        public LocalDataTests()
        {
            // Documents is created because the stores' path passes through it before climbing to
            // its parent.
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", home);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("HOME", oldHome);
            // The recursive delete also removes the db folders the stores created.
            Directory.Delete(home, true);
        }

        [Fact]
        public void SermonBookMarksAreStoredSearchedAndDeleted()
        {
            SQLSermonBookMark store = new SQLSermonBookMark();
            Assert.True(store.createDBSermonBookMark());
            Assert.True(File.Exists(Path.Combine(home, "dbSermonBookMark", "SermonBookMark.db")));
            store.insertSermonBookMark(new SermonBookMark { Mid = 7, Subject = "믿음의 길", SISubject = "로마서 강해", ActorName = "김목사", SermonDate = "2026-12-06", RegDate = "2026-12-10" });
            store.insertSermonBookMark(new SermonBookMark { Mid = 8, Subject = "소망", SISubject = "시편", ActorName = "이목사", SermonDate = "2026-12-13", RegDate = "2026-12-10" });

            // An empty search returns every row. The row inserted second, Mid 8, comes first.
            var all = store.selectSermonBookMark("");
            Assert.Equal("S", all.ReturnCode);
            Assert.Equal(2, all.TotalRowCount);
            Assert.Equal(new[] { 8, 7 }, all.Items.Select(i => i.Mid));
            // The search matches SISubject here, since 로마서 appears only there and not in Subject.
            var found = store.selectSermonBookMark("로마서");
            Assert.Equal("믿음의 길", Assert.Single(found.Items).Subject);
            Assert.Equal(1, store.checkSermonBookMark(7));

            // deleteBookMark removes a row by Mid, while transacDelSermonBookMark removes rows by
            // Idx, here the Idx of Mid 8.
            Assert.True(store.deleteBookMark(7));
            Assert.Equal(0, store.checkSermonBookMark(7));
            Assert.True(store.transacDelSermonBookMark(new List<SermonBookMark> { new SermonBookMark { Idx = all.Items[0].Idx } }));
            Assert.Equal(0, store.selectSermonBookMark("").TotalRowCount);
            Assert.True(store.dropTable());
            Assert.Equal("E", store.selectSermonBookMark("").ReturnCode);
        }

        [Fact]
        public void WestminsterQuestionsAreReadMarkedAndDeleted()
        {
            SQLWestminster store = new SQLWestminster();
            Assert.True(store.createDBWestminster());
            store.insertWestminster(new Westminster { Idx = 1, Qnum = "1", Question = "사람의 제일되는 목적은 무엇입니까?", Answer = "하나님을 영화롭게 하고 영원토록 그를 즐거워하는 것입니다." });
            store.insertWestminster(new Westminster { Idx = 2, Qnum = "2", Question = "질문 2", Answer = "답 2" });

            var all = store.selectWestminster();
            Assert.Equal("S", all.ReturnCode);
            Assert.Equal(2, all.TotalRowCount);
            // New rows start unread, and updateWestminster marks only the Idx it is given.
            Assert.All(all.Items, i => Assert.False(i.Read));
            Assert.True(store.updateWestminster(1, true));
            var first = store.viewWestminster(1);
            Assert.True(first.Read);
            Assert.Equal("사람의 제일되는 목적은 무엇입니까?", first.Question);
            Assert.False(store.viewWestminster(2).Read);

            Assert.True(store.deleteWestminster(2));
            Assert.Equal(1, Assert.Single(store.selectWestminster().Items).Idx);
            Assert.True(store.deleteAllWestminster());
            Assert.Empty(store.selectWestminster().Items);
            Assert.True(store.dropWestminster());
            // deleteDBWestminster removes the database file itself.
            Assert.True(store.deleteDBWestminster());
            Assert.False(File.Exists(Path.Combine(home, "dbWestminster", "Westminster.db")));
        }

        [Fact]
        public void MacChainHistoryIsFilteredByYearAndMonth()
        {
            SQLMacChain store = new SQLMacChain();
            Assert.True(store.createDBMacChain());
            store.insertMacChain(new MacHistory { Year = 2025, Month = 12, Day = 31, MacNumber1 = 1, Bible1 = "창 1" });
            store.insertMacChain(new MacHistory { Year = 2026, Month = 1, Day = 1, MacNumber1 = 2, Bible1 = "창 2" });
            store.insertMacChain(new MacHistory { Year = 2026, Month = 2, Day = 1, MacNumber1 = 3, Bible1 = "창 3" });

            // Zero means no filter. (0, 0) returns all three rows, (2026, 0) returns both 2026
            // rows with February first, and (2026, 1) returns the one January row.
            Assert.Equal(3, store.selectSermonBookMark(0, 0).TotalRowCount);
            Assert.Equal(new[] { 3, 2 }, store.selectSermonBookMark(2026, 0).Items.Select(h => h.MacNumber1));
            Assert.Equal("창 2", Assert.Single(store.selectSermonBookMark(2026, 1).Items).Bible1);
            Assert.Equal(1, store.checkSermonBookMark(2026, 2, 1));
            Assert.Equal(0, store.checkSermonBookMark(2026, 2, 2));

            // The fourth argument picks which reading of the day to mark: 3 sets Read3 and leaves
            // Read1 unset.
            Assert.True(store.updateMacChain(2026, 1, 1, 3, true));
            MacHistory day = store.selectSermonBookMark(2026, 1).Items[0];
            Assert.True(day.Read3);
            Assert.False(day.Read1);
            Assert.True(store.deleteDBMacChain());
            Assert.Equal("E", store.selectSermonBookMark(0, 0).ReturnCode);
        }
    }
}
