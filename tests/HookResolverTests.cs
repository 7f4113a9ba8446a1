/*
 * One test per job, with the build output of src/ embedded as the bundled library.
 */
using System.IO;
using System.Reflection;
using Xunit;

namespace Seas0nPass
{
    public class HookResolverTests
    {
        /// <summary>
        /// The static constructor runs before the first test, so the resolver exists before any
        /// Assembly.Load call.
        /// </summary>
        static HookResolverTests()
        {
            new HookResolver();
        }

        [Fact]
        public void LoadsBundledLibrary()
        {
            Assembly assembly = Assembly.Load("HookResolver");
            Assert.Equal("HookResolver", assembly.GetName().Name);
            // An empty Location means the assembly was loaded from bytes, not from a file.
            Assert.Equal("", assembly.Location);
        }

        [Fact]
        public void CachesByNameIgnoringCase()
        {
            // Names differing only in case must yield the same instance.
            Assert.Same(Assembly.Load("HookResolver"), Assembly.Load("hookRESOLVER"));
        }

        [Fact]
        public void LeavesUnbundledNameToRuntime()
        {
            // An unbundled name must still fail with the runtime's usual FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => Assembly.Load("NotBundled"));
        }
    }
}
