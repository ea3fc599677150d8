/*
 * The first search formula gives "S01E02" whether the name is upper or lower case, joined or split
 * by dots or spaces.
 */
using Xunit;

namespace TLExtract.Tests
{
    [Collection("Config")]
    public class ReplaceTests
    {
        [Theory]
        [InlineData("Serie.S01E02")]
        [InlineData("Serie.s01.e02")]
        [InlineData("Serie s01 e02")]
        public void FormulaS01E01FindsSeasonAndEpisodeInEachForm(string name)
        {
            Assert.Equal("S01E02", Replace.getSeasonEpisodeFormated(name, Config.FormulasSearch[0].Formula));
        }
    }
}
