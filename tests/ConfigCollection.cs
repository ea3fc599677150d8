using Xunit;

namespace TLExtract.Tests
{
    /// <summary>
    /// Config is static and Initialize appends the formulas on each call: it is initialized once
    /// for the run, and the tests of this collection do not run in parallel.
    /// </summary>
    [CollectionDefinition("Config")]
    public class ConfigCollection : ICollectionFixture<ConfigCollection.Initialized>
    {
        public class Initialized
        {
            public Initialized()
            {
                Config.Initialize();
            }
        }
    }
}
