/*
 * Tests FileSupport.CreateNewDatabaseFromBlankDatabase on real files. xUnit builds a new instance
 * for each test and each theory row, so every run gets its own GUID-named folder from the
 * constructor, and Dispose deletes it recursively. The copy should succeed only from a non-empty
 * blank file to a missing or zero-length target. It should leave an existing non-empty target
 * exactly as it was.
 */
using System;
using System.IO;
using Belrador.Common.Data.Support;
using Xunit;

namespace Belrador.Tests.Data
{
    /// <summary>
    /// Creating a new database file by copying a blank one, in a temp folder.
    /// </summary>
    public class FileSupportTests : IDisposable
    {
        /// <summary>
        /// Any non-empty content works here. Comparing the bytes afterwards proves the blank was
        /// copied, not merely that a file was created.
        /// </summary>
        private static readonly byte[] _BlankContent = { 1, 2, 3, 4 };

        private readonly string _Folder;
        private readonly string _BlankPath;
        private readonly string _NewPath;

        public FileSupportTests()
        {
            // The "N" format gives 32 hex digits with no hyphens, so folders of runs in parallel
            // never share a name.
            _Folder = Path.Combine(Path.GetTempPath(), "BelradorFileSupport_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_Folder);
            _BlankPath = Path.Combine(_Folder, "Blank.sdf");
            _NewPath = Path.Combine(_Folder, "New.sdf");
        }

        public void Dispose() => Directory.Delete(_Folder, true);

        /// <summary>
        /// A zero-length file at the target counts as no database and is overwritten.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CreateNewDatabaseFromBlankDatabase_CopiesTheBlank(bool emptyTargetExists)
        {
            File.WriteAllBytes(_BlankPath, _BlankContent);
            if (emptyTargetExists) File.WriteAllBytes(_NewPath, new byte[0]);

            Assert.True(FileSupport.CreateNewDatabaseFromBlankDatabase(_BlankPath, _NewPath));
            Assert.Equal(_BlankContent, File.ReadAllBytes(_NewPath));
        }

        [Theory]
        [InlineData("missing blank")]
        [InlineData("empty blank")]
        [InlineData("target exists")]
        public void CreateNewDatabaseFromBlankDatabase_Refuses(string situation)
        {
            // In the "missing blank" case neither file is written, so the call sees no blank and
            // no target.
            var existingTarget = new byte[] { 9, 9 };
            if (situation == "empty blank") File.WriteAllBytes(_BlankPath, new byte[0]);
            if (situation == "target exists")
            {
                File.WriteAllBytes(_BlankPath, _BlankContent);
                File.WriteAllBytes(_NewPath, existingTarget);
            }

            // A refusal must also leave the file system alone: an existing target keeps its two
            // bytes, and otherwise no target may appear.
            Assert.False(FileSupport.CreateNewDatabaseFromBlankDatabase(_BlankPath, _NewPath));
            if (situation == "target exists")
                Assert.Equal(existingTarget, File.ReadAllBytes(_NewPath));
            else
                Assert.False(File.Exists(_NewPath));
        }
    }
}
