using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace SolmeVan.Tests.Culvert
{
    public class CulvertFileTests
    {
        [Fact]
        public void ProjectSavedWithWriteFile_OpensWithTheSameInputs()
        {
            var cp = CulvertRun.Project(2, 3, ProgramOperationTypes.AnalysisMode);
            cp.ClearSpan = 12.5f;
            cp.InteriorWallThickness = 9;
            cp.Trucks.AnalysisTrucks["HL-93"].LaneLoad = 0.5f;
            string file = Path.Combine(Path.GetTempPath(), "culvert-roundtrip.etcx");

            Assert.True(cp.WriteFile(file));
            var opened = CulvertProject.ReadFromFile(file);

            foreach (var property in typeof(CulvertProject).GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0
                         && (p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string)) && p.Name != "FilePath" && p.Name != "FileName"))
                Assert.True(Equals(property.GetValue(cp), property.GetValue(opened)), property.Name);
            Assert.Equal(0.5f, opened.Trucks.AnalysisTrucks["HL-93"].LaneLoad);
            Assert.Equal(cp.Reinforcement.DefaultSteelAreaList, opened.Reinforcement.DefaultSteelAreaList);
            Assert.Equal(file, opened.FilePath);
        }

        /// <summary>
        /// A project file that holds a type the program never writes is refused, with the reason
        /// shown, instead of being built.
        /// </summary>
        [Fact]
        public void ProjectFileHoldingAnotherType_IsRefused()
        {
            string file = Path.Combine(Path.GetTempPath(), "culvert-other-type.etcx");
            using (var fs = File.Create(file))
                new BinaryFormatter().Serialize(fs, new System.Collections.Hashtable { ["ClearSpan"] = 12.5 });

            Exception error = null;
            string message = CulvertRun.MessageShown(() => error = Record.Exception(() => CulvertProject.ReadFromFile(file)), out _);

            Assert.IsType<SerializationException>(error);
            Assert.StartsWith("Failed to deserialize", message);
        }

        /// <summary>
        /// An .aec file gives geometry in inches and bar marks; everything else comes from the
        /// first sample project shipped with the program.
        /// </summary>
        [Fact]
        public void AecFile_OpensOverTheSampleProject()
        {
            string file = Path.Combine(Path.GetTempPath(), "culvert.aec");
            File.WriteAllText(file, "[Geometry]\nSpan=144\nLength=240\nHeight=96\nTopSlabThickness=9\nBottomSlabThickness=10\nHaunch=6\nWallThickness=8\n[A1]\nSize=5\nSpacing=6\n");

            var cp = CulvertProject.ReadFromFile(file);

            Assert.Equal(new[] { 12f, 20, 8, 9, 10, 6, 8 }, new[] { cp.ClearSpan, cp.Length, cp.ClearHeight, cp.TopSlabThickness, cp.BottomSlabThickness, cp.TopHaunchX, cp.ExteriorWallThickness });
            CBarMark a1 = cp.BarSchedule.m_oBarMark.Cast<CBarMark>().Single(m => m.Mark == "A1");
            Assert.Equal((5, 6f), (a1.Size, a1.Spacing));
            Assert.Equal(ProgramOperationTypes.AnalysisMode, cp.ProgramOperation);
            Assert.Equal(1.75, cp.Trucks.AnalysisTrucks["HL-93"].InvLoadFactor);
        }
    }
}
