using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using nsoftware.IPWorksSSNMP;
using nsoftware.IPWorksZip;
using nsoftware.core;

namespace nsoftware.core
{
    public class ZIPFile
    {
        public ZIPFile() { }
        public ZIPFile(string decompressedName) { }
        public ZIPFile(string compressedName, string decompressedName) { }
        public ZIPFile(string compressedName, object inputStream) { }
        public bool getPasswordRequired() { throw new NotImplementedException(); }
        public int getAttributes() { throw new NotImplementedException(); }
        public long getCompressedDate() { throw new NotImplementedException(); }
        public long getCompressedSize() { throw new NotImplementedException(); }
        public long getCRC() { throw new NotImplementedException(); }
        public long getDecompressedSize() { throw new NotImplementedException(); }
        public object getInputStream() { throw new NotImplementedException(); }
        public int getEncryptionAlgorithm() { throw new NotImplementedException(); }
        public object clone() { throw new NotImplementedException(); }
        public string getComment() { throw new NotImplementedException(); }
        public string getCompressedName() { throw new NotImplementedException(); }
        public string getDecompressedName() { throw new NotImplementedException(); }
        public string getPassword() { throw new NotImplementedException(); }
        public void setAttributes(int i) { throw new NotImplementedException(); }
        public void setComment(string s) { throw new NotImplementedException(); }
        public void setCompressedDate(long l) { throw new NotImplementedException(); }
        public void setCompressedName(string s) { throw new NotImplementedException(); }
        public void setDecompressedName(string s) { throw new NotImplementedException(); }
        public void setEncryptionAlgorithm(int i) { throw new NotImplementedException(); }
        public void setInputStream(object s) { throw new NotImplementedException(); }
        public void setPassword(string s) { throw new NotImplementedException(); }
    }
}
