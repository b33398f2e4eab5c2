/*
 * Fetches seven resource values once, during type initialization, after running the same bootstrap
 * step, and keeps them in read-only fields so later reads need no lookup.
 */
using System.Runtime.CompilerServices;

namespace LocalizedStrings
{
	internal static class ResourceTable
	{
		internal static readonly object CachedValue1;

		internal static readonly object CachedValue2;

		internal static readonly object CachedValue3;

		internal static readonly object CachedValue4;

		internal static readonly object CachedValue5;

		internal static readonly object CachedValue6;

		internal static readonly object CachedValue7;

		[MethodImpl(MethodImplOptions.NoInlining)]
		static ResourceTable()
		{
			InitializeRuntime();
			// If the provider throws here, every later use of ResourceTable throws
			// TypeInitializationException.
			CachedValue1 = LookupResource(3562);
			CachedValue2 = LookupResource(3570);
			CachedValue3 = LookupResource(3578);
			CachedValue4 = LookupResource(3584);
			CachedValue5 = LookupResource(3592);
			// IsUnavailable returns false, so CachedValue6 is loaded; otherwise it would stay
			// null.
			if (!IsUnavailable())
			{
				CachedValue6 = LookupResource(3600);
			}
			CachedValue7 = LookupResource(3606);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeRuntime()
		{
			Bootstrapper.DMbXH69MYJuXloguAIt.xvmyhAkzCNWUm();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object LookupResource(int key)
		{
			return e4P0oq9NkbtQ4FIhlwi.ResourceProvider.jlKQjsR0Fi(key);
		}

		/// <summary>
		/// These constant results keep the guard in the static constructor on a single path.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsAvailable()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsUnavailable()
		{
			return false;
		}
	}
}
