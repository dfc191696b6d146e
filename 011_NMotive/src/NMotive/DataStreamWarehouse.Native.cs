namespace NMotive
{
  public partial class DataStreamWarehouse
  {
    /// <summary>
    /// Opens a file stream; null when the file cannot be opened in that mode.
    /// </summary>
    public static unsafe DataStream OpenFile( string path, DataStream.StreamOpenMode openMode, bool binary )
    {
      DataStreamWarehouse warehouse = new DataStreamWarehouse( Module1.GetDataStreamWarehouse() );
      MoCapCore.cIDataStream* stream = Module1.OpenDataStream( warehouse.NativeImpl, path, NativeOpenMode( openMode ), binary );
      return stream == null ? null : new DataStream( stream, warehouse );
    }

    /// <summary>
    /// Flushes and closes the stream's file.
    /// </summary>
    public unsafe void CloseStream( DataStream stream )
    {
      Module1.CloseDataStream( mNativeDataStreamWarehouse, stream.NativeImpl );
    }
  }
}
