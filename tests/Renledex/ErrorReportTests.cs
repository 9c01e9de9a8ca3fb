/*
 * Checks that ErrorReport.CanSave accepts only a non-null savable project, and that a project
 * stored in projectFile survives a binary round trip of the report with its name and its unit
 * labels intact.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Renledex;
using Renledex.Interface;
using Xunit;

namespace SolmeVan.Tests.Renledex
{
    public class ErrorReportTests
    {
        /// <summary>
        /// A plain class used only as a value that CanSave must refuse.
        /// </summary>
        class Unsavable { }

        [Fact]
        public void ReportCarriesASavableProjectThroughItsFile()
        {
            var report = new ErrorReport();
            var project = new ProjectInformation { Name = "Culvert 7" };
            Assert.True(report.CanSave(project));
            Assert.False(report.CanSave(new Unsavable()));
            // The declared type is savable, yet a null value is still refused.
            Assert.False(report.CanSave<ProjectInformation>(null));
            report.projectFile = project;

            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, report);
            stream.Position = 0;
            var read = (ErrorReport)new BinaryFormatter().Deserialize(stream);

            Assert.Equal("Culvert 7", ((ProjectInformation)read.projectFile).Name);
            // "ft" is never set here; it comes from the default project units of the read-back
            // project.
            Assert.Equal("ft", ((ProjectInformation)read.projectFile).LengthLarge_Str);
        }
    }
}
