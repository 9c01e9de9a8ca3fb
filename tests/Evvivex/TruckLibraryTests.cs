using System.IO;
using Evvivex;
using Xunit;

namespace SolmeVan.Tests.Evvivex
{
    public class TruckLibraryTests
    {
        [Fact]
        public void Hl93ByNameHasItsAxleLoadsAndSpacings()
        {
            CTruck truck = new CTruck("HL-93");

            Assert.Equal("HL-93", truck.Name);
            Assert.Equal(3, truck.AxleCount);
            Assert.Equal(new[] { 8f, 32f, 32f }, new[] { truck.GetAxle(0).rAxleWeight, truck.GetAxle(1).rAxleWeight, truck.GetAxle(2).rAxleWeight });
            Assert.Equal(14f, truck.GetAxle(1).rAxleDistanceAdj);
            Assert.Equal(28f, truck.GetAxle(2).rAxleSpacingMax);
            Assert.Equal(0.64f, truck.LaneLoad);
            Assert.True(truck.IncludeTandem);
        }

        [Fact]
        public void LibraryWrittenAndReadBackHasTheSameTrucks()
        {
            TruckLibrary library = new TruckLibrary();
            CTruck permit = new CTruck("CA-P9") { TruckType = "Permit", IncludeInAnalysis = true };
            library.AddAnalysisTruck(permit);

            MemoryStream stream = new MemoryStream();
            library.WriteAnalysisTrucksData(new BinaryWriter(stream));
            stream.Position = 0;
            TruckLibrary read = new TruckLibrary();
            read.ReadAnalysisTrucksData(new BinaryReader(stream));

            CTruck back = read.RetrieveAnalysisTruck("CA-P9");
            Assert.Equal(9, back.AxleCount);
            for (int i = 0; i < 9; i++)
            {
                Assert.Equal(permit.GetAxle(i).rAxleWeight, back.GetAxle(i).rAxleWeight);
                Assert.Equal(permit.GetAxle(i).rAxleDistanceAdj, back.GetAxle(i).rAxleDistanceAdj);
            }
            Assert.True(back.IncludeInAnalysis);
            Assert.Equal(1.35, back.Permit_LoadFactor);
        }

        [Fact]
        public void TruckFileWrittenAndReadBackHasTheSameAxles()
        {
            CTruck truck = new CTruck("CA-P5");
            MemoryStream stream = new MemoryStream();
            truck.WriteData(new BinaryWriter(stream));
            stream.Position = 0;
            CTruck back = new CTruck();
            back.ReadData(new BinaryReader(stream));

            Assert.Equal("CA-P5", back.Name);
            Assert.Equal(5, back.AxleCount);
            Assert.Equal(16.875f, back.GetAxle(3).rAxleDistanceAdj);
            Assert.True(back.IsPermitVehicle);
        }
    }
}
