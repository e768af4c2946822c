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
    public class Gzip
    {
        public Gzip(object owner, object sink) { }
        public bool getHasMoreData() { throw new NotImplementedException(); }
        public int getCompressionLevel() { throw new NotImplementedException(); }
        public long getFileCompressedDate() { throw new NotImplementedException(); }
        public int getCompressionMethod() { throw new NotImplementedException(); }
        public object getSyncObject() { throw new NotImplementedException(); }
        public string config(string s) { throw new NotImplementedException(); }
        public string getArchiveFile() { throw new NotImplementedException(); }
        public string getExtractToPath() { throw new NotImplementedException(); }
        public string getFileCompressedName() { throw new NotImplementedException(); }
        public string getFileDecompressedName() { throw new NotImplementedException(); }
        public void abort() { throw new NotImplementedException(); }
        public void addSyncObject(object o) { throw new NotImplementedException(); }
        public void append() { throw new NotImplementedException(); }
        public void compress() { throw new NotImplementedException(); }
        public void Dispose() { throw new NotImplementedException(); }
        public void extract() { throw new NotImplementedException(); }
        public void extractAll() { throw new NotImplementedException(); }
        public void scan() { throw new NotImplementedException(); }
        public void set_Error(ZIPException e) { throw new NotImplementedException(); }
        public void setArchiveFile(string s) { throw new NotImplementedException(); }
        public void setArchiveInputStream(object s) { throw new NotImplementedException(); }
        public void setArchiveOutputStream(object s) { throw new NotImplementedException(); }
        public void setCompressionLevel(int i) { throw new NotImplementedException(); }
        public void setCompressionMethod(int i) { throw new NotImplementedException(); }
        public void setExtractToPath(string s) { throw new NotImplementedException(); }
        public void setFileCompressedName(string s) { throw new NotImplementedException(); }
        public void setFileDecompressedName(string s) { throw new NotImplementedException(); }
        public void setFileInputStream(object s) { throw new NotImplementedException(); }
    }
}
