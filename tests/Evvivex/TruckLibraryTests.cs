/*
 * Checks that a CTruck built from the name "HL-93" has its axle weights, spacings, lane load and
 * tandem, then writes it through a BinaryWriter into memory and reads it into an empty CTruck to
 * compare the two.
 */
using System.IO;
using System.Linq;
using Evvivex;
using Xunit;

namespace SolmeVan.Tests.Evvivex
{
    public class TruckLibraryTests
    {
        /// <summary>
        /// An HL-93 built by name has its axle loads and spacings, and keeps them through its
        /// vehicle file (.etv), written and read as the vehicle library does.
        /// </summary>
        [Fact]
        public void Hl93ByNameHasItsAxleLoadsAndSpacingsAndKeepsThemInItsFile()
        {
            CTruck truck = new CTruck("HL-93");

            Assert.Equal(3, truck.AxleCount);
            Assert.Equal(new[] { 8f, 32f, 32f }, new[] { truck.GetAxle(0).rAxleWeight, truck.GetAxle(1).rAxleWeight, truck.GetAxle(2).rAxleWeight });
            Assert.Equal(14f, truck.GetAxle(1).rAxleDistanceAdj);
            Assert.Equal(28f, truck.GetAxle(2).rAxleSpacingMax);
            Assert.Equal(0.64f, truck.LaneLoad);
            Assert.True(truck.IncludeTandem);

            MemoryStream stream = new MemoryStream();
            truck.WriteData(new BinaryWriter(stream));
            // Rewound so that ReadData starts at the first byte WriteData put in the stream, not
            // at its end.
            stream.Position = 0;
            CTruck back = new CTruck();
            back.ReadData(new BinaryReader(stream));

            Assert.Equal("HL-93", back.Name);
            // The read side uses its own AxleCount, so an extra or lost axle also fails the
            // comparison.
            Assert.Equal(Enumerable.Range(0, 3).Select(i => (truck.GetAxle(i).rAxleWeight, truck.GetAxle(i).rAxleDistanceAdj, truck.GetAxle(i).rAxleSpacingMax)),
                         Enumerable.Range(0, back.AxleCount).Select(i => (back.GetAxle(i).rAxleWeight, back.GetAxle(i).rAxleDistanceAdj, back.GetAxle(i).rAxleSpacingMax)));
            Assert.Equal((0.64f, true), (back.LaneLoad, back.IncludeTandem));
        }
    }
}
