/*
 * The European root (ERCA) certificates of the Gen2 chain (Annex 1C appendix 11): the production
 * root that card and VU chains are verified against, and the three test roots IsTestCertificate
 * tries. They are not in the repository. Each is read from the "keys" folder beside the program
 * (where PublicKeyContainer looks for the Gen1 European root key), from a file named as the member
 * with ".bin" (the certificate as distributed, 7F 21 ...). A missing or unreadable file gives null:
 * no root, and the chain check then runs as the callers handle a missing key.
 */
using DradeVik.Tplus.Logger;
using System;
using System.Collections.Generic;
using System.IO;
using TachoPlus.Security.Gen2;

namespace TachoPlus.Security
{
    public static class ErcaPublicKeys
    {
        private static readonly Log log = new Log(typeof(ErcaPublicKeys));

        private static readonly Dictionary<string, TachographCertificate> certificates = new Dictionary<string, TachographCertificate>();

        public static string KeyDirectory => Path.Combine(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) ?? "", "keys");

        public static TachographCertificate ErcaAnnex1CProdCertificate1 => Load(nameof(ErcaAnnex1CProdCertificate1));

        public static TachographCertificate ErcaAnnex1CTestCertificate1 => Load(nameof(ErcaAnnex1CTestCertificate1));

        public static TachographCertificate ErcaAnnex1CTestCertificate2 => Load(nameof(ErcaAnnex1CTestCertificate2));

        public static TachographCertificate ErcaAnnex1CTestCertificate3 => Load(nameof(ErcaAnnex1CTestCertificate3));

        /// <summary>
        /// Reads the file once; the result, null included, is kept for the life of the program.
        /// </summary>
        private static TachographCertificate Load(string name)
        {
            lock (certificates)
            {
                if (certificates.TryGetValue(name, out TachographCertificate certificate))
                    return certificate;

                string file = Path.Combine(KeyDirectory, name + ".bin");
                if (!File.Exists(file))
                {
                    log.Warning("No ERCA certificate {0}: {1} not found", name, file);
                }
                else
                {
                    try
                    {
                        certificate = TachographCertificate.GetInstance(file);
                    }
                    catch (Exception e)
                    {
                        log.Warning("Could not load ERCA certificate from {0}: {1}", file, e.Message);
                    }
                }

                certificates[name] = certificate;
                return certificate;
            }
        }
    }
}
