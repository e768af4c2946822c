/*
 * Holds the result of an SDO upload: node, a combined index/subindex value, a byte count and up to
 * 32 bits of data, which DataToString renders as hex.
 */
namespace Minenor.LibCanOpen
{
    public class SDOUpload_Response
    {
        #region Variables

        public uint NodeID;
        public int IndexSubIndex;
        public byte Size;
        public uint Data;

        #endregion

        #region Constructors

        public SDOUpload_Response ()
        {
            Data = 0;
        }

        public SDOUpload_Response (uint anID, int anIndexSubIndex, byte aSize, uint aData)
        {
            NodeID = anID;
            IndexSubIndex = anIndexSubIndex;
            Size = aSize;
            Data = aData;
        }

        #endregion

        #region Functions

        /// <summary>
        /// Size picks the hex width, two digits per byte: Size 2 with Data 0x1A gives "001A " with
        /// a trailing space. Any Size outside 1 to 4, including 0, gives "No Datas".
        /// </summary>
        public string DataToString ()
        {
            if (Size == 1)
                return string.Format ("{0:X2} ", Data);
            if (Size == 2)
                return string.Format ("{0:X4} ", Data);
            if (Size == 3)
                return string.Format ("{0:X6} ", Data);
            if (Size == 4)
                return string.Format ("{0:X8} ", Data);
            else
                return "No Datas";
        }

        #endregion
    }
}
