/*
 * Holds the target node and the object dictionary index and subindex for an SDO upload request;
 * the constructor copies each argument unchanged.
 */
namespace Minenor.LibCanOpen
{
    public class SDOUpload_Ask
    {
        #region Variables

        public uint NodeID;
        public ushort Index;
        public byte SubIndex;

        #endregion

        #region Constructors

        public SDOUpload_Ask (uint anID, ushort anIndex, byte aSubIndex)
        {
            NodeID = anID;
            Index = anIndex;
            SubIndex = aSubIndex;
        }

        #endregion
    }
}
