/*
 * Build and Delete both go through FilePath, so they act on the same pair of files for a port.
 * Build leaves an existing pair alone, so the certificate survives restarts; after Delete, the
 * next Build makes a new key and certificate.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Mono.Security.Authenticode;
using Mono.Security.X509;

namespace HardwareInterface
{
    /// <summary>
    /// The HTTPS certificate of a port, where Mono's HttpListener takes it: {port}.cer and {port}.pvk in
    /// .mono/httplistener under the user's application data folder. Build makes a self-signed one for localhost.
    /// </summary>
    public static class CertificateBuilder
    {
        private static string FilePath(int port, string extension)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener", port + extension);
        }

        public static void Build(int port)
        {
            // A lone .cer or .pvk does not count. Both files are written again from one new key.
            if (File.Exists(FilePath(port, ".cer")) && File.Exists(FilePath(port, ".pvk")))
                return;

            var key = new RSACryptoServiceProvider(2048);
            var builder = new X509CertificateBuilder(3)
            {
                SerialNumber = Guid.NewGuid().ToByteArray(),
                IssuerName = "CN=localhost",
                SubjectName = "CN=localhost",
                NotBefore = DateTime.UtcNow.AddDays(-1),
                NotAfter = DateTime.UtcNow.AddYears(10),
                SubjectPublicKey = key,
                Hash = "SHA256"
            };
            // The folders may not exist yet. CreateDirectory makes any that are missing and leaves
            // existing ones as they are.
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath(port, ".cer")));
            File.WriteAllBytes(FilePath(port, ".cer"), builder.Sign(key));
            new PrivateKey { RSA = key }.Save(FilePath(port, ".pvk"));
        }

        public static void Delete(int port)
        {
            File.Delete(FilePath(port, ".cer"));
            File.Delete(FilePath(port, ".pvk"));
        }
    }
}
