/*
 * Three static classes each turn an integer key, start and length into a string, using the same
 * steps with their own constants and embedded resource. GetString XORs the inputs with constants,
 * reads the whole manifest resource, copies a byte range and XORs it with a Random mask seeded
 * from the derived key. It decodes the result as UTF-16 and caches it per class, so later calls
 * with the same key skip the resource read. Each class serializes all work on its own SyncRoot
 * lock, which the static constructor creates before first use.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Jayrock.Json;
using Jayrock.Json.Conversion;
using System.Security.Cryptography;
using System.Management;
using System.Text;
using System.IO;

using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;

namespace net.zaltaro.common.ui
{
internal static class ResourceStringLoader
{
	/// <summary>
	/// The lock object must exist before any GetString call, so it is created here rather than
	/// lazily.
	/// </summary>
	static ResourceStringLoader()
	{
		SyncRoot = new Object();
	}
	
	internal static string GetString(
		int Key, int Start, int Length)
	{
		lock (SyncRoot)
		{
			// The derived key serves both as the cache key and as the Random seed below, so the
			// same Key always yields the same mask.
			int cacheKey = Key ^ 76869520;
			
			// Cache starts null and is created on the first miss; checking it inside the lock
			// keeps two threads from decoding and adding the same key twice.
			if (Cache == null || !Cache.ContainsKey(cacheKey))
			{
				System.Reflection.Assembly assembly =
					System.Reflection.Assembly.GetExecutingAssembly();
					
				byte[] data;
				
				using
				(
					System.IO.Stream stream =
						assembly.GetManifestResourceStream(
							"83251335f6014cc29390d520b6e4ed89"
						)
				)
				{
					// Every cache miss reads the entire resource again, so only the cache keeps
					// repeated lookups cheap.
					data = new byte[stream.Length];
					stream.Read(data, 0, System.Convert.ToInt32(stream.Length));
				}
				
				int offset = Start;
				
				// The start offset depends on the assembly's signing key: XOR with both halves of
				// an 8-byte token, or with a fixed constant when unsigned. Because XOR undoes
				// itself, Start must be stored already XORed with those same values.
				byte[] token = assembly.GetName().GetPublicKeyToken();

				if (token != null && token.Length == 8)
				{
					int low = System.BitConverter.ToInt32(token, 0);
					int high = System.BitConverter.ToInt32(token, 4);
					offset = offset ^ low ^ high;
				}
				else
				{
					offset = offset ^ 1938818404;
				}

				// The decoded length counts bytes, not characters; since the text is UTF-16, a
				// length of 10 gives a 5-character string.
				int length = Length ^ 1782604273;
				
				byte[] buffer = new byte[length];
				int index = 0;
				
				// Copies data[offset] through data[offset + length - 1]; a range outside the
				// resource throws IndexOutOfRangeException.
				for (int position = offset; position < offset + length; position++)
				{
					buffer[index++] = data[position];
				}
				
				byte[] mask = new byte[length];
				
				// A Random seeded with the same value gives the same byte sequence, so XORing with
				// it reverses the masking applied when the resource was built.
				System.Random random = new System.Random(cacheKey);
				random.NextBytes(mask);
				
				for (int i = 0; i < length; i++)
				{
					buffer[i] ^= mask[i];
				}
				
				// Encoding.Unicode is UTF-16 little-endian, two bytes per character.
				string text = System.Text.Encoding.Unicode.GetString(buffer);

				if (Cache == null)
					Cache = new System.Collections.Generic.Dictionary<int, string>();
					
				// Add is safe here because the key was just found to be absent while the lock is
				// held.
				Cache.Add(cacheKey, text);

				return
					text;
			}
			else
			{
				return
					Cache[cacheKey];
			}
		}
	}

	private static readonly object SyncRoot;

	private static System.Collections.Generic.Dictionary<int, string> Cache;
}

/// <summary>
/// Same decoding steps as ResourceStringLoader, with its own constants, resource and separate
/// cache.
/// </summary>
internal static class RegistrationStrings
{
	static RegistrationStrings()
	{
		SyncRoot = new Object();
	}
	
	internal static string GetString(
		int Key, int Start, int Length)
	{
		lock (SyncRoot)
		{
			int cacheKey = Key ^ 496777448;
			
			if (Cache == null || !Cache.ContainsKey(cacheKey))
			{
				System.Reflection.Assembly assembly =
					System.Reflection.Assembly.GetExecutingAssembly();
					
				byte[] data;
				
				using
				(
					System.IO.Stream stream =
						assembly.GetManifestResourceStream(
							"55b87de050704530b810789018d40cb4"
						)
				)
				{
					data = new byte[stream.Length];
					stream.Read(data, 0, System.Convert.ToInt32(stream.Length));
				}
				
				int offset = Start;
				
				byte[] token = assembly.GetName().GetPublicKeyToken();

				if (token != null && token.Length == 8)
				{
					int low = System.BitConverter.ToInt32(token, 0);
					int high = System.BitConverter.ToInt32(token, 4);
					offset = offset ^ low ^ high;
				}
				else
				{
					offset = offset ^ 189104247;
				}

				int length = Length ^ 121839503;
				
				byte[] buffer = new byte[length];
				int index = 0;
				
				for (int position = offset; position < offset + length; position++)
				{
					buffer[index++] = data[position];
				}
				
				byte[] mask = new byte[length];
				
				System.Random random = new System.Random(cacheKey);
				random.NextBytes(mask);
				
				for (int i = 0; i < length; i++)
				{
					buffer[i] ^= mask[i];
				}
				
				string text = System.Text.Encoding.Unicode.GetString(buffer);

				if (Cache == null)
					Cache = new System.Collections.Generic.Dictionary<int, string>();
					
				Cache.Add(cacheKey, text);

				return
					text;
			}
			else
			{
				return
					Cache[cacheKey];
			}
		}
	}

	private static readonly object SyncRoot;

	private static System.Collections.Generic.Dictionary<int, string> Cache;
}

/// <summary>
/// Same decoding steps again, with its own constants, resource, lock and cache.
/// </summary>
internal static class ResourceStringProvider
{
	static ResourceStringProvider()
	{
		SyncRoot = new Object();
	}
	
	internal static string GetString(
		int Key, int Start, int Length)
	{
		lock (SyncRoot)
		{
			int cacheKey = Key ^ 1728262470;
		
			if (Cache == null || !Cache.ContainsKey(cacheKey))
			{
				System.Reflection.Assembly assembly =
					System.Reflection.Assembly.GetExecutingAssembly();
				
				byte[] data;
			
				using
				(
					System.IO.Stream stream =
						assembly.GetManifestResourceStream(
							"e48307216d194a0cb7d11f12d473f00f"
						)
				)
				{
					data = new byte[stream.Length];
					stream.Read(data, 0, System.Convert.ToInt32(stream.Length));
				}
			
				int offset = Start;
			
				byte[] token = assembly.GetName().GetPublicKeyToken();

				if (token != null && token.Length == 8)
				{
					int low = System.BitConverter.ToInt32(token, 0);
					int high = System.BitConverter.ToInt32(token, 4);
					offset = offset ^ low ^ high;
				}
				else
				{
					offset = offset ^ 2065509713;
				}

				int length = Length ^ 1740125504;
			
				byte[] buffer = new byte[length];
				int index = 0;
			
				for (int position = offset; position < offset + length; position++)
				{
					buffer[index++] = data[position];
				}
			
				byte[] mask = new byte[length];
			
				System.Random random = new System.Random(cacheKey);
				random.NextBytes(mask);
			
				for (int i = 0; i < length; i++)
				{
					buffer[i] ^= mask[i];
				}
			
				string text = System.Text.Encoding.Unicode.GetString(buffer);

				if (Cache == null)
					Cache = new System.Collections.Generic.Dictionary<int, string>();
				
				Cache.Add(cacheKey, text);

				return
					text;
			}
			else
			{
				return
					Cache[cacheKey];
			}
		}
	}

	private static readonly object SyncRoot;

	private static System.Collections.Generic.Dictionary<int, string> Cache;
}
}
