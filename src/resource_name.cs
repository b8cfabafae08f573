/*
 * Four static loaders read strings from four embedded manifest resources in the same way and keep
 * each result in a per-class cache. A call turns its three integer arguments into a cache key, a
 * start offset and a byte length by XOR with fixed constants; the start also depends on the
 * assembly's public key token. The bytes in that range are XORed with a mask from System.Random
 * seeded by the key and read as UTF-16 text. The classes differ only in constants and resource
 * name, and each guards its own cache with its own lock.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Text;

namespace net.zaltaro.common.ui
{
    #region
    /// <summary>
    /// The static constructor creates locker before any call can run; dict stays null until the
    /// first string is decoded.
    /// </summary>
    internal static class StringResourcesPrimary
    {
        static readonly object locker;
        static System.Collections.Generic.Dictionary<int,string> dict = null;
        static StringResourcesPrimary() {
            locker = new Object();
        }

        /// <summary>
        /// Key ^ constant gives RT_Key, which is both the cache key and the Random seed, so two
        /// calls with the same Key return the same cached string even if Start or Length differ.
        /// </summary>
        internal static string LoadPrimaryString(int Key, int Start, int Length) {
          int RT_Key = Key ^ 709498846;

          // The lock covers lookup, decoding and insertion, so concurrent first calls for one key
          // decode it once and dict.Add never meets a duplicate.
          lock(locker)
          {
            if(dict != null && dict.ContainsKey(RT_Key))
              {
                return dict[RT_Key];
              }
            Assembly assembly = Assembly.GetExecutingAssembly();
            // The whole resource is read again on every cache miss. If no resource has this name,
            // GetManifestResourceStream returns null, reading Length throws, and the finally then
            // skips Dispose.
            System.IO.Stream resource = assembly.GetManifestResourceStream("4ffd8c1f7fe843d4842cdabf82b6f3a8");
            byte[] strdat = null;
            try
              {
                strdat = new byte[resource.Length];
                resource.Read(strdat, 0, Convert.ToInt32(resource.Length));
              }
            finally
              {
                if (resource != null) resource.Dispose();
              }
            int RT_Start = Start;



            // An 8-byte token is split into two Int32 halves in machine byte order whose XOR
            // adjusts the start. An assembly without a strong name has an empty token and uses the
            // fixed constant instead, so the same arguments map to different offsets with and
            // without a strong name.
            byte[] PublicKeyToken = assembly.GetName().GetPublicKeyToken();
            if ( (PublicKeyToken != null) && (PublicKeyToken.Length == 8) )
            {
                int low = BitConverter.ToInt32(PublicKeyToken, 0);
                int high = BitConverter.ToInt32(PublicKeyToken, 4);
                RT_Start ^= (low ^ high);
            }
            else
            {
                RT_Start ^= 868956531;
            }

            // A negative result makes new byte[] throw OverflowException; a range past the end of
            // strdat throws IndexOutOfRangeException in the copy loop.
            int RT_Length = Length ^ 2010074379;



            byte[] buffer = new byte[RT_Length];
            int index = 0;
            for (int i = RT_Start; i < RT_Start + RT_Length; i++)
              {
                buffer[index++] = strdat[i];
              }

            byte[] mask = new byte[RT_Length];
            // System.Random with a fixed seed yields the same byte sequence on each run, so the
            // mask for a given RT_Key is reproducible.
            Random rnd = new Random(RT_Key);
            rnd.NextBytes(mask);
            for (int i = 0; i < RT_Length; i++)
              {
                buffer[i] ^= mask[i];
              }

            // Encoding.Unicode reads two bytes per character in little-endian order, so an
            // RT_Length of 10 gives a five-character string.
            string text = Encoding.Unicode.GetString(buffer);
            if (dict == null)
              {
                dict = new Dictionary<int, string>();
              }
            // The string is cached only after decoding succeeds; a call that throws leaves dict
            // unchanged.
            dict.Add(RT_Key, text);
            return text;
          }

        }
    }

    /// <summary>
    /// Same steps as LoadPrimaryString with its own resource, XOR constants, lock and cache, so a
    /// key decoded here never hits another class's cache.
    /// </summary>
    internal static class StringResourcesTertiary
    {
        static readonly object locker;
        static System.Collections.Generic.Dictionary<int,string> dict = null;
        static StringResourcesTertiary() {
            locker = new Object();
        }

        internal static string LoadTertiaryString(int Key, int Start, int Length) {
          int RT_Key = Key ^ 927831005;

          lock(locker)
          {
            if(dict != null && dict.ContainsKey(RT_Key))
              {
                return dict[RT_Key];
              }
            Assembly assembly = Assembly.GetExecutingAssembly();
            System.IO.Stream resource = assembly.GetManifestResourceStream("dd70e57477e144b49dc28d929fc67e22");
            byte[] strdat = null;
            try
              {
                strdat = new byte[resource.Length];
                resource.Read(strdat, 0, Convert.ToInt32(resource.Length));
              }
            finally
              {
                if (resource != null) resource.Dispose();
              }
            int RT_Start = Start;



            byte[] PublicKeyToken = assembly.GetName().GetPublicKeyToken();
            if ( (PublicKeyToken != null) && (PublicKeyToken.Length == 8) )
            {
                int low = BitConverter.ToInt32(PublicKeyToken, 0);
                int high = BitConverter.ToInt32(PublicKeyToken, 4);
                RT_Start ^= (low ^ high);
            }
            else
            {
                RT_Start ^= 1070850636;
            }

            int RT_Length = Length ^ 29273746;



            byte[] buffer = new byte[RT_Length];
            int index = 0;
            for (int i = RT_Start; i < RT_Start + RT_Length; i++)
              {
                buffer[index++] = strdat[i];
              }

            byte[] mask = new byte[RT_Length];
            Random rnd = new Random(RT_Key);
            rnd.NextBytes(mask);
            for (int i = 0; i < RT_Length; i++)
              {
                buffer[i] ^= mask[i];
              }

            string text = Encoding.Unicode.GetString(buffer);
            if (dict == null)
              {
                dict = new Dictionary<int, string>();
              }
            dict.Add(RT_Key, text);
            return text;
          }

        }
    }

    /// <summary>
    /// Same steps as the other loaders; only the public key token test is written in a different
    /// form.
    /// </summary>
    internal static class StringResourcesSecondary
    {
        static readonly object locker;
        static System.Collections.Generic.Dictionary<int,string> dict = null;
        static StringResourcesSecondary() {
            locker = new Object();
        }

        internal static string LoadSecondaryString(int Key, int Start, int Length) {
          int RT_Key = Key ^ 1499668928;

          lock(locker)
          {
            if(dict != null && dict.ContainsKey(RT_Key))
              {
                return dict[RT_Key];
              }
            Assembly assembly = Assembly.GetExecutingAssembly();
            System.IO.Stream resource = assembly.GetManifestResourceStream("c3af1c59e9b54a9c92fffcf0c1228ed2");
            byte[] strdat = null;
            try
              {
                strdat = new byte[resource.Length];
                resource.Read(strdat, 0, Convert.ToInt32(resource.Length));
              }
            finally
              {
                if (resource != null) resource.Dispose();
              }
            int RT_Start = Start;



            byte[] PublicKeyToken = assembly.GetName().GetPublicKeyToken();
            // The test is negated and its branches swapped, so it selects the same cases as the
            // other loaders: a null or non-8-byte token takes the fixed constant.
            if ( PublicKeyToken == null || PublicKeyToken.Length != 8 )
            {
              RT_Start ^= 527081359;
            }
            else
            {
              int low = BitConverter.ToInt32(PublicKeyToken, 0);
              int high = BitConverter.ToInt32(PublicKeyToken, 4);
              RT_Start ^= (low ^ high);
            }

            int RT_Length = Length ^ 1787525081;



            byte[] buffer = new byte[RT_Length];
            int index = 0;
            for (int i = RT_Start; i < RT_Start + RT_Length; i++)
              {
                buffer[index++] = strdat[i];
              }

            byte[] mask = new byte[RT_Length];
            Random rnd = new Random(RT_Key);
            rnd.NextBytes(mask);
            for (int i = 0; i < RT_Length; i++)
              {
                buffer[i] ^= mask[i];
              }

            string text = Encoding.Unicode.GetString(buffer);
            if (dict == null)
              {
                dict = new Dictionary<int, string>();
              }
            dict.Add(RT_Key, text);
            return text;
          }

        }
    }

    /// <summary>
    /// A fourth copy with its own resource name and constants; changing the decoding in one class
    /// leaves the other three unchanged.
    /// </summary>
    internal static class StringResourcesQuaternary
    {
        static readonly object locker;
        static System.Collections.Generic.Dictionary<int,string> dict = null;
        static StringResourcesQuaternary() {
            locker = new Object();
        }

        internal static string LoadQuaternaryString(int Key, int Start, int Length) {
          int RT_Key = Key ^ 2133572129;

          lock(locker)
          {
            if(dict != null && dict.ContainsKey(RT_Key))
              {
                return dict[RT_Key];
              }
            Assembly assembly = Assembly.GetExecutingAssembly();
            System.IO.Stream resource = assembly.GetManifestResourceStream("dba35a22afd24d9daeaef8c8718fc401");
            byte[] strdat = null;
            try
              {
                strdat = new byte[resource.Length];
                resource.Read(strdat, 0, Convert.ToInt32(resource.Length));
              }
            finally
              {
                if (resource != null) resource.Dispose();
              }
            int RT_Start = Start;



            byte[] PublicKeyToken = assembly.GetName().GetPublicKeyToken();
            if ( (PublicKeyToken != null) && (PublicKeyToken.Length == 8) )
            {
                int low = BitConverter.ToInt32(PublicKeyToken, 0);
                int high = BitConverter.ToInt32(PublicKeyToken, 4);
                RT_Start ^= (low ^ high);
            }
            else
            {
                RT_Start ^= 567243721;
            }

            int RT_Length = Length ^ 171497016;



            byte[] buffer = new byte[RT_Length];
            int index = 0;
            for (int i = RT_Start; i < RT_Start + RT_Length; i++)
              {
                buffer[index++] = strdat[i];
              }

            byte[] mask = new byte[RT_Length];
            Random rnd = new Random(RT_Key);
            rnd.NextBytes(mask);
            for (int i = 0; i < RT_Length; i++)
              {
                buffer[i] ^= mask[i];
              }

            string text = Encoding.Unicode.GetString(buffer);
            if (dict == null)
              {
                dict = new Dictionary<int, string>();
              }
            dict.Add(RT_Key, text);
            return text;
          }

        }
    }

#endregion
}
