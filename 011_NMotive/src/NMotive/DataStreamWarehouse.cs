namespace NMotive
{
  /// <summary>
  /// A DataStreamWarehouse manages file IO for taking data out of or into Motive for a single trial.
  /// </summary>
  public partial class DataStreamWarehouse
  {
    /// <summary>
    /// Raw pointer to the native warehouse, set only by the constructor; this class never frees it
    /// and never checks it for null.
    /// </summary>
    unsafe MoCapCore.cIDataStreamWarehouse* mNativeDataStreamWarehouse;

    /// <summary>
    /// Takes the native pointer as given, so whoever creates the wrapper decides how long that
    /// pointer stays valid.
    /// </summary>
    internal unsafe DataStreamWarehouse(MoCapCore.cIDataStreamWarehouse* nativeDataStream)
    {
      this.mNativeDataStreamWarehouse = nativeDataStream;
    }

    /// <summary>
    /// Hands out the same raw pointer, so native callers share it with this wrapper.
    /// </summary>
    internal unsafe MoCapCore.cIDataStreamWarehouse* NativeImpl { get { return this.mNativeDataStreamWarehouse; } }

    /// <summary>
    /// Returns true if the path represents a directory/folder.
    /// </summary>
	public bool IsDirectory( string path )
	{
	  // Checks the file system only; a path that names a file, or a folder that does not exist,
	  // returns false.
	  return System.IO.Directory.Exists( path );
	}

    /// <summary>
    /// Maps each managed open mode to the native mode of the same name.
    /// </summary>
    private static MoCapCore.cIDataStream.eStreamOpenMode NativeOpenMode( DataStream.StreamOpenMode managedOpenMode )
	{
      switch( managedOpenMode )
	  {
	    case DataStream.StreamOpenMode.ReadOnly:
	      return MoCapCore.cIDataStream.eStreamOpenMode.ReadOnly;
	    case DataStream.StreamOpenMode.WriteOnly:
	      return MoCapCore.cIDataStream.eStreamOpenMode.WriteOnly;
	    case DataStream.StreamOpenMode.ReadWrite:
	      return MoCapCore.cIDataStream.eStreamOpenMode.ReadWrite;
	    case DataStream.StreamOpenMode.Append:
	      return MoCapCore.cIDataStream.eStreamOpenMode.Append;
	    // Any value outside the four named modes, such as an integer cast to the enum, throws
	    // instead of picking a default.
	    default:
	      throw new NMotiveException(string.Format("Unknown openMode {0}", managedOpenMode));
	  }
	}
  }
}
