// Stands in for the IP*Works! S/SNMP MIB browser engine (nsoftware, not available), written from the calls and docs
// of Mibbrowser (src/nsoftware/IPWorksSSNMP/mibbrowser.cs). LoadMib parses SMIv1/SMIv2 modules with the MIB pieces of
// src/nsoftware/core/mib (MibTokenizer, MibNode, MibTypeInfo, MibNamedNumber, MibGroupNode)
// into one OID tree over the SMI base nodes; SelectNode, ListChildren, ListSuccessors and ListTraps read it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using nsoftware.core.mib;

namespace nsoftware.core
{
    internal class MibBrowserEngine
    {
        private const int EOF = -1, WORD = 59, NUMBER = 129;
        private const int DEFINITIONS = 1, ASSIGN = 2, BEGIN = 3, END = 4, IMPORTS = 5, FROM = 6, SEMI = 7, OBJECT = 8,
            IDENTIFIER = 9, LBRACE = 10, RBRACE = 11, LPAREN = 12, RPAREN = 13, COMMA = 14, MACRO = 15, SEQUENCE = 16, OF = 17,
            CHOICE = 18, TC = 19, SYNTAX = 20, ACCESS = 22, STATUS = 23, ENTERPRISE = 24, DESCRIPTION = 25, REFERENCE = 26,
            CLAUSE = 27, INDEX = 28, OBJECTS = 29, OCTET = 30, STR = 31, DEFVAL = 32, MACROS = 100;
        private static readonly string[] TypeNames = { "OBJECT-TYPE", "OBJECT-IDENTITY", "MODULE-IDENTITY", "NOTIFICATION-TYPE",
            "TRAP-TYPE", "OBJECT-GROUP", "NOTIFICATION-GROUP", "MODULE-COMPLIANCE", "AGENT-CAPABILITIES" };
        private static readonly string[] AccessNames = { "", "not-accessible", "read-only", "read-create", "read-write", "write-only", "accessible-for-notify" };

        // Keyword text -> token code (MibTokenizer.Keywords)
        public static Hashtable djt = new Hashtable();

        static MibBrowserEngine()
        {
            object[] k = { "DEFINITIONS", DEFINITIONS, "::=", ASSIGN, "BEGIN", BEGIN, "END", END, "IMPORTS", IMPORTS, "FROM", FROM,
                ";", SEMI, "OBJECT", OBJECT, "IDENTIFIER", IDENTIFIER, "{", LBRACE, "}", RBRACE, "(", LPAREN, ")", RPAREN, ",", COMMA,
                "MACRO", MACRO, "SEQUENCE", SEQUENCE, "OF", OF, "CHOICE", CHOICE, "TEXTUAL-CONVENTION", TC, "SYNTAX", SYNTAX,
                "WRITE-SYNTAX", SYNTAX, "ACCESS", ACCESS, "MAX-ACCESS", ACCESS, "MIN-ACCESS", CLAUSE, "STATUS", STATUS,
                "ENTERPRISE", ENTERPRISE, "DESCRIPTION", DESCRIPTION, "REFERENCE", REFERENCE, "INDEX", INDEX, "AUGMENTS", INDEX,
                "OBJECTS", OBJECTS, "NOTIFICATIONS", OBJECTS, "VARIABLES", OBJECTS, "OCTET", OCTET, "STRING", STR, "DEFVAL", DEFVAL,
                "UNITS", CLAUSE, "DISPLAY-HINT", CLAUSE, "LAST-UPDATED", CLAUSE, "ORGANIZATION", CLAUSE, "CONTACT-INFO", CLAUSE,
                "REVISION", CLAUSE, "PRODUCT-RELEASE", CLAUSE, "MODULE", CLAUSE, "GROUP", CLAUSE, "SUPPORTS", CLAUSE,
                "VARIATION", CLAUSE, "MANDATORY-GROUPS", CLAUSE, "INCLUDES", CLAUSE, "CREATION-REQUIRES", CLAUSE };
            for (int i = 0; i < k.Length; i += 2) djt[k[i]] = k[i + 1];
            for (int i = 0; i < TypeNames.Length; i++) djt[TypeNames[i]] = MACROS + i;
        }

