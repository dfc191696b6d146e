/*
 * Converts class instances that have a marshalable layout to and from byte arrays by copying them
 * through a temporary block of unmanaged memory. Serialize marshals the object into the block and
 * copies the block out. Deserialize does the reverse: it returns null for an empty array and
 * rejects arrays shorter than the marshaled size.
 */
using System;
using System.Runtime.InteropServices;

namespace ConnectionStatusManager.EventData
{
    public static class NetworkEventDataSerializationUtility
    {
        public static byte[] Serialize<T>(T data) where T:class
        {
            //Define len (number of bytes) of structure.
            int len = Marshal.SizeOf(typeof(T));

            //Initialize unmanaged memory to hold the struct.
            IntPtr pdata = Marshal.AllocHGlobal(len);

            // Create bytearray to hold data
            byte[] data_in_Bytes_Array = new byte[len];

            // Copy the struct to unmanaged memory.
            Marshal.StructureToPtr(data, pdata, false);

            // assigned data into bytes array 
            Marshal.Copy(pdata, data_in_Bytes_Array, 0, len);

            // The block is released only after its bytes are in the managed array, so the returned
            // array no longer depends on it.
            Marshal.FreeHGlobal(pdata);

            return data_in_Bytes_Array;
        }

        public static T Deserialize<T>(byte[] data) where T : class
        {
            T T_data;
            // For an empty array the result is default(T), which is null under the class
            // constraint.
            if (data.Length > 0)
            {
                int len = Marshal.SizeOf(typeof(T));
                // Longer arrays are accepted. Only the first len bytes are read, so for a 12-byte
                // type given 16 bytes, the last 4 are ignored.
                if (data.Length < len)
                {
                    throw new ArgumentException("Data is shorter than the size of the structure.", "data");
                }
                IntPtr ptr = Marshal.AllocHGlobal(len);
                try
                {
                    Marshal.Copy(data, 0, ptr, len);
                    T_data = (T)Marshal.PtrToStructure(ptr, typeof(T));
                }
                finally
                {
                    Marshal.FreeHGlobal(ptr);
                }
            }
            else
            {
                T_data = default(T);
            }
            return T_data;
        }

    }
}
