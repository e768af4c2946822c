/*
 * Wraps a MIB browsing engine as a Component. The constructor builds a MibBrowserEngine;
 * ExactMatch, SyncRoot, the node properties and the methods forward to it, and SnmpEngineException
 * is converted to IPWorksSSNMPMibbrowserException. The four ISnmpSettingsSink.Set overloads raise
 * the OnError, OnImportSymbols, OnMibNode and OnTrapNode events. They marshal through
 * InvokeThrough when a control is set. Each public method in the Methods region runs a one-time
 * check based on rtk_pass and the stored key before it calls the engine.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.Services;
using System.Windows.Forms;

using System.Timers;
using nsoftware;
using nsoftware.core;
using nsoftware.IPWorksSSNMP;

namespace nsoftware.IPWorksSSNMP{
    public class Mibbrowser : Component, nsoftware.core.ISnmpSettingsSink{
        /// <summary>
        /// The engine that does the work. It is created once in the constructor and disposed with
        /// this component.
        /// </summary>
        internal nsoftware.core.MibBrowserEngine obj;
        // Event List.
        public delegate void OnErrorHandler(object sender, MibbrowserErrorEventArgs e);
        /// <summary>
        /// Multicast delegate chains that back the events. A null chain means no subscribers, and
        /// each Set overload tests for null before it builds any event args.
        /// </summary>
        private Mibbrowser.OnErrorHandler errorHandlers;
        public delegate void OnImportSymbolsHandler(object sender, MibbrowserImportSymbolsEventArgs e);
        private Mibbrowser.OnImportSymbolsHandler importSymbolsHandlers;
        public delegate void OnMibNodeHandler(object sender, MibbrowserMibNodeEventArgs e);
        private Mibbrowser.OnMibNodeHandler mibNodeHandlers;
        public delegate void OnTrapNodeHandler(object sender, MibbrowserTrapNodeEventArgs e);
        private Mibbrowser.OnTrapNodeHandler trapNodeHandlers;
        // end of Event List.

        private string rtk;
        private static readonly object licenseManagerLock = new Object(); // used for synchronizing access to the LicenseManager

        private static object GetHttpContextBase() {
        object h = null;
        
        
        
        
        return h;
}

        private static object GetHttpContext() {
          try {
            return GetHttpContextBase();
          }
          catch {
            return null;
          }
        }

		/// <summary>
		/// Passes a null container, so the component is not added to any container.
		/// </summary>
		public Mibbrowser() : this(null) { }
		
		/// <summary>
		/// Becomes true once the pre-call check has passed, either at construction when
		/// ipn80ap.a9() returns true or on the first method call. While it is false, every method
		/// repeats the check.
		/// </summary>
		private bool rtk_pass = false;
        /// <summary>
        /// Adds this component to the designer container when one is given, then creates the engine
        /// with this instance as both arguments. It then calls c(true), the same call the
        /// ExactMatch setter makes, so ExactMatch starts out true.
        /// </summary>
        public Mibbrowser(System.ComponentModel.IContainer container) {
           if (container != null)
      container.Add(this);
           try {
            obj = new nsoftware.core.MibBrowserEngine( this, this ); 		// create the internal component object
            ((MibBrowserEngine) obj).c(true);
            }
            catch(SnmpEngineException e) {
            }
            if (ipn80ap.a9()) {rtk_pass = true;}
            else {
               
            }
        }

        private void MyDispose() {
            obj.Dispose();
        }
        
        /// <summary>
        /// Returns the cached key if it is non-empty. Otherwise it asks ipn80bg.v for one, ignores
        /// any exception it throws, and caches the result. A null result is returned as an empty
        /// string, so callers never receive null.
        /// </summary>
        public string RuntimeLicense {
            get {
                if(rtk != null && rtk.Length > 0) { 
                  return rtk; 
                }
                try {
                  int l = 0;
                  rtk = ipn80bg.v(85, typeof(Mibbrowser), ref l);
                }
                catch (System.Exception e) { 
                }
                return rtk == null ? "" : rtk; 
                   
            }
           /// Used for setting a design time license key.
           /// <example>
           /// <code lang="C#">
           ///     Mibbrowser.RuntimeLicense = "TemplateCustomer Company Name:123-ABC";
           /// </code>
           /// <code lang="VB">
           ///     Mibbrowser.RuntimeLicense = "TemplateCustomer Company Name:123-ABC"
           /// </code>
           /// </example>
            set {
                // A null or empty value leaves the key unchanged. The value "-" is first stored
                // and then cleared to null, so the next read goes back to ipn80bg.v. Any other
                // non-empty string replaces the key.
                if (value != null && value.Length > 0) { rtk = value; }  
                if (value == "-") { rtk = null; }  
            }
            
        }
        
        /// <summary>
        /// The engine is disposed first. The finally block makes sure the base Component cleanup
        /// still runs if that throws.
        /// </summary>
        protected override void Dispose(bool disposing) {
            try {
               MyDispose();
            } finally {
                base.Dispose(disposing);
            }
        }
        


        // Events.
        public event OnErrorHandler OnError		{
            // MethodImplOptions.Synchronized locks on this instance, so concurrent subscribe and
            // unsubscribe calls don't lose handlers from the delegate chain.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { errorHandlers += value; } 
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { errorHandlers -= value; } 
        }
        /// <summary>
        /// Raises OnError with the code and description supplied through the sink interface.
        /// </summary>
        void nsoftware.core.ISnmpSettingsSink.Set(int errorCode, string description) {
            if (errorHandlers != null) {
                MibbrowserErrorEventArgs e = new MibbrowserErrorEventArgs();
					// Events need to stay in scope for the async case.
                e._ErrorCode  = errorCode;
                e._Description  = description;
                try {
                    // This branch runs when InvokeThrough is set and the call comes from a thread
                    // other than the control's. BeginInvoke queues the handlers on the control's
                    // thread, and this thread waits by polling IsCompleted, calling
                    // SnmpThreads.e(this, 10) between checks. EventBracket.d and .c bracket the
                    // wait, with c in a finally so it runs even on failure. EndInvoke rethrows any
                    // exception a handler raised, so the catch below sees it.
                    if (invoker != null && invoker.InvokeRequired) {
                      nsoftware.core.j2cs.EventBracket.d(this);
                      try {
                        IAsyncResult r = invoker.BeginInvoke(errorHandlers, new object[] {this, e});
                        while (!r.IsCompleted)
                          SnmpThreads.e(this, 10);
                        invoker.EndInvoke(r);
                      }
                      finally { nsoftware.core.j2cs.EventBracket.c(this); }
                    }
                    else
                      errorHandlers(this, e);
                } catch (Exception ex) {
                    // A handler exception is wrapped with code -1 and the prefix "External
                    // application error: " and then passed to obj.dp. OnError is not raised again
                    // here, so a failing error handler is never re-entered.
                    SnmpEngineException exception = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
                    obj.dp(exception);
                }
            }
        }
        public event OnImportSymbolsHandler OnImportSymbols		{
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { importSymbolsHandlers += value; } 
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { importSymbolsHandlers -= value; } 
        }
        /// <summary>
        /// Raises OnImportSymbols with the symbols and module name. The marshaling is the same as
        /// for OnError.
        /// </summary>
        void nsoftware.core.ISnmpSettingsSink.Set(string symbols, string moduleName) {
            if (importSymbolsHandlers != null) {
                MibbrowserImportSymbolsEventArgs e = new MibbrowserImportSymbolsEventArgs();
					// Events need to stay in scope for the async case.
                e._Symbols  = symbols;
                e._ModuleName  = moduleName;
                try {
                    if (invoker != null && invoker.InvokeRequired) {
                      nsoftware.core.j2cs.EventBracket.d(this);
                      try {
                        IAsyncResult r = invoker.BeginInvoke(importSymbolsHandlers, new object[] {this, e});
                        while (!r.IsCompleted)
                          SnmpThreads.e(this, 10);
                        invoker.EndInvoke(r);
                      }
                      finally { nsoftware.core.j2cs.EventBracket.c(this); }
                    }
                    else
                      importSymbolsHandlers(this, e);
                } catch (Exception ex) {
                    // A handler failure is reported in two ways. OnError is raised directly on
                    // this thread, not marshaled, with the code and description taken from the
                    // wrapped exception, and then the exception goes to obj.dp. If the OnError
                    // handler itself throws, that exception escapes this catch.
                    SnmpEngineException exception = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
                    if (errorHandlers != null) { MibbrowserErrorEventArgs ee = new MibbrowserErrorEventArgs();
                    ee._ErrorCode = exception.b();
                    ee._Description = exception.a(); errorHandlers(this, ee); }
                    obj.dp(exception);
                }
            }
        }
        public event OnMibNodeHandler OnMibNode		{
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { mibNodeHandlers += value; } 
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { mibNodeHandlers -= value; } 
        }
        /// <summary>
        /// Copies all twelve node values into the args. Type, syntax and access arrive both as ints
        /// and, for type and syntax, as strings.
        /// </summary>
        void nsoftware.core.ISnmpSettingsSink.Set(string nodeLabel, string nodeOid, int nodeType, string nodeTypeString, int nodeSyntax, string nodeSyntaxString, int nodeAccess, string nodeIndex, string nodeParentName, string nodeDescription, string nodeModuleName, string nodeFileName) {
            if (mibNodeHandlers != null) {
                MibbrowserMibNodeEventArgs e = new MibbrowserMibNodeEventArgs();
					// Events need to stay in scope for the async case.
                e._NodeLabel  = nodeLabel;
                e._NodeOid  = nodeOid;
                e._NodeType  = nodeType;
                e._NodeTypeString  = nodeTypeString;
                e._NodeSyntax  = nodeSyntax;
                e._NodeSyntaxString  = nodeSyntaxString;
                e._NodeAccess  = nodeAccess;
                e._NodeIndex  = nodeIndex;
                e._NodeParentName  = nodeParentName;
                e._NodeDescription  = nodeDescription;
                e._NodeModuleName  = nodeModuleName;
                e._NodeFileName  = nodeFileName;
                try {
                    if (invoker != null && invoker.InvokeRequired) {
                      nsoftware.core.j2cs.EventBracket.d(this);
                      try {
                        IAsyncResult r = invoker.BeginInvoke(mibNodeHandlers, new object[] {this, e});
                        while (!r.IsCompleted)
                          SnmpThreads.e(this, 10);
                        invoker.EndInvoke(r);
                      }
                      finally { nsoftware.core.j2cs.EventBracket.c(this); }
                    }
                    else
                      mibNodeHandlers(this, e);
                } catch (Exception ex) {
                    // Same failure path as OnImportSymbols: a direct OnError call, then obj.dp.
                    SnmpEngineException exception = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
                    if (errorHandlers != null) { MibbrowserErrorEventArgs ee = new MibbrowserErrorEventArgs();
                    ee._ErrorCode = exception.b();
                    ee._Description = exception.a(); errorHandlers(this, ee); }
                    obj.dp(exception);
                }
            }
        }
        public event OnTrapNodeHandler OnTrapNode		{
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { trapNodeHandlers += value; } 
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { trapNodeHandlers -= value; } 
        }
        /// <summary>
        /// Raises OnTrapNode with the trap's name, number, enterprise, variables and source.
        /// Marshaling and failure handling match OnImportSymbols.
        /// </summary>
        void nsoftware.core.ISnmpSettingsSink.Set(string trapName, int specificTrap, string trapEnterprise, string trapVariables, string trapDescription, string trapReferences, string trapModuleName, string trapFileName) {
            if (trapNodeHandlers != null) {
                MibbrowserTrapNodeEventArgs e = new MibbrowserTrapNodeEventArgs();
					// Events need to stay in scope for the async case.
                e._TrapName  = trapName;
                e._SpecificTrap  = specificTrap;
                e._TrapEnterprise  = trapEnterprise;
                e._TrapVariables  = trapVariables;
                e._TrapDescription  = trapDescription;
                e._TrapReferences  = trapReferences;
                e._TrapModuleName  = trapModuleName;
                e._TrapFileName  = trapFileName;
                try {
                    if (invoker != null && invoker.InvokeRequired) {
                      nsoftware.core.j2cs.EventBracket.d(this);
                      try {
                        IAsyncResult r = invoker.BeginInvoke(trapNodeHandlers, new object[] {this, e});
                        while (!r.IsCompleted)
                          SnmpThreads.e(this, 10);
                        invoker.EndInvoke(r);
                      }
                      finally { nsoftware.core.j2cs.EventBracket.c(this); }
                    }
                    else
                      trapNodeHandlers(this, e);
                } catch (Exception ex) {
                    SnmpEngineException exception = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
                    if (errorHandlers != null) { MibbrowserErrorEventArgs ee = new MibbrowserErrorEventArgs();
                    ee._ErrorCode = exception.b();
                    ee._Description = exception.a(); errorHandlers(this, ee); }
                    obj.dp(exception);
                }
            }
        }


        /// <summary>
        /// When this is null, handlers run on whatever thread calls the sink.
        /// Control.InvokeRequired is also false when the control's handle hasn't been created, so
        /// in that case handlers run directly too.
        /// </summary>
        Control invoker = null;

        /// <summary>
        /// Property to specify a control to marshal events through.
        /// </summary>
        public Control InvokeThrough {
          get { return invoker; }
          set { invoker = value; }
        }

        /// <summary>
        /// Reads and writes a lock object held by the engine through de and dl. Nothing in this
        /// class locks on it.
        /// </summary>
        public object SyncRoot {
          get { return ((MibBrowserEngine)obj).de(); }
          set { ((MibBrowserEngine)obj).dl(value); }
        }

        #region Properties
		
        /// <summary>
        /// The setter wraps engine errors in IPWorksSSNMPMibbrowserException. The getter does not,
        /// so an exception from bh() propagates unchanged.
        /// </summary>
        public bool ExactMatch {
            get { return ((MibBrowserEngine) obj).bh();  }
            set {
                try { 
                    ((MibBrowserEngine) obj).c(value);  
                }
                catch (SnmpEngineException e) { 
                    throw new IPWorksSSNMPMibbrowserException(e); 
                }
            }
        }
		
        /// <summary>
        /// Casts the engine's int to the enum. A value with no matching member still casts without
        /// error.
        /// </summary>
        public MibbrowserNodeAccess NodeAccess {
            get { return (MibbrowserNodeAccess) ((MibBrowserEngine) obj).bk();  }
        }
        /// <summary>
        /// Follows the designer serialization convention: NodeAccess is persisted only when it
        /// differs from accUnknown.
        /// </summary>
        private bool ShouldSerializeNodeAccess() { return (NodeAccess != MibbrowserNodeAccess.accUnknown); }
        public string NodeDescription {
            get { return ((MibBrowserEngine) obj).bi();  }
        }
        public string NodeFileName {
            get { return ((MibBrowserEngine) obj).bg();  }
        }
        public string NodeFullLabel {
            get { return ((MibBrowserEngine) obj).bu();  }
        }
        public string NodeIndex {
            get { return ((MibBrowserEngine) obj).be();  }
        }
        public string NodeLabel {
            get { return ((MibBrowserEngine) obj).bj();  }
        }
        public string NodeModuleName {
            get { return ((MibBrowserEngine) obj).bl();  }
        }
        public string NodeOid {
            get { return ((MibBrowserEngine) obj).bt();  }
        }
        public int NodeSubId {
            get { return ((MibBrowserEngine) obj).bn();  }
        }
        public MibbrowserNodeSyntaxes NodeSyntax {
            get { return (MibbrowserNodeSyntaxes) ((MibBrowserEngine) obj).bm();  }
        }
        /// <summary>
        /// NodeSyntax is persisted only when it differs from stxObjectId.
        /// </summary>
        private bool ShouldSerializeNodeSyntax() { return (NodeSyntax != MibbrowserNodeSyntaxes.stxObjectId); }
        public string NodeSyntaxString {
            get { return ((MibBrowserEngine) obj).bc();  }
        }
        public MibbrowserNodeTypes NodeType {
            get { return (MibbrowserNodeTypes) ((MibBrowserEngine) obj).bo();  }
        }
        /// <summary>
        /// NodeType is persisted only when it differs from mcrObjectIdentity.
        /// </summary>
        private bool ShouldSerializeNodeType() { return (NodeType != MibbrowserNodeTypes.mcrObjectIdentity); }
        public string NodeTypeString {
            get { return ((MibBrowserEngine) obj).br();  }
        }
        
	/// <summary>
	/// Returns a fixed build string. The setter discards any assigned value.
	/// </summary>
	public string About {
		get { return "IP*Works! S/SNMP V8 [Build 3477]"; }
		set { }
	}

	#endregion //Properties
	

        #region Methods.
		
        /// <summary>
        /// Runs the one-time check, passes the string to the engine and returns its reply. Only
        /// SnmpEngineException is converted; other exceptions pass through unchanged.
        /// </summary>
        public string Config(string configurationString) {
            // Uses the field rtk, not the RuntimeLicense getter, so if no key was set and the
            // getter was never read, null is passed. If ipn80bg.b throws, rtk_pass stays false and
            // the next method call repeats the check.
            if (!rtk_pass) { ipn80bg.b(85, typeof(Mibbrowser), rtk); rtk_pass = true; }
            String sRet;
            try { 
                sRet = ((MibBrowserEngine) obj).a7(configurationString);  
            }
            catch (SnmpEngineException e) { 
                throw new IPWorksSSNMPMibbrowserException(e); 
            }
            return sRet;
        }
        /// <summary>
        /// Follows the same pattern as Config: the check, one engine call, and conversion of
        /// SnmpEngineException, but with no return value.
        /// </summary>
        public void ListChildren() {
            if (!rtk_pass) { ipn80bg.b(85, typeof(Mibbrowser), rtk); rtk_pass = true; }
            try { 
                ((MibBrowserEngine) obj).bf();  
            }
            catch (SnmpEngineException e) { 
                throw new IPWorksSSNMPMibbrowserException(e); 
            }
        }
        public void ListSuccessors() {
            if (!rtk_pass) { ipn80bg.b(85, typeof(Mibbrowser), rtk); rtk_pass = true; }
            try { 
                ((MibBrowserEngine) obj).bw();  
            }
            catch (SnmpEngineException e) { 
                throw new IPWorksSSNMPMibbrowserException(e); 
            }
        }
        public void ListTraps() {
            if (!rtk_pass) { ipn80bg.b(85, typeof(Mibbrowser), rtk); rtk_pass = true; }
            try { 
                ((MibBrowserEngine) obj).bp();  
            }
            catch (SnmpEngineException e) { 
                throw new IPWorksSSNMPMibbrowserException(e); 
            }
        }
        /// <summary>
        /// The file name goes to the engine unchanged. This wrapper does no null or empty check.
        /// </summary>
        public void LoadMib(string fileName) {
            if (!rtk_pass) { ipn80bg.b(85, typeof(Mibbrowser), rtk); rtk_pass = true; }
            try { 
                ((MibBrowserEngine) obj).az(fileName);  
            }
            catch (SnmpEngineException e) { 
                throw new IPWorksSSNMPMibbrowserException(e); 
            }
        }
        /// <summary>
        /// Same guard and exception conversion as the other methods.
        /// </summary>
        public void Reset() {
            if (!rtk_pass) { ipn80bg.b(85, typeof(Mibbrowser), rtk); rtk_pass = true; }
            try { 
                ((MibBrowserEngine) obj).bv();  
            }
            catch (SnmpEngineException e) { 
                throw new IPWorksSSNMPMibbrowserException(e); 
            }
        }
        /// <summary>
        /// The selector string goes to the engine unchanged, and the engine interprets its format.
        /// </summary>
        public void SelectNode(string selector) {
            if (!rtk_pass) { ipn80bg.b(85, typeof(Mibbrowser), rtk); rtk_pass = true; }
            try { 
                ((MibBrowserEngine) obj).a0(selector);  
            }
            catch (SnmpEngineException e) { 
                throw new IPWorksSSNMPMibbrowserException(e); 
            }
        }
        
		#endregion //methods
    }
}
