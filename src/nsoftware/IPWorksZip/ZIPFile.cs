#pragma warning disable 1591

namespace nsoftware.IPWorksZip {
  using System;
	
///<summary>
///  The ZIPFile type provides access to the information for a file archived using the ZIP component.
///</summary>
///<remarks>
///  The ZIPFile type provides access to the information for a file archived using the ZIP component.
///   
///   It can be used to access and modify the information about each entry in the ZIP
///   component's <b>ArchiveList</b> collection.
///   
///   For the purposes of this documentation, an object of type ZIPFile will be referred to as a
///   &quot;ZIPFile.&quot;
///</remarks>
public class ZIPFile : ICloneable, IDisposable, nsoftware.core.IPWorksZipEventRaiser {
  private nsoftware.core.ZIPFile obj = null;

  ///<summary>The default constructor.</summary>
  public ZIPFile() {
    if (this.obj == null)
      obj = new nsoftware.core.ZIPFile();
  }

  ///<summary>Initializes a ZIPFile object for the given parameters.</summary>
  ///<param name="decompressedName">The full local path to the specified file.</param>
  ///<remarks>
  ///  Initializes a ZIPFile object for the given parameters.
  ///  An object can also be constructed by passing a <b>decompressedName</b>.
  ///</remarks>
  public ZIPFile(string decompressedName) {
    if (this.obj == null)
      obj = new nsoftware.core.ZIPFile(decompressedName);
  }

  ///<summary>Initializes a ZIPFile object for the given parameters.</summary>
  ///<param name="compressedName">The compressed name of the file (how compressed file appears in the archive).</param>
  ///<param name="decompressedName">The full local path to the specified file.</param>
  ///<remarks>
  ///  Initializes a ZIPFile object for the given parameters.
  ///  An object can also be constructed by passing a <b>DecompressedName</b> and <b>CompressedName</b>.
  ///</remarks>
  public ZIPFile(string compressedName, string decompressedName) {
    if (this.obj == null)
      obj = new nsoftware.core.ZIPFile(compressedName, decompressedName);
  }
  
  ///<summary>Sets up the ZIPFile for input from a given Stream.</summary>
  ///<param name="compressedName">The compressed name of the file (how compressed file appears in the archive).</param>
  ///<param name="inputStream">The stream containing the data to be associated with this file.</param>
  ///<remarks>
  ///  Sets up the object for input from a stream.
  ///   The data to be added to the archive should be passed using the <b>InputStream</b> parameter.
  ///</remarks>
  public ZIPFile(string compressedName, System.IO.Stream inputStream) {
    if (this.obj == null)
      obj = new nsoftware.core.ZIPFile(compressedName, nsoftware.core.j2cs.StreamConverter.System2JavaStream(inputStream));
  }
  
	internal ZIPFile(nsoftware.core.ZIPFile obj) { this.obj = obj; }

  internal nsoftware.core.ZIPFile Unwrap() {
    nsoftware.core.ZIPFile inner = obj;
    return inner;
  }

  ///<summary>
  ///  The external file attributes given to the file for the compressed archive.
  ///</summary>
  public int Attributes {
    get {
      int attributes = obj.getAttributes();
      return attributes; }
    set {
      try {
        obj.setAttributes( value );
      }
      catch(nsoftware.core.ZIPException ex) {
        throw new IPWorksZipException(ex);
      } } }

  ///<summary>
  ///  Comment associated with this file entry.
  ///</summary>
  public string Comment {
    get {
      string comment = obj.getComment();
      return comment; }
    set {
      try {
        obj.setComment( value );
      }
      catch(nsoftware.core.ZIPException ex) {
        throw new IPWorksZipException(ex);
      } } }

  ///<summary>
  ///  The date and time of compression of this file entry.
  ///</summary>
  public long CompressedDate {
    get {
      long compressedDate = obj.getCompressedDate();
      return compressedDate; }
    set {
      try {
        obj.setCompressedDate( value );
      }
      catch(nsoftware.core.ZIPException ex) {
        throw new IPWorksZipException(ex);
      } } }

  ///<summary>
  ///  How compressed file appears in the archive.
  ///</summary>
  public string CompressedName {
    get {
      string compressedName = obj.getCompressedName();
      return compressedName; }
    set {
      try {
        obj.setCompressedName( value );
      }
      catch(nsoftware.core.ZIPException ex) {
        throw new IPWorksZipException(ex);
      } } }