        private ISnmpSettingsSink sink;
        private object sync;
        private SnmpEngineException handlerError;
        private bool exactMatch;
        private List<MibNode> roots, all;
        private Hashtable names, types, traps;      // node by name, type by name, trap node -> {enterprise, variables, references}
        private List<object[]> pending;             // definitions whose parent is not known yet
        private MibNode selected;
        private MibTokenizer tok;
        private MibTextBuffer text = new MibTextBuffer();

        public MibBrowserEngine(object owner, object sink)
        {
            this.sink = owner as ISnmpSettingsSink;
            bv();
        }

        public object de() { return sync; }
        public void dl(object o) { sync = o; }
        public void dp(SnmpEngineException e) { handlerError = e; }
        public bool bh() { return exactMatch; }
        public void c(bool b) { exactMatch = b; }
        public void Dispose() { selected = null; }

        public string a7(string cfg)
        {
            throw new SnmpEngineException(null, 302, "Unknown configuration setting: " + cfg);
        }

        // Reset: only the SMI base nodes.
        public void bv()
        {
            roots = new List<MibNode>(); all = new List<MibNode>();
            names = new Hashtable(); types = new Hashtable(); traps = new Hashtable(); pending = new List<object[]>();
            selected = null;
            tok = new MibTokenizer();
            string[] b = { "ccitt", "", "0", "iso", "", "1", "joint-iso-ccitt", "", "2", "org", "iso", "3", "dod", "org", "6",
                "internet", "dod", "1", "directory", "internet", "1", "mgmt", "internet", "2", "mib-2", "mgmt", "1",
                "transmission", "mib-2", "10", "experimental", "internet", "3", "private", "internet", "4", "enterprises", "private", "1",
                "security", "internet", "5", "snmpV2", "internet", "6", "snmpDomains", "snmpV2", "1", "snmpProxys", "snmpV2", "2",
                "snmpModules", "snmpV2", "3" };
            for (int i = 0; i < b.Length; i += 3)
                Define(b[i], 1, b[i + 1] == "" ? new List<string[]> { new[] { null, b[i + 2] } } : new List<string[]> { new[] { b[i + 1], null }, new[] { null, b[i + 2] } });
            object[] t = { "INTEGER", 2, "Integer32", 2, "BITS", 3, "OCTET STRING", 4, "OBJECT IDENTIFIER", 6, "NetworkAddress", 21,
                "IpAddress", 64, "Counter", 65, "Counter32", 65, "Gauge", 66, "Gauge32", 66, "TimeTicks", 67, "Opaque", 68,
                "Counter64", 70, "Unsigned32", 71, "DisplayString", 4, "PhysAddress", 4, "DateAndTime", 4, "TruthValue", 10, "RowStatus", 10 };
            for (int i = 0; i < t.Length; i += 2) types[t[i]] = Info((string)t[i], (int)t[i + 1]);
        }

        #region LoadMib
        public void az(string fileName)
        {
            if (!File.Exists(fileName)) throw new SnmpEngineException(null, 401, "Cannot open MIB file " + fileName);
            mib.MibFileReader reader = new mib.MibFileReader(fileName);
            try
            {
                tok = new MibTokenizer(reader);
                tok.SetFilePath(fileName);
                tok.ModuleName = Path.GetFileNameWithoutExtension(fileName);
                Parse();
            }
            finally { reader.ak(); }
            Resolve();
        }

        private int Next() { return tok.NextToken(text); }
        private int Peek() { return tok.PeekToken(text); }
        private string Text() { return text.f(); }

        private void Error(string what)
        {
            Fire(() => { if (sink != null) sink.Set(402, "Line " + (tok.LineNumber + 1) + ": " + what); });
        }

        private void Parse()
        {
            for (int t = Next(); t != EOF; t = Next())
            {
                if (t == IMPORTS) { Imports(); continue; }
                if (t != WORD && t < MACROS) continue;
                string name = Text();
                int t2 = Next();
                if (t2 == DEFINITIONS) { tok.ModuleName = name; continue; }
                if (t2 == MACRO) { while ((t = Next()) != END && t != EOF) { } continue; }
                if (t2 == ASSIGN) { MibTypeInfo ti = Type(); ti.Name = name; ti.ModuleName = tok.ModuleName; types[name] = ti; continue; }
                if (t2 == OBJECT && Next() == IDENTIFIER && Next() == ASSIGN) { Define(name, 1, Oid()); continue; }
                if (t2 >= MACROS) { Body(name, t2 - MACROS); continue; }
                if (t2 != END) Error("unexpected '" + Text() + "' after " + name);
            }
        }

