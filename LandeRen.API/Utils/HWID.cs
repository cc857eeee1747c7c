/*
 * Builds a machine fingerprint and caches it for the life of the process. Value joins the output
 * of five hardware collectors (cpuId, biosId, diskId, baseId, videoId) with NWOHelper keys placed
 * between them. It hashes the joined text with MD5 and formats the digest as uppercase hex. Each
 * collector reads WMI through the identifier overloads, which return the first readable property
 * value of a management class, or an empty string. Only the first call to Value queries WMI; later
 * calls return the cached string.
 */
using System.Text;
using System.Management;
using System.Security.Cryptography;


namespace LandeRen.API.Utils
{
    internal class HWID
    {
        /// <summary>
        /// Cached fingerprint. Empty means it has not been computed yet. After the first call it
        /// always holds a hex string, even if every collector returned nothing, so it is computed
        /// only once.
        /// </summary>
        static string machineId = string.Empty;

        internal static string Value()
        {
            // The order of the collectors and separator keys is part of the result. Swapping any
            // two changes the hash, and so changes the fingerprint for the same machine.
            if (string.IsNullOrEmpty(machineId))
                machineId = GetHash(NonWordcharsObfuscatedHelper.NWOHelperA._Key + cpuId() + NonWordcharsObfuscatedHelper.NWOHelperD._Key + biosId() + NonWordcharsObfuscatedHelper.NWOHelperC._Key + diskId() + NonWordcharsObfuscatedHelper.NWOHelperE._Key + baseId() + NonWordcharsObfuscatedHelper.NWOHelperB._Key + videoId());

            return machineId;
        }

        /// <summary>
        /// Hashes the ASCII bytes of the string with MD5 and returns the 16-byte digest in the
        /// format produced by GetHexString.
        /// </summary>
        static string GetHash(string s)
        {
            using (MD5 sec = new MD5CryptoServiceProvider())
            {
                // ASCIIEncoding turns every non-ASCII character into '?', so hardware strings that
                // differ only in such characters hash the same.
                ASCIIEncoding enc = new ASCIIEncoding();
                byte[] bt = enc.GetBytes(s);
                return GetHexString(sec.ComputeHash(bt));
            }
        }

        /// <summary>
        /// Writes each byte as two hex digits, high nibble first, using uppercase letters for 10 to
        /// 15.
        /// </summary>
        static string GetHexString(byte[] bt)
        {
            string s = string.Empty;
            for (int i = 0; i < bt.Length; i++)
            {
                byte b = bt[i];
                int n, n1, n2;
                n = (int)b;
                // Example: byte 0xAB gives n = 171, n1 = 11 and n2 = 10, which are written as "A"
                // then "B".
                n1 = n & 15;
                n2 = (n >> 4) & 15;
                if (n2 > 9)
                    s += ((char)(n2 - 10 + (int)'A')).ToString();
                else
                    s += n2.ToString();
                if (n1 > 9)
                    s += ((char)(n1 - 10 + (int)'A')).ToString();
                else
                    s += n1.ToString();
                // Adds a NWOHelperA._Key separator after every second byte except the last. For a
                // 16-byte MD5 digest, separators follow bytes 2, 4, …, 14, which makes seven
                // separators in total.
                if ((i + 1) != bt.Length && (i + 1) % 2 == 0)
                    s += NonWordcharsObfuscatedHelper.NWOHelperA._Key;
            }
            return s;
        }

