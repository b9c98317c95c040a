using Xunit;

namespace TELVEVIO.CCW.MSP.PackageHelpMgr.Tests
{
    /// <summary>
    /// The tests that write the registry, run one after another.
    /// </summary>
    [CollectionDefinition(NAME, DisableParallelization = true)]
    public class TestHostCollection
    {
        /// <summary>
        /// The collection name.
        /// </summary>
        public const string NAME = "Registry";
    }
}
