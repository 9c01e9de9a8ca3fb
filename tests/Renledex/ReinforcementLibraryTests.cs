/*
 * Checks how the reinforcement library enumerates bar-size and spacing pairs in order of area per
 * foot. It also checks that a binary round trip keeps an excluded size and an edited spacing list.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Renledex.Reinforcement;
using Xunit;

namespace SolmeVan.Tests.Renledex
{
    using ReinforcementLibrary = global::Renledex.Reinforcement.ReinforcementLibrary;

    public class ReinforcementLibraryTests
    {
        [Fact]
        public void PairsComeSortedByAreaPerFootSingleLayersFirst()
        {
            var library = new ReinforcementLibrary();
            var pairs = library.ToList();

            // The default library gives 11 sizes × 15 spacings. The first pair is #3 at 18 in:
            // 0.11 in² × 12 / 18 ≈ 0.0733 in²/ft.
            Assert.Equal(11 * 15, pairs.Count);
            Assert.Equal((3.0, 18.0), (pairs[0]._BarSize, pairs[0]._Spacing));
            Assert.Equal(0.11 * 12 / 18, pairs[0]._Area, 10);
            Assert.True(pairs.Zip(pairs.Skip(1), (x, y) => x._Area <= y._Area).All(ok => ok));

            library.ReinType = Types.Mesh;
            var mesh = library.ToList();
            // For mesh, the last and largest pair has two layers: 0.31 in² × 2 × 12 / 2 in = 3.72
            // in²/ft.
            Assert.Equal(2, mesh.Last()._Layers);
            Assert.Equal(0.31 * 2 * 12 / 2, mesh.Last()._Area, 10);
        }

        [Fact]
        public void LibraryWrittenAndReadBackAsTheSizeSpacingWindowDoesKeepsItsChoices()
        {
            var library = new ReinforcementLibrary();
            BarSize.lib = library;
            library.Sizes[0].Included = false;
            library.Sizes[1].Spacings.RemoveAt(0);
            library.Sizes[1].Spacings[0].Space = 7.5;

            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, library);
            stream.Position = 0;
            var read = (ReinforcementLibrary)new BinaryFormatter().Deserialize(stream);

            Assert.False(read.Sizes[0].Included);
            // One of the 15 spacings was removed, which leaves 14.
            Assert.Equal(14, read.Sizes[1].Spacings.Count);
            Assert.Equal(7.5, read.Sizes[1].Spacings[0].Space);
            Assert.Equal(library.Select(p => (p._BarSize, p._Spacing)), read.Select(p => (p._BarSize, p._Spacing)));
            // Size 0, #3, was excluded, so no #3 pair remains.
            Assert.DoesNotContain(read, p => p._BarSize == 3);
            read.ReinSpec = Specification.Metric;
            // In metric, size 0 reads as 9.5 mm, returned in inches.
            Assert.Equal(9.5 / 25.4, read.Sizes[0].Diameter, 10);
        }
    }
}
