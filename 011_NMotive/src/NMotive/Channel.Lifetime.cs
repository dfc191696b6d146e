/*
 * Wraps a native MoCapCore channel pointer together with a flag recording whether this wrapper was
 * given ownership of it. It exposes the pointer inside the assembly and maps managed channel types
 * onto their native counterparts. Dispose calls the virtual Dispose(true) and then suppresses
 * finalization.
 */
using System;
using MoCapCore;
using System.Runtime.InteropServices;

namespace NMotive
{
	public partial class Channel : IComparable<Channel>, IDisposable
	{
		protected unsafe MoCapCore.IChannel* mNativeImpl;
		protected bool mOwnImpl;

		internal unsafe Channel(MoCapCore.IChannel* nativeImpl, [MarshalAs(UnmanagedType.U1)] bool takeOwnershipOfImpl) 
		{
			mNativeImpl = nativeImpl;
			mOwnImpl = takeOwnershipOfImpl;
		}

		/// <summary>
		/// Virtual, so derived classes may override it to supply a different native pointer.
		/// </summary>
		internal virtual unsafe MoCapCore.IChannel* NativeImpl
		{
			get
			{
				return mNativeImpl;
			}
		}


		/// <summary>
		/// Each managed value maps to the native value of the same name; any other value, such as
		/// an arbitrary integer cast to ChannelType, reaches the exception.
		/// </summary>
		internal static MoCapCore.IChannel.ChannelType ManagedChannelTypeToNative(ChannelType ct)
		{
			switch (ct)
			{
				case ChannelType.Unknown:
					return MoCapCore.IChannel.ChannelType.Unknown;

				case ChannelType.TranslationChannel:
					return MoCapCore.IChannel.ChannelType.TranslationChannel;

				case ChannelType.RotationChannel:
					return MoCapCore.IChannel.ChannelType.RotationChannel;

				case ChannelType.ScaleChannel:	
					return MoCapCore.IChannel.ChannelType.ScaleChannel;

				case ChannelType.SizeChannel:	
					return MoCapCore.IChannel.ChannelType.SizeChannel;
			}

			throw new NMotiveException(String.Format("Unknown channel type {0}.", ct));
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			// Suppressing finalization after Dispose(true) keeps the finalizer from running for an
			// object that is already disposed.
			GC.SuppressFinalize(this);
		}

		#endregion
	}
}