        /// <summary>
        /// Reads wmiProperty from the first instance whose wmiMustBeTrue value, as a string, equals
        /// NWOHelperE._Key. Returns an empty string if no instance qualifies.
        /// </summary>
        static string identifier(string wmiClass, string wmiProperty, string wmiMustBeTrue)
        {
            string result = "";
            System.Management.ManagementClass mc = new System.Management.ManagementClass(wmiClass);
            foreach (System.Management.ManagementObject mo in mc.GetInstances())
            {
                if (mo[wmiMustBeTrue].ToString() == NonWordcharsObfuscatedHelper.NWOHelperE._Key.ToString())
                {
                    if (result == "")
                    {
                        try
                        {
                            // If the property is null, ToString throws. The catch swallows it and
                            // the loop moves on to the next qualifying instance.
                            result = mo[wmiProperty].ToString();
                            break;
                        }
                        catch
                        {
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns wmiProperty from the first instance where it can be read, or an empty string if
        /// there are no instances or none can be read.
        /// </summary>
        static string identifier(string wmiClass, string wmiProperty)
        {
            string result = "";
            System.Management.ManagementClass mc = new System.Management.ManagementClass(wmiClass);
            foreach (System.Management.ManagementObject mo in mc.GetInstances())
            {
                if (result == "")
                {
                    try
                    {
                        result = mo[wmiProperty].ToString();
                        break;
                    }
                    catch
                    {
                    }
                }
            }
            return result;
        }

        static string cpuId()
        {
            //Uses first CPU identifier available in order of preference
            string retVal = identifier(NonWordcharsObfuscatedHelper.NWOHelperC._Key, NonWordcharsObfuscatedHelper.NWOHelperD._Key);

            // Each fallback runs only when every earlier lookup came back empty.
            if (retVal == "")
            {
                retVal = identifier(NonWordcharsObfuscatedHelper.NWOHelperB._Key, NonWordcharsObfuscatedHelper.NWOHelperE._Key);
                if (retVal == "")
                {
                    retVal = identifier(NonWordcharsObfuscatedHelper.NWOHelperB._Key, NonWordcharsObfuscatedHelper.NWOHelperC._Key);
                    if (retVal == "")
                    { retVal = identifier(NonWordcharsObfuscatedHelper.NWOHelperB._Key, NonWordcharsObfuscatedHelper.NWOHelperH._Key); }

                    // This extra lookup is appended only on the third fallback path, after either
                    // the third or the fourth lookup.
                    retVal += identifier(NonWordcharsObfuscatedHelper.NWOHelperE._Key, NonWordcharsObfuscatedHelper.NWOHelperE._Key);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Concatenates six lookups. Empty results add nothing, so their order still matters to the
        /// final hash.
        /// </summary>
        static string biosId()
        {
            return identifier(NonWordcharsObfuscatedHelper.NWOHelperD._Key, NonWordcharsObfuscatedHelper.NWOHelperE._Key) + identifier(NonWordcharsObfuscatedHelper.NWOHelperI._Key, NonWordcharsObfuscatedHelper.NWOHelperE._Key) + identifier(NonWordcharsObfuscatedHelper.NWOHelperJ._Key, NonWordcharsObfuscatedHelper.NWOHelperH._Key) + identifier(NonWordcharsObfuscatedHelper.NWOHelperJ._Key, NonWordcharsObfuscatedHelper.NWOHelperB._Key) + identifier(NonWordcharsObfuscatedHelper.NWOHelperB._Key, NonWordcharsObfuscatedHelper.NWOHelperH._Key) + identifier(NonWordcharsObfuscatedHelper.NWOHelperD._Key, NonWordcharsObfuscatedHelper.NWOHelperB._Key);
        }

        /// <summary>
        /// Concatenates four WMI lookups in a fixed order.
        /// </summary>
        static string diskId()
        {
            return identifier(NonWordcharsObfuscatedHelper.NWOHelperG._Key, NonWordcharsObfuscatedHelper.NWOHelperD._Key) + identifier(NonWordcharsObfuscatedHelper.NWOHelperF._Key, NonWordcharsObfuscatedHelper.NWOHelperA._Key) + identifier(NonWordcharsObfuscatedHelper.NWOHelperD._Key, NonWordcharsObfuscatedHelper.NWOHelperE._Key) + identifier(NonWordcharsObfuscatedHelper.NWOHelperA._Key, NonWordcharsObfuscatedHelper.NWOHelperF._Key);
        }

        /// <summary>
        /// Concatenates two WMI lookups.
        /// </summary>
        static string baseId()
        {
            return identifier(NonWordcharsObfuscatedHelper.NWOHelperG._Key, NonWordcharsObfuscatedHelper.NWOHelperI._Key) + identifier(NonWordcharsObfuscatedHelper.NWOHelperF._Key, NonWordcharsObfuscatedHelper.NWOHelperE._Key);
        }


        /// <summary>
        /// Uses the filtered overload, so only instances whose NWOHelperD._Key value matches
        /// NWOHelperE._Key are read.
        /// </summary>
        static string videoId()
        {
            return identifier(NonWordcharsObfuscatedHelper.NWOHelperG._Key, NonWordcharsObfuscatedHelper.NWOHelperE._Key, NonWordcharsObfuscatedHelper.NWOHelperD._Key);
        }
    }
}
