/*
 * Checks TubeService lookups between tube colour names, tube codes and passageway codes, and that
 * its save methods only update existing rows. The constructor seeds Red=1, Blue=2 and passageway
 * code 1, so Red is the passageway colour.
 */
using Model;
using Xunit;

namespace JALRINIX.SQL.Tests
{
    public class TubeServiceTests : DatabaseTest
    {
        readonly TubeService service;

        public TubeServiceTests()
        {
            ctx.Db.Insertable(new List<TubeColor> { new TubeColor { TubeColorName = "Red", TubeCode = 1 }, new TubeColor { TubeColorName = "Blue", TubeCode = 2 } }).ExecuteCommand();
            ctx.Db.Insertable(new PassagewayTubeColorCode { TubeColorCode = 1 }).ExecuteCommand();
            service = new TubeService(ctx);
        }

        [Fact]
        public void LookUpsGoBetweenNamesCodesAndPassageways()
        {
            Assert.Equal(2, service.GetTubeCode("Blue"));
            Assert.Equal("Red", service.GetTubeColor(1));
            Assert.True(service.IsPassgewayColor("Red"));
            Assert.False(service.IsPassgewayColor("Blue"));
        }

        [Fact]
        public void LookUpsThatFindNothing()
        {
            Assert.Null(service.GetTubeCode("Green"));
            Assert.False(service.IsPassgewayColor("Green"));
            // The lookups miss in different ways: an unknown name gives a null code, and an
            // unknown code gives "" as the name.
            Assert.Equal("", service.GetTubeColor(9));
        }

        [Fact]
        public void SavingTheTablesUpdatesStoredRowsAndInsertsNone()
        {
            var colors = service.GetAllTubeColor();
            colors[0].TubeColorName = "Purple";
            // Green has Id 0, so the update by key matches no row and it is never inserted.
            colors.Add(new TubeColor { TubeColorName = "Green", TubeCode = 3 });
            service.SaveAllTubeColor(colors);

            var codes = service.GetAllPassagewayTubeColorCode();
            codes[0].TubeColorCode = 2;
            service.SaveAllPassagewayTubeColorCode(codes);

            Assert.Equal(new[] { "Purple", "Blue" }, service.GetAllTubeColor().Select(c => c.TubeColorName));
            Assert.Equal(2, Assert.Single(service.GetAllPassagewayTubeColorCode()).TubeColorCode);
            // The passageway code now equals Blue's code 2, so Blue becomes the passageway colour.
            Assert.True(service.IsPassgewayColor("Blue"));
        }
    }
}
