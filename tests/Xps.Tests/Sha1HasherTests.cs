using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace Xps.Tests
{
    public class Sha1HasherTests
    {
        [Fact]
        public void ComputeHashMatchesFrameworkSha1AcrossBlockBoundaries()
        {
            // 0, one block less a byte, exactly the padding edge, and several blocks
            foreach (int length in new[] { 0, 55, 56, 64, 200 })
            {
                byte[] data = Encoding.ASCII.GetBytes(new string('x', length));
                using (SHA1 reference = SHA1.Create())
                    Assert.Equal(reference.ComputeHash(data), new Sha1Hasher().ComputeHash(data));
            }
        }
    }
}