        private void Imports()
        {
            List<string> symbols = new List<string>();
            for (int t = Next(); t != SEMI && t != EOF; t = Next())
            {
                if (t == FROM)
                {
                    Next();
                    string module = Text(), list = string.Join(", ", symbols.ToArray());
                    Fire(() => { if (sink != null) sink.Set(list, module); });
                    symbols.Clear();
                }
                else if (t != COMMA) symbols.Add(Text());
            }
        }

        // The clauses of a macro invocation, up to its value.
        private void Body(string name, int kind)
        {
            MibTypeInfo syntax = null;
            string access = "", status = "", index = "", enterprise = "", variables = "", reference = "", defval = "";
            long descOffset = -1;
            int t;
            while ((t = Next()) != ASSIGN)
            {
                if (t == EOF) return;
                if (t == SYNTAX) { MibTypeInfo ti = Type(); if (syntax == null) syntax = ti; }
                else if (t == ACCESS) { Next(); access = Text(); }
                else if (t == STATUS) { Next(); status = Text(); }
                else if (t == ENTERPRISE) { Next(); enterprise = Text(); }
                else if (t == DESCRIPTION) { if (descOffset < 0) descOffset = tok.Position; Next(); }
                else if (t == REFERENCE) { Next(); if (reference == "") reference = Text(); }
                else if (t == INDEX) index = Group();
                else if (t == OBJECTS) variables = Group();
                else if (t == DEFVAL) defval = Group();
                else if (t == LBRACE) GroupRest();
            }
            MibNode n;
            if (kind == 4)        // TRAP-TYPE: enterprise.0.specific
            {
                Next();
                n = new MibGroupNode(tok, name);
                Define(n, new List<string[]> { new[] { enterprise, null }, new[] { null, "0" }, new[] { null, Text() } });
            }
            else n = Define(name, kind, Oid());
            if (n == null) return;
            n.Kind = kind;
            n.TypeInfo = syntax;
            n.Access = Array.IndexOf(AccessNames, access) > 0 ? Array.IndexOf(AccessNames, access) : n.Access;
            n.Status = status;
            n.IndexText = index;
            n.DefaultValue = defval;
            n.DescriptionOffset = descOffset;
            if (kind == 3 || kind == 4) traps[n] = new string[] { enterprise, variables, reference };
        }

        // The text of a { ... } group (its words, comma separated), or the next word.
        private string Group()
        {
            return Next() == LBRACE ? GroupRest() : Text();
        }

        private string GroupRest()
        {
            List<string> w = new List<string>();
            for (int depth = 1, t = Next(); t != EOF; t = Next())
            {
                if (t == LBRACE) depth++;
                else if (t == RBRACE && --depth == 0) break;
                else if (t != COMMA && t != LPAREN && t != RPAREN && t != RBRACE) w.Add(Text());
            }
            return string.Join(", ", w.ToArray());
        }

        // A type: base type, named numbers { a(1) }, constraint ( ... ); a TEXTUAL-CONVENTION gives its SYNTAX.
        private MibTypeInfo Type()
        {
            int t = Next();
            if (t == TC)
            {
                while ((t = Next()) != SYNTAX && t != EOF) if (t == LBRACE) GroupRest();
                return Type();
            }
            MibTypeInfo ti;
            if (t == SEQUENCE)
            {
                if (Next() == OF) { Next(); return Info("SEQUENCE OF " + Text(), 15); }
                GroupRest();
                return Info("SEQUENCE", 16);
            }
            if (t == CHOICE) { Group(); return Info("CHOICE", 18); }
            if (t == OBJECT) { Next(); ti = Info("OBJECT IDENTIFIER", 6); }
            else if (t == OCTET) { Next(); ti = Info("OCTET STRING", 4); }
            else
            {
                MibTypeInfo known = (MibTypeInfo)types[Text()];
                ti = Info(Text(), known != null ? known.Kind : 59);
            }
            if (Peek() == LBRACE)
            {
                Next();
                MibNamedNumber last = null;
                for (t = Next(); t != RBRACE && t != EOF; t = Next())
                {
                    if (t != WORD) continue;
                    MibNamedNumber nn = new MibNamedNumber();
                    nn.Name = Text();
                    if (Next() == LPAREN && Next() == NUMBER) { int.TryParse(Text(), out nn.Value); Next(); }
                    if (last == null) ti.NamedNumbers = nn; else last.Next = nn;
                    last = nn;
                }
                if (ti.Kind == 2) ti.Kind = 10;
                if (ti.NamedNumbers != null) ti.Syntax += " {" + ti.NamedNumbers.Format() + "}";
            }
            if (Peek() == LPAREN)
            {
                Next();
                StringBuilder c = new StringBuilder("(");
                for (int depth = 1; depth > 0 && (t = Next()) != EOF; )
                {
                    if (t == LPAREN) depth++;
                    if (t == RPAREN) depth--;
                    c.Append(t == LPAREN || t == RPAREN || c[c.Length - 1] == '(' ? "" : " ").Append(Text());
                }
                ti.Constraint = c.ToString();
                ti.Syntax += " " + ti.Constraint;
            }
            return ti;
        }

