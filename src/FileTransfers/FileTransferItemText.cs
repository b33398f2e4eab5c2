/*
 * Supplies four user-facing label strings by looking each one up by number in a shared string
 * table whenever a property is read. The constructor runs a global bootstrap initializer and then
 * the OnCreated hook.
 */
using CCWin.SkinControl;
using System.Runtime.CompilerServices;

namespace FileTransfers
{
	internal partial class FileTransferItemText : IFileTransfersItemText
	{
		/// <summary>
		/// Each getter repeats the lookup on every read and keeps no cached copy.
		/// </summary>
		public string Save
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringResources.StringResources.GetString(6484);
			}
		}

		public string SaveTo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringResources.StringResources.GetString(6492);
			}
		}

		public string RefuseReceive
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringResources.StringResources.GetString(6508);
			}
		}

		public string CancelTransfers
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return StringResources.StringResources.GetString(3562);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FileTransferItemText()
		{
			// Initialization comes first, so any OnCreated implementation runs after the bootstrap
			// step.
			InitializeResources();
			OnCreated(this);
		}
		partial void OnCreated(FileTransferItemText item);

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeResources()
		{
			Bootstrap.Initializer.Initialize();
		}

		/// <summary>
		/// Returns a constant, so callers checking availability always get true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsAvailable()
		{
			return true;
		}

		/// <summary>
		/// Always reports false, the opposite of IsAvailable.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsUnavailable()
		{
			return false;
		}
	}
}
