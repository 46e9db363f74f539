/*
 * Wraps a byte array with bounded copies in and out, announces each write through an overridable
 * hook and an event, and supports deep cloning and Base64 export. Copy, the copy constructor and
 * DeepClone each produce a separate array, while the byte[] constructor wraps the array it is
 * given.
 */
using System;

namespace Multiplayer
{
    public class DataBuffer : DeepCloneable<DataBuffer>
    {
        public event Action<int,int> OnSet;
        public int Length { get { return _data.Length; } }

        private byte[] _data;

        public DataBuffer( int size )
        {
            this._data = new byte[size];
        }

        public DataBuffer( byte[] data )
        {
            // The caller's array is held as it is, so changes the caller makes to it later show up
            // in this buffer.
            this._data = data;
        }

        public DataBuffer( DataBuffer other )
        {
            other.Copy(out _data);
        }

        public void Copy( out byte[] dstData )
        {
            dstData = new byte[this._data.Length];
            System.Buffer.BlockCopy(this._data, 0, dstData, 0, this._data.Length);
        }

        public void Get( ref byte[] dstData, int dstOffset, int srcOffset, int count )
        {
            // BlockCopy throws if an offset plus count falls outside either array.
            System.Buffer.BlockCopy(this._data, srcOffset, dstData, dstOffset, count);
        }

        public void Set( byte[] srcData, int srcOffset, int dstOffset, int count )
        {
            // A null source is ignored and raises nothing.
            if (srcData != null)
            {
                System.Buffer.BlockCopy(srcData, srcOffset, this._data, dstOffset, count);
                // The hook runs before the event, and both receive the source offset and the
                // count.
                OnDataWasSet(srcOffset, count);
                RaiseOnSet(srcOffset, count);
            }
        }

        protected virtual void OnDataWasSet( int srcOffset, int count ) { }

        private void RaiseOnSet( int srcOffset, int count )
        {
            if (OnSet != null)
                OnSet(srcOffset, count);
        }

        #region DeepCloneable

        public override DataBuffer DeepClone()
        {
            return new DataBuffer(this);
        }

        #endregion

        #region Static

        public static string ConvertToBase64( DataBuffer data )
        {
            byte[] dataBytes = null;
            // Copying first means the Base64 text reflects the bytes as they were at this call.
            data.Copy(out dataBytes);
            return System.Convert.ToBase64String(dataBytes); // Convert as base64 string.
        }

        #endregion
    }
}