        private static MibTypeInfo Info(string syntax, int kind)
        {
            MibTypeInfo ti = new MibTypeInfo();
            ti.Syntax = syntax; ti.Kind = kind;
            return ti;
        }

        // An OID value { parent a b(2) ... }: pairs of (name, number).
        private List<string[]> Oid()
        {
            List<string[]> c = new List<string[]>();
            if (Next() != LBRACE) { Error("OID value expected"); return c; }
            for (int t = Next(); t != RBRACE && t != EOF; t = Next())
            {
                if (t == NUMBER) c.Add(new[] { null, Text() });
                else if (t == WORD)
                {
                    string[] p = { Text(), null };
                    if (Peek() == LPAREN) { Next(); Next(); p[1] = Text(); Next(); }
                    c.Add(p);
                }
            }
            return c;
        }
        #endregion

        #region OID tree
        private MibNode Define(string name, int kind, List<string[]> comps)
        {
            if (comps.Count == 0) return null;
            MibNode n = new MibNode(tok, name, comps.Count > 1 ? comps[comps.Count - 2][0] ?? comps[comps.Count - 2][1] : "", 0);
            n.Kind = kind;
            return Define(n, comps) ? n : null;
        }

        private bool Define(MibNode n, List<string[]> comps)
        {
            int sub;
            if (!int.TryParse(comps[comps.Count - 1][1], out sub)) { Error("bad OID value for " + n.Name); return false; }
            n.SubId = sub;
            if (!all.Contains(n)) all.Add(n);
            if (comps.Count == 1) { roots.Add(n); names[n.Name] = n; return true; }
            if (!Attach(n, comps)) pending.Add(new object[] { n, comps });
            return true;
        }

        private bool Attach(MibNode n, List<string[]> comps)
        {
            MibNode p = comps[0][0] != null ? (MibNode)names[comps[0][0]] : roots.Find(r => r.SubId.ToString() == comps[0][1]);
            if (p == null) return false;
            for (int i = 1; i < comps.Count - 1; i++)
            {
                int sub = int.Parse(comps[i][1]);
                MibNode c = p.FindChild(sub);
                if (c == null)
                {
                    c = new MibNode(tok, comps[i][0] ?? comps[i][1], p.Name, sub);
                    p.AddChild(c);
                    if (comps[i][0] != null) names[c.Name] = c;
                }
                p = c;
            }
            MibNode old = p.FindChild(n.SubId);
            if (old != null && old.Name != old.SubId.ToString()) { all.Remove(n); return true; }    // defined already
            if (old != null)          // an unnamed node on the way of an earlier OID takes the definition's place
            {
                p.Children[p.Children.IndexOf(old)] = n;
                n.Parent = p;
                n.SetQualifiedPrefix(p.QualifiedName);
                if (old.Children != null) foreach (MibNode c in old.Children) n.AddChild(c);
            }
            else p.AddChild(n);
            n.ParentName = p.Name;
            names[n.Name] = n;
            return true;
        }

        private void Resolve()
        {
            for (bool progress = true; progress; )
            {
                progress = false;
                foreach (object[] d in pending.ToArray())
                    if (Attach((MibNode)d[0], (List<string[]>)d[1])) { pending.Remove(d); progress = true; }
            }
        }

        private void Fire(Action a)
        {
            handlerError = null;
            a();
            if (handlerError != null) { SnmpEngineException e = handlerError; handlerError = null; throw e; }
        }
        #endregion

