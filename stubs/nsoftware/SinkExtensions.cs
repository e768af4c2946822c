using System;

namespace nsoftware.core
{
    internal static class SinkExtensions
    {
        public static void FireEvent(this ipn80m __self, byte[] a, int b, int c, string d, int e, string f, int g, bool[] h) { throw new NotImplementedException(); }
        public static void FireEvent(this ipn80m __self, byte[] a, int b, string c, int d) { throw new NotImplementedException(); }
        public static void FireEvent(this ipn80m __self, byte[] a, string b, int c, int d, string e, bool[] f) { throw new NotImplementedException(); }
        public static void FireEvent(this ipn80m __self, int a, int b, string c, string d, int e, string f, int g, int h, int i, int[] j, int[] k, string l, bool[] m) { throw new NotImplementedException(); }
        public static void FireEvent(this ipn80m __self, int a, int b, string c, string d, int e, string f, int g, int[] h, int[] i, string j, bool[] k) { throw new NotImplementedException(); }
        public static void FireEvent(this ipn80m __self, int a, string b, string[] c, int[] d) { throw new NotImplementedException(); }
        public static void FireEvent(this ipn80m __self, int a, string b) { throw new NotImplementedException(); }
        public static void FireEvent(this ipn80m __self, string a, byte[] b, int[] c) { throw new NotImplementedException(); }
        public static void FireEvent(this ipn80m __self, string a, int b, string[] c) { throw new NotImplementedException(); }
        public static void FireEvent(this ipn80m __self, string a, string b, string c, string d, string e) { throw new NotImplementedException(); }
        public static void FireGetRequest(this ipn80m __self, int a, int b, string c, string d, int e, string f, int g, int[] h, int[] i, string j, bool[] k) { throw new NotImplementedException(); }
        public static void FireSetRequest(this ipn80m __self, int a, int b, string c, string d, int e, string f, int g, int[] h, int[] i, string j, bool[] k) { throw new NotImplementedException(); }
        public static void FireEvent(this ipn80e __self, byte[] a, int b, int c, string d, int e, string f, int g, bool[] h) { throw new NotImplementedException(); }
        public static void FireEvent(this ipn80e __self, byte[] a, int b, int c, string d, int e, string f, int g) { throw new NotImplementedException(); }
        public static void FireEvent(this ipn80e __self, byte[] a, int b, string c, int d) { throw new NotImplementedException(); }
        public static void FireEvent(this ipn80e __self, byte[] a, string b, int c, int d, string e, bool[] f) { throw new NotImplementedException(); }
        public static void FireEvent(this ipn80e __self, int a, int b, string c, string d, int e, string f, int g, int h, int i, string j) { throw new NotImplementedException(); }
        public static void FireEvent(this ipn80e __self, int a, int b, string c, string d, int e, string f, int g, int[] h, int[] i, string j, bool[] k) { throw new NotImplementedException(); }
        public static void FireEvent(this ipn80e __self, int a, int b, string c, string d, int e, string f, int g, string h, int i) { throw new NotImplementedException(); }
        public static void FireEvent(this ipn80e __self, int a, string b) { throw new NotImplementedException(); }
        public static void FireEvent(this ipn80e __self, string a, int b, string[] c) { throw new NotImplementedException(); }
        public static char k(this ipn80e __self) { throw new NotImplementedException(); }
    }
}
