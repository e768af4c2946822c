/*
 * Holds the target node, object dictionary index and subindex, a size byte and a 32-bit value for
 * an SDO download request; the constructor copies each argument unchanged.
 */
namespace Minenor.LibCanOpen
{
    public class SDODownload_Ask
    {
        #region Variables

        public uint NodeID;
        public ushort Index;
        public byte SubIndex;
        public byte Size;
        public uint Data;

        #endregion

        #region Constructors

        public SDODownload_Ask (uint anID, ushort anIndex, byte aSubIndex, byte aSize, uint aData)
        {
            NodeID = anID;
            Index = anIndex;
            SubIndex = aSubIndex;
            Size = aSize;
            Data = aData;
        }

        #endregion
    }
}