        #region Selection and listings
        // SelectNode: by OID or by label (MODULE::label, full label); without ExactMatch, the nearest node.
        public void a0(string selector)
        {
            string s = SnmpBytes.NormalizeString(selector);
            MibNode found = null;
            if (s.Length > 0 && (char.IsDigit(s[0])))
            {
                List<MibNode> level = roots;
                foreach (string part in s.Split('.'))
                {
                    MibNode c = level == null ? null : level.Find(x => x.SubId.ToString() == part);
                    if (c == null) { if (exactMatch) found = null; break; }
                    found = c;
                    level = Children(c);
                }
            }
            else
            {
                string label = s.Contains("::") ? s.Substring(s.IndexOf("::") + 2) : s.Substring(s.LastIndexOf('.') + 1);
                found = (MibNode)names[label];
                if (found == null && !exactMatch) found = all.Find(x => x.Name.StartsWith(label));
            }
            if (found == null) throw new SnmpEngineException(null, 403, "No such node: " + selector);
            selected = found;
        }

        public string bj() { return selected == null ? "" : selected.Name; }
        public string bu() { return selected == null ? "" : selected.QualifiedName; }
        public string bt() { return selected == null ? "" : selected.GetOid(); }
        public int bn() { return selected == null ? 0 : selected.SubId; }
        public int bo() { return selected == null ? 1 : selected.Kind; }
        public string br() { return TypeNames[bo()]; }
        public int bm() { return Syntax(selected); }
        public string bc() { return selected == null || selected.TypeInfo == null ? "" : selected.TypeInfo.Syntax; }
        public int bk() { return selected == null ? 0 : selected.Access; }
        public string be() { return selected == null ? "" : selected.IndexText; }
        public string bi() { return selected == null ? "" : selected.GetDescription(); }
        public string bl() { return selected == null ? "" : (string)selected.ModuleNames.b(0); }
        public string bg() { return selected == null ? "" : (string)selected.SourceFiles.b(0); }

        private static int Syntax(MibNode n) { return n == null || n.TypeInfo == null ? 6 : n.TypeInfo.Kind; }

        private static List<MibNode> Children(MibNode n)
        {
            List<MibNode> l = new List<MibNode>();
            if (n.Children != null) foreach (MibNode c in n.Children) l.Add(c);
            l.Sort((x, y) => x.SubId.CompareTo(y.SubId));
            return l;
        }

        // ListChildren: MibNode event for each child of the selected node (the roots without selection).
        public void bf()
        {
            List<MibNode> l = selected == null ? new List<MibNode>(roots) : Children(selected);
            foreach (MibNode n in l) NodeEvent(n);
        }

        // ListSuccessors: MibNode event for every node under the selected one, in OID order.
        public void bw()
        {
            Stack<MibNode> todo = new Stack<MibNode>();
            List<MibNode> start = selected == null ? new List<MibNode>(roots) : Children(selected);
            for (int i = start.Count - 1; i >= 0; i--) todo.Push(start[i]);
            while (todo.Count > 0)
            {
                MibNode n = todo.Pop();
                NodeEvent(n);
                List<MibNode> c = Children(n);
                for (int i = c.Count - 1; i >= 0; i--) todo.Push(c[i]);
            }
        }

        private void NodeEvent(MibNode n)
        {
            Fire(() => { if (sink != null) sink.Set(n.Name, n.GetOid(), n.Kind, TypeNames[n.Kind], Syntax(n), n.TypeInfo == null ? "" : n.TypeInfo.Syntax,
                n.Access, n.IndexText, n.GetParentName(), n.GetDescription(), (string)n.ModuleNames.b(0), (string)n.SourceFiles.b(0)); });
        }

        // ListTraps: TrapNode event for each NOTIFICATION-TYPE and TRAP-TYPE loaded.
        public void bp()
        {
            foreach (MibNode n in all)
            {
                string[] info = (string[])traps[n];
                if (info == null) continue;
                string oid = n.GetOid(), enterprise = n.Kind == 4 ? info[0] : oid.Substring(0, Math.Max(0, oid.LastIndexOf('.')));
                if (n.Kind == 3 && enterprise.EndsWith(".0")) enterprise = enterprise.Substring(0, enterprise.Length - 2);
                Fire(() => { if (sink != null) sink.Set(n.Name, n.SubId, enterprise, info[1], n.GetDescription(), info[2], (string)n.ModuleNames.b(0), (string)n.SourceFiles.b(0)); });
            }
        }
        #endregion
    }
}
