/*
 * Checks that StartUpFileList.FilesIn returns the files in a folder whose extensions match any of
 * the given patterns, sorted by name. A folder that does not exist gives an empty result.
 */
using System.IO;
using System.Linq;
using Renledex.Interface;
using Xunit;

namespace SolmeVan.Tests.Renledex
{
    public class StartUpFileListTests
    {
        [Fact]
        public void StartScreenListsTheFolderFilesOfTheProgramsExtensionsByName()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                foreach (string name in new[] { "b.etcx", "a.etc", "notes.txt", "c.aec" })
                    File.WriteAllText(Path.Combine(folder, name), "");

                // ".etc*" matches both .etc and .etcx, and the other two files are left out. a.etc
                // is listed first even though b.etcx was written first.
                Assert.Equal(new[] { "a.etc", "b.etcx" }, StartUpFileList.FilesIn(folder, new[] { ".etc*" }).Select(Path.GetFileName));
                Assert.Equal(new[] { "a.etc", "b.etcx", "c.aec" }, StartUpFileList.FilesIn(folder, new[] { ".etc*", ".aec" }).Select(Path.GetFileName));
                // A missing folder yields an empty sequence and does not throw.
                Assert.Empty(StartUpFileList.FilesIn(Path.Combine(folder, "missing"), new[] { ".etc*" }));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
