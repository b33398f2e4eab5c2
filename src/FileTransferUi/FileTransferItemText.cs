/*
 * Supplies four file-transfer captions, each getter fetching its text from the shared resource
 * provider by a fixed integer key on every read; the constructor runs the bootstrap step first.
 */
using System.Runtime.CompilerServices;
using CCWin.SkinControl;

namespace FileTransferUi
{
	internal partial class FileTransferItemText : IFileTransfersItemText
	{
		/// <summary>
		/// A non-string entry for the key makes the cast throw InvalidCastException.
		/// </summary>
		public string Save
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (string)LookupResource(6484);
			}
		}

		public string SaveTo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (string)LookupResource(6492);
			}
		}

		public string RefuseReceive
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (string)LookupResource(6508);
			}
		}

		public string CancelTransfers
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (string)LookupResource(3562);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FileTransferItemText()
		{
			// Bootstrap runs before this instance is handed to REMKUwB41K7Xwobj8Ig.
			InitializeRuntime();
			REMKUwB41K7Xwobj8Ig(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object LookupResource(int key)
		{
			return e4P0oq9NkbtQ4FIhlwi.ResourceProvider.jlKQjsR0Fi(key);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeRuntime()
		{
			Bootstrapper.DMbXH69MYJuXloguAIt.xvmyhAkzCNWUm();
		}

		/// <summary>
		/// Both checks return constants, so any branch on them takes one fixed path.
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
