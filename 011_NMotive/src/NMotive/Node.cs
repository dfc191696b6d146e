/*
 * Wraps a native node pointer with a settable ownership flag. Dispose() calls Dispose(true), which
 * runs ReleaseNative, and then suppresses finalization.
 */
using System;
using MoCapCore;
using System.Runtime.InteropServices;

namespace NMotive
{
	public partial class Node : IDisposable
	{
		private unsafe Core.cINode* mNativeImpl;
		private bool mOwnsImpl = false;
		
		//Wraps native ptr. Takes ownerhip if specified.
		public unsafe Node(Core.cINode* nativeImpl, [MarshalAs(UnmanagedType.U1)]bool takeOwnerShipOfImpl)
		{
			mNativeImpl = nativeImpl;
			mOwnsImpl = takeOwnerShipOfImpl;
		}

		internal unsafe Core.cINode* NativeImpl
		{
			get 
			{
				return mNativeImpl;
			}
		}

		/// <summary>
		/// The constructor fixes the pointer, but this setter lets the ownership flag change
		/// afterwards.
		/// </summary>
		internal bool OwnsImpl
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return mOwnsImpl;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				mOwnsImpl = value;
			}
		}

		/// <summary>
		/// ReleaseNative runs only when disposing is true; a call with false does nothing here.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
                ReleaseNative();
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion
	}
}