  ///<summary>
  ///  The size of compressed file as it resides in the ZIP archive.
  ///</summary>
  public long CompressedSize {
    get {
      long compressedSize = obj.getCompressedSize();
      return compressedSize; } }

  ///<summary>
  ///  The CRC of the file entry.
  ///</summary>
  public long CRC {
    get {
      long cRC = obj.getCRC();
      return cRC; } }

  ///<summary>
  ///  The full local path to the specified file.
  ///</summary>
  public string DecompressedName {
    get {
      string decompressedName = obj.getDecompressedName();
      return decompressedName; }
    set {
      try {
        obj.setDecompressedName( value );
      }
      catch(nsoftware.core.ZIPException ex) {
        throw new IPWorksZipException(ex);
      } } }

  ///<summary>
  ///  The size of the file entry in bytes.
  ///</summary>
  public long DecompressedSize {
    get {
      long decompressedSize = obj.getDecompressedSize();
      return decompressedSize; } }

  ///<summary>
  ///  The type of encryption to use on this file.
  ///</summary>
  public EncryptionAlgorithms EncryptionAlgorithm {
    get {
      EncryptionAlgorithms encryptionAlgorithm = (EncryptionAlgorithms) obj.getEncryptionAlgorithm();
      return encryptionAlgorithm; }
    set {
      try {
        obj.setEncryptionAlgorithm( (int) value );
      }
      catch(nsoftware.core.ZIPException ex) {
        throw new IPWorksZipException(ex);
      } } }

  ///<summary>
  ///  Stream to be used for Adding or Extracting.
  ///</summary>
  public System.IO.Stream InputStream {
    get {
      System.IO.Stream inputStream = nsoftware.core.j2cs.StreamConverter.Java2SystemStream(obj.getInputStream());
      return inputStream; }
    set {
      try {
        obj.setInputStream( nsoftware.core.j2cs.StreamConverter.System2JavaStream(value) );
      }
      catch(nsoftware.core.ZIPException ex) {
        throw new IPWorksZipException(ex);
      } } }

  ///<summary>
  ///  An access password required for this archive.
  ///</summary>
  public string Password {
    get {
      string password = obj.getPassword();
      return password; }
    set {
      try {
        obj.setPassword( value );
      }
      catch(nsoftware.core.ZIPException ex) {
        throw new IPWorksZipException(ex);
      } } }

  ///<summary>
  ///  Indicates whether a password is required for this archive.
  ///</summary>
  public bool PasswordRequired {
    get {
      bool passwordRequired = obj.getPasswordRequired();
      return passwordRequired; } }

  private bool ShouldSerializeAttributes() { return Attributes != 0; }
  private bool ShouldSerializeComment() { return !Comment.Equals(""); }
  private bool ShouldSerializeCompressedDate() { return CompressedDate != 0; }
  private bool ShouldSerializeCompressedName() { return !CompressedName.Equals(""); }
  private bool ShouldSerializeCompressedSize() { return CompressedSize != -1; }
  private bool ShouldSerializeCRC() { return CRC != 0; }
  private bool ShouldSerializeDecompressedName() { return !DecompressedName.Equals(""); }
  private bool ShouldSerializeDecompressedSize() { return DecompressedSize != -1; }
  private bool ShouldSerializeEncryptionAlgorithm() { return EncryptionAlgorithm != EncryptionAlgorithms.eaDefault; }
  private bool ShouldSerializePassword() { return !Password.Equals(""); }
  private bool ShouldSerializePasswordRequired() { return PasswordRequired == true; }

  #region ICloneable Members
  public void Dispose() {
    if (this.obj != null && (object)this.obj is IDisposable) {
      ((System.IDisposable)(object) obj).Dispose();
    }
    obj = null;
  }

  public object Clone() {
    ZIPFile zObj = new ZIPFile((nsoftware.core.ZIPFile) obj.clone());
    return zObj;
  }
  #endregion

  #region IPWorksZipEventRaiser Members
  string[] nsoftware.core.IPWorksZipEventRaiser.GetEnabledEvents() {
    if ((object)this.obj is nsoftware.core.IPWorksZipEventRaiser) return ((nsoftware.core.IPWorksZipEventRaiser)(object)obj).GetEnabledEvents();
    return new string[0];
  }

  bool nsoftware.core.IPWorksZipEventRaiser.IsSecurityError() {
    if ((object)this.obj is nsoftware.core.IPWorksZipEventRaiser) return ((nsoftware.core.IPWorksZipEventRaiser)(object)obj).IsSecurityError();
    return false;
  }
  #endregion
}

} // end namespace
