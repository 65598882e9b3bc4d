/*
 * Hashes text as UTF-8 with SHA-512 at construction and exposes the digest as 128 uppercase hex
 * characters.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Telsadex.CommonLib {
    internal class ZclSha512 {
        public string Hash { get; private set; }

        public ZclSha512(string text) {
            CreateSha512(text);
        }

        private void CreateSha512(string text) {
            // A null text makes GetBytes throw, so the constructor fails and no instance is
            // created.
            byte[] bytes = Encoding.UTF8.GetBytes(text);

            var sha = new SHA512Managed();

            byte[] data = sha.ComputeHash(bytes);

            Hash = string.Concat(data.Select(x => x.ToString("X2")));
        }
    }
}
