/*
 * Job 15: the process-wide area/height ratio table, its defaults, and saving it to and loading it
 * from a file. It shares a collection with every test that sets ratios or reads them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using BeldeVel.HardWare;
using Xunit;

namespace BeldeVel.Tests
{
    /// <summary>
    /// The collection keeps these tests from running in parallel with others that read or write the
    /// static ratio table.
    /// </summary>
    [Collection("AreaHeightRatioConfig")]
    public class AreaHeightRatioConfigTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own instance and so its own temp file; File.Delete in Dispose does
        /// not throw when a test never created the file.
        /// </summary>
        private readonly string m_Path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ratio");

        public void Dispose()
        {
            File.Delete(m_Path);
        }

        [Fact]
        public void SavedTableLoadsBack()
        {
            DALVEVIK_AreaHeightRatioConfig.FilePath = m_Path;
            DALVEVIK_AreaHeightRatioConfig.SetRatio(7, 2.5f);
            // Only ratio 7 at 2.5 is in the file; the changes after Save exist only in memory.
            DALVEVIK_AreaHeightRatioConfig.Save();
            DALVEVIK_AreaHeightRatioConfig.SetRatio(7, 9f);
            DALVEVIK_AreaHeightRatioConfig.SetRatio(8, 3f);

            // Load replaces the whole table, so 7 returns to 2.5 and 8, never saved, reads as the
            // default 1.
            DALVEVIK_AreaHeightRatioConfig.Load();

            Assert.Equal(2.5f, DALVEVIK_AreaHeightRatioConfig.GetRatio(7));
            Assert.Equal(1f, DALVEVIK_AreaHeightRatioConfig.GetRatio(8));
        }

        [Fact]
        public void RatiosAtOrBelowZeroAndUnknownIdsGiveOne()
        {
            // A stored ratio of 0 or below reads back as 1, as does an ID never set.
            DALVEVIK_AreaHeightRatioConfig.SetRatio(7, 0f);
            Assert.Equal(1f, DALVEVIK_AreaHeightRatioConfig.GetRatio(7));
            DALVEVIK_AreaHeightRatioConfig.SetRatio(7, -2f);
            Assert.Equal(1f, DALVEVIK_AreaHeightRatioConfig.GetRatio(7));
            Assert.Equal(1f, DALVEVIK_AreaHeightRatioConfig.GetRatio(12345));
        }

        [Fact]
        public void MissingOrForeignFileLoadsEmpty()
        {
            DALVEVIK_AreaHeightRatioConfig.FilePath = m_Path;
            DALVEVIK_AreaHeightRatioConfig.SetRatio(7, 2.5f);
            // No file exists yet, so Load clears the table and the 2.5 just set is gone.
            DALVEVIK_AreaHeightRatioConfig.Load();
            Assert.Equal(1f, DALVEVIK_AreaHeightRatioConfig.GetRatio(7));

            // A table of the right type that carries a type of another program.
            using (FileStream stream = File.Create(m_Path))
            {
                // The comparer is serialized with the dictionary, so the file refers to a type in
                // this test assembly; Load is expected to refuse it and leave an empty table.
                new BinaryFormatter().Serialize(stream, new Dictionary<int, float>(new ForeignComparer()) { { 7, 2.5f } });
            }
            DALVEVIK_AreaHeightRatioConfig.Load();
            Assert.Equal(1f, DALVEVIK_AreaHeightRatioConfig.GetRatio(7));
        }

        /// <summary>
        /// Plain integer equality; it only has to be serializable for the file above to be written.
        /// </summary>
        [Serializable]
        private sealed class ForeignComparer : IEqualityComparer<int>
        {
            public bool Equals(int x, int y)
            {
                return x == y;
            }

            public int GetHashCode(int obj)
            {
                return obj;
            }
        }
    }
}
