/*
 * Wraps a natively allocated trajectorizer as a take processor and owns its lifetime. Each public
 * constructor allocates a 120-byte block, runs CreateTrajectorizer on it and frees the block if
 * that call throws. Dispose(true) runs DestroyTrajectorizer and then frees the memory.
 */
namespace NMotive
{
	using global::System;
	using global::System.Runtime.InteropServices;

	public unsafe class Trajectorizer : TakeProcessor, IDisposable
	{
		private Motive.cTrajectorizer* mNativeTrajectorizer;

		/// <summary>
		/// The wrapper takes over this pointer; Dispose later runs DestroyTrajectorizer on it and deletes it.
		/// </summary>
		internal Trajectorizer(Motive.cTrajectorizer* nativeTrajectorizer)
		{
			mNativeTrajectorizer = nativeTrajectorizer;
		}

		public Trajectorizer(ProgressIndicator progress)
			: base(progress)
		{
			// If CreateTrajectorizer throws, constructed stays false and the finally block frees
			// the raw block; otherwise the block now belongs to the wrapper.
			Motive.cTrajectorizer* memory = (Motive.cTrajectorizer*)Module1.@new(120ul);
			bool constructed = false;
			Motive.cTrajectorizer* native;
			try
			{
				// A null allocation leaves the field null, which Dispose treats as nothing to
				// release.
				native = memory != null ? Module1.CreateTrajectorizer(memory) : null;
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					Module1.delete((void*)memory);
				}
			}
			mNativeTrajectorizer = native;
		}

		public Trajectorizer()
		{
			Motive.cTrajectorizer* memory = (Motive.cTrajectorizer*)Module1.@new(120ul);
			bool constructed = false;
			Motive.cTrajectorizer* native;
			try
			{
				native = memory != null ? Module1.CreateTrajectorizer(memory) : null;
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					Module1.delete((void*)memory);
				}
			}
			mNativeTrajectorizer = native;
		}

		internal Motive.cTrajectorizer* NativeImpl
		{
			get
			{
				return mNativeTrajectorizer;
			}
		}

		public override Result Process(Take take)
		{
			// Without an explicit range, the take is processed over the set from
			// DefaultFramesRangeSet.
			return Process(take, DefaultFramesRangeSet(take));
		}

		private void ReleaseNativeTrajectorizer()
		{
			Motive.cTrajectorizer* nativeTrajectorizer = mNativeTrajectorizer;
			if (nativeTrajectorizer != null)
			{
				Module1.DestroyTrajectorizer(nativeTrajectorizer);
				Module1.delete((void*)nativeTrajectorizer);
			}
		}

		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// With disposing false, no native memory is released.
			if (disposing)
			{
				Motive.cTrajectorizer* nativeTrajectorizer = mNativeTrajectorizer;
				if (nativeTrajectorizer != null)
				{
					// The field is cleared before the native calls, so a repeated Dispose finds
					// null and does nothing.
					mNativeTrajectorizer = null;
					Module1.DestroyTrajectorizer(nativeTrajectorizer);
					Module1.delete((void*)nativeTrajectorizer);
				}
			}
		}

		public new void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
