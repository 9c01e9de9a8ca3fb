using System.Linq;
using BELNETEC.BrDR.Domain.Manager;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Sys.Error;
using Xunit;

namespace SolmeVan.Tests.BrDR
{
    [Collection("BrDR session")]
    public class SessionTests
    {
        [Fact]
        public void ASessionStartsBehindTheLicenceAndRegistersTheManagers()
        {
            try
            {
                var started = BrDRTestDatabase.StartSession("brdr");
                Assert.True(started, string.Join("\n", SysError.Errors.Select(e => e.ToString())));
                Assert.NotNull(BRIDGEWare.GetManager<DoLibBoltManager>());
            }
            finally
            {
                BRIDGEWare.EndSession();
            }
        }
    }
}
