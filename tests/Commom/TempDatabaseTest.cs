using Mconsole.Commom.DAL;
using System;
using System.IO;

namespace Mconsole.Tests
{
    /// <summary>
    /// A test over the program's database files in a folder of its own, which the test removes again
    /// (the store's folder is put back as it was).
    /// </summary>
    public abstract class TempDatabaseTest : IDisposable
    {
        protected readonly string _folder = Path.Combine(Path.GetTempPath(), $"db_{Guid.NewGuid():N}");
        private readonly string _dataPath = BaseDAL.DataPath;

        protected TempDatabaseTest()
        {
            Directory.CreateDirectory(_folder);
            BaseDAL.DataPath = _folder;
        }

        public virtual void Dispose()
        {
            BaseDAL.DataPath = _dataPath;
            Directory.Delete(_folder, true);
        }
    }
}
