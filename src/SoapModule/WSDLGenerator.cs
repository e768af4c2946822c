/*
 * Builds a WSDL document, returned as a string, for an object whose public instance methods carry
 * WebMethodAttribute. ClassExtractor reflects over the object once. It records each web method's
 * name, message name, parameter names and type keys, and maps every type key (a CLR type name, or
 * ArrayOf plus the element name for arrays) to its System.Type. WSDLGenerator.PrepareData turns
 * each method into a request entry and a response entry and collects the complex types they need.
 * It then writes the types, message, portType, binding and service sections, in that order, into
 * one wsdl:definitions element. The sections refer to each other only by names built from the same
 * method, service and variant strings, so those name patterns must stay in step.
 */
namespace Minenor.LibWeb.SoapModule {
    #region Class Declarations

    /// <summary>
    /// Holds per-request state. The constructor captures the reflected methods and the endpoint
    /// address, and PrepareData must run before the writer methods, because it fills webMethodCol
    /// and tempComplexCol, which they read.
    /// </summary>
    public class WSDLGenerator {
        /// <summary>
        /// Map from type key to System.Type, shared with ClassExtractor.ComplexTypesCol.
        /// GenerateComplexTypes looks up every argument key and return key here.
        /// </summary>
        private System.Collections.Hashtable	availComplexType;
        /// <summary>
        /// Map from type key to ComplexTypesDetails for the types written as named complexType
        /// definitions. It is also checked when elements are written, to give array-typed members
        /// minOccurs 0. A key is only added when absent, so a repeated PrepareData call does not
        /// add duplicates.
        /// </summary>
        private System.Collections.Hashtable	tempComplexCol;
        private ClassExtractor.MethodRep[]	methodRepCol;
        /// <summary>
        /// Built with the same two prefixes that FormNamespaceDeclarations binds to the XML Schema
        /// namespace and to the target namespace.
        /// </summary>
        private WSDLNSLookup	wsdlLookup;
        private string webServiceName;
        /// <summary>
        /// Endpoint written as the address location of every service port.
        /// </summary>
        private string requestPath;
        /// <summary>
        /// One request or response element of a web method. name is the CLR method name, used for
        /// operations. methodName is the message name, or the method name when none is set, and it
        /// names elements and messages. ctd carries the element's member names and type keys.
        /// </summary>
        private struct WebMethodDetails{
            public string name;
            public string methodName;
            public WSDLGenerator.ElementType type;
            public WSDLGenerator.ComplexTypesDetails ctd;
        }

        /// <summary>
        /// ctName is the type key. For arrays actualCtName is the lowercased element type name;
        /// otherwise it equals ctName. elementName and elementType are parallel arrays with one
        /// entry per member.
        /// </summary>
        private struct ComplexTypesDetails{
            public string ctName;
            public ClassExtractor.ClassType contentType;
            public string actualCtName;
            public string[] elementName;
            public string[] elementType;
        }

        /// <summary>
        /// One wsdl:message. Entry j of the four parallel arrays gives part j's name, the attribute
        /// it uses (element or type), the referenced name and that name's namespace prefix.
        /// </summary>
        private struct MessageOperation2{
            public string messageName;
            public string[] partName;
            public string[] partContent;
            public string[] partAttType;
            public string[] prefix;

        }

        private enum ElementType{
            input,
            response
        }

        /// <summary>
        /// Filled by PrepareData with two entries per web method, request then response, so writer
        /// loops that only want operations filter on type input.
        /// </summary>
        private WSDLGenerator.WebMethodDetails[] webMethodCol;
        #endregion

        /// <summary>
        /// Reflects over anObject once. It builds the endpoint as http, the host, a colon and the
        /// port, a slash, the directory plus a slash only when the directory is non-empty, and then
        /// the file name.
        /// </summary>
        public WSDLGenerator(object anObject, Minenor.LibWeb.CompactListener.HttpProcessorWebRequest HttpReq) {
            ClassExtractor	aInsp = new ClassExtractor(anObject);
            this.methodRepCol = aInsp.getWebMethods();
            this.wsdlLookup = new WSDLNSLookup("s","tns");
            this.tempComplexCol = new System.Collections.Hashtable();
            this.availComplexType = aInsp.ComplexTypesCol;
            this.webServiceName = aInsp.WebServiceName;
            this.requestPath  = "http://"+HttpReq.TheRequest.Url_host+":"+HttpReq.TheRequest.Url_port+"/";
            // An empty directory is skipped so the path does not get a double slash.
            if(!HttpReq.TheRequest.Url_dir.Equals("")) {
                this.requestPath+= HttpReq.TheRequest.Url_dir+ "/";
            }
            this.requestPath += HttpReq.TheRequest.Url_file;
        }

        /// <summary>
        /// Converts each reflected method into an input and an output WebMethodDetails and
        /// registers every argument and return type key for the schema. It then returns the
        /// complete WSDL text from GenerateWSDLContents.
        /// </summary>
        public string PrepareData() {
            System.Collections.ArrayList coll = new System.Collections.ArrayList();
            for(int i=0;i < this.methodRepCol.Length;i++) {
                WSDLGenerator.WebMethodDetails input; input.ctd=new ComplexTypesDetails();
                WSDLGenerator.WebMethodDetails output; output.ctd=new ComplexTypesDetails();

                // prepare information to make input element
                if(methodRepCol[i].messageName.Trim().Length > 0) {
                    // A non-blank MessageName replaces the method name in element and message
                    // names. For example, method Add with MessageName AddInts yields element
                    // AddInts and messages AddIntsSoapIn and AddIntsSoapOut, while the operation
                    // is still named Add.
                    input.methodName = methodRepCol[i].messageName;
                }else{
                    input.methodName = methodRepCol[i].name;
                }
                input.name = methodRepCol[i].name;
                input.type = WSDLGenerator.ElementType.input;
                input.ctd.elementName = methodRepCol[i].argNames;
                input.ctd.elementType = methodRepCol[i].argTypes;
                this.GenerateComplexTypes(methodRepCol[i].argTypes);

                // prepare information to make output element
                output.methodName = input.methodName;
                output.name = methodRepCol[i].name;
                output.type = WSDLGenerator.ElementType.response;
                // The response has a single member, named the message name plus Result (e.g.
                // AddResult), whose type is the return key, such as Int32 or ArrayOfString.
                output.ctd.elementName = new string[]{(string)(output.methodName + "Result")};
                output.ctd.elementType = new string[]{(string)methodRepCol[i].returnType};
                this.GenerateComplexTypes(methodRepCol[i].returnType);

                // add to collection
                coll.Add(input);
                // Input is added before output, which fixes the request-then-response order in
                // webMethodCol and in the written elements and messages.
                coll.Add(output);
            }

            this.webMethodCol = new WebMethodDetails[coll.Count];
            coll.CopyTo(this.webMethodCol,0);

            return this.GenerateWSDLContents();
        }

        /// <summary>
        /// Single-key wrapper around the array overload.
        /// </summary>
        private void GenerateComplexTypes(string name) {
            string[] tempStr = new string[1]{name};
            this.GenerateComplexTypes(tempStr);

        }

        /// <summary>
        /// For each type key, looks up its System.Type and records the public instance fields
        /// declared on that type as members. It keeps the type in tempComplexCol if it should
        /// become a named complexType. Arrays are always kept; other types are kept only when
        /// wsdlLookup.CheckContains returns false for the name. The keys come from ClassExtractor,
        /// which registers every argument and return key.
        /// </summary>
        private void GenerateComplexTypes(string[] name) {
            for(int i=0; i < name.Length; i++) {
                WSDLGenerator.ComplexTypesDetails ctd; 
                ctd.elementName=null;
                ctd.elementType=null;
                ctd.actualCtName=null;
                ctd.contentType = ClassExtractor.ClassType.normal;
                ctd.ctName=name[i];

                System.Type thatType = (System.Type)availComplexType[name[i]];
                if(thatType.IsArray){
                    int pos = thatType.Name.IndexOf("[");
                    // The element name is the text before the first bracket, lowercased. For
                    // Int32[] the bracket is at 5, and Substring(0, 7-(7-5)) is Substring(0, 5),
                    // giving int32.
                    ctd.actualCtName = thatType.Name.Substring(0, thatType.Name.Length-(thatType.Name.Length-pos)).ToLower();
                    ctd.contentType = ClassExtractor.ClassType.array;
                }else {
                    ctd.actualCtName = ctd.ctName;
                    ctd.contentType = ClassExtractor.ClassType.normal;
                }
                // DeclaredOnly leaves out inherited fields, and properties are not read, so only
                // public fields declared on the type itself become sequence members.
                System.Reflection.FieldInfo[] fields = thatType.GetFields(System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.Instance|System.Reflection.BindingFlags.DeclaredOnly);
                ctd.elementName = new string[fields.Length];
                ctd.elementType = new string[fields.Length];
                for(int j=0; j < fields.Length; j++){
                    ctd.elementName[j] = fields[j].Name;
                    ctd.elementType[j] = fields[j].FieldType.Name;
                }

                // The first entry for a key wins; a key already present is never replaced.
                if((!this.tempComplexCol.Contains(name[i]) &&
                    ctd.contentType == ClassExtractor.ClassType.normal && 
                    this.wsdlLookup.CheckContains(ctd.actualCtName) == false) == true ||
                    (!this.tempComplexCol.Contains(name[i]) &&
                    ctd.contentType == ClassExtractor.ClassType.array) == true ){
                    this.tempComplexCol.Add(name[i],ctd);
                }
            }
        }

        /// <summary>
        /// Writes the whole document into a UTF-8 memory stream with indentation, then rewinds the
        /// stream and reads it back as a string.
        /// </summary>
        private string GenerateWSDLContents(){
            System.IO.MemoryStream mStream = new System.IO.MemoryStream();
            System.Xml.XmlTextWriter wsdlWriter = new System.Xml.XmlTextWriter (mStream, System.Text.Encoding.UTF8);

            wsdlWriter.Formatting = System.Xml.Formatting.Indented;
            wsdlWriter.WriteStartDocument();
            wsdlWriter.WriteStartElement("wsdl", "definitions", "http://schemas.xmlsoap.org/wsdl/");

            // Namespace attributes must be written while the definitions start tag is still open,
            // before any child element.
            this.FormNamespaceDeclarations(wsdlWriter);
            this.PrepareFormTypes(wsdlWriter);

            wsdlWriter.WriteEndElement();
            // Flush pushes buffered output into the stream before it is rewound and read; without
            // it the returned string could be cut short.
            wsdlWriter.Flush();
            mStream.Position = 0;
            System.IO.StreamReader sReader = new System.IO.StreamReader(mStream);

            return sReader.ReadToEnd();
        }
        /// <summary>
        /// Declares the prefixes that later elements use with a null namespace, such as s, soap,
        /// http and mime, so the writer can resolve them from scope. tns and targetNamespace share
        /// one URI.
        /// </summary>
        public void FormNamespaceDeclarations(System.Xml.XmlTextWriter wsdlWriter){
            wsdlWriter.WriteAttributeString("xmlns", "soap", null,"http://schemas.xmlsoap.org/wsdl/soap/");
            wsdlWriter.WriteAttributeString("xmlns", "soapenc", null,"http://schemas.xmlsoap.org/soap/encoding/");
            wsdlWriter.WriteAttributeString("xmlns", "mime", null,"http://schemas.xmlsoap.org/wsdl/mime/");
            wsdlWriter.WriteAttributeString("xmlns", "tns", null,"http://tempuri.org/");
            wsdlWriter.WriteAttributeString("xmlns", "s", null,"http://www.w3.org/2001/XMLSchema");
            wsdlWriter.WriteAttributeString("xmlns", "http", null,"http://schemas.xmlsoap.org/wsdl/http/");
            wsdlWriter.WriteAttributeString("targetNamespace","http://tempuri.org/");
            wsdlWriter.WriteAttributeString("xmlns", "wsdl", null,"http://schemas.xmlsoap.org/wsdl/");
        }

        private void GenerateNamespace(){
            System.Collections.Hashtable registeredPrefix = new System.Collections.Hashtable();
            System.Collections.Hashtable reservedPrefix = new System.Collections.Hashtable();
			
            registeredPrefix.Add("http","http://schemas.xmlsoap.org/wsdl/http/");
            registeredPrefix.Add("soap","http://schemas.xmlsoap.org/wsdl/soap/");
            registeredPrefix.Add("s","http://www.w3.org/2001/XMLSchema");
            registeredPrefix.Add("soapenc","http://schemas.xmlsoap.org/soap/encoding/");
            registeredPrefix.Add("mime","http://schemas.xmlsoap.org/wsdl/mime/");
            registeredPrefix.Add("xmlns","http://schemas.xmlsoap.org/wsdl/");

            reservedPrefix.Add("targetNamespace","http://tempuri.org/");
            reservedPrefix.Add("s0","http://tempuri.org/");
            reservedPrefix.Add("s1","http://tempuri.org/AbstractTypes");
        }

        /// <summary>
        /// Writes the WSDL sections in the order types, message, portType, binding, service. Only
        /// the Soap variant is passed, so one portType, one binding and one port are written.
        /// </summary>
        public void PrepareFormTypes(System.Xml.XmlTextWriter wsdlWriter) {
            this.FormTypesDeclarations(wsdlWriter,this.webMethodCol, null);
            this.GenerateMessageDeclaration2(wsdlWriter, this.webMethodCol);

            string[] types = {"Soap"};
            this.FormPortTypeDeclarations(wsdlWriter, this.webServiceName, this.webMethodCol, types);
            this.FormBindingDeclarations(wsdlWriter, this.webServiceName, this.webMethodCol, types);
            this.FormServiceDeclarations(wsdlWriter, this.webServiceName,types, this.requestPath);
        }

        /// <summary>
        /// Inside one schema element, writes a top-level element for each webMethodCol entry, each
        /// with an anonymous complexType. Requests are named after the message name and responses
        /// after the message name plus Response. Every collected named complexType follows them.
        /// </summary>
        private void FormTypesDeclarations(System.Xml.XmlTextWriter wsdlWriter, WSDLGenerator.WebMethodDetails[] wbMethodCol, 
            WSDLGenerator.ComplexTypesDetails[] ctDetails) {
            wsdlWriter.WriteStartElement("wsdl", "types", "http://schemas.xmlsoap.org/wsdl/");
            wsdlWriter.WriteStartElement("s", "schema", "http://www.w3.org/2001/XMLSchema");
            wsdlWriter.WriteAttributeString("elementFormDefault", "qualified");
            wsdlWriter.WriteAttributeString("targetNamespace", "http://tempuri.org/");

            try{
                for(int i=0; i <wbMethodCol.Length; i++) {
                    wsdlWriter.WriteStartElement("s", "element", null);
                    if(wbMethodCol[i].type == WSDLGenerator.ElementType.response) {
                        wsdlWriter.WriteAttributeString("name", (string)(wbMethodCol[i].methodName + "Response"));
                    }else {
                        wsdlWriter.WriteAttributeString("name", wbMethodCol[i].methodName );
                    }
                    this.FormComplexTypesDeclarations(wsdlWriter, wbMethodCol[i].ctd,false);
                    wsdlWriter.WriteEndElement();
                }
                // write special type that derive from web methods
                System.Collections.IDictionaryEnumerator m_Enum = this.tempComplexCol.GetEnumerator();
                while (m_Enum.MoveNext()){
                    this.FormComplexTypesDeclarations(wsdlWriter,(WSDLGenerator.ComplexTypesDetails)m_Enum.Value,true);
                }
            }catch(System.Exception e) {
                System.Console.WriteLine(e.Message);
            }
            wsdlWriter.WriteEndElement();
            wsdlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes each entry as its own complexType.
        /// </summary>
        private void FormComplexTypesDeclarations(System.Xml.XmlTextWriter wsdlWriter, WSDLGenerator.ComplexTypesDetails[] ctd, bool standAlone) {
            foreach(WSDLGenerator.ComplexTypesDetails tempCtd in ctd) {
                this.FormComplexTypesDeclarations(wsdlWriter, tempCtd, standAlone);
            }
        }

        /// <summary>
        /// Names the complexType only when standAlone is true; element-bound types stay anonymous.
        /// A sequence is written only when there are members or the type is an array, so a method
        /// with no parameters gets an empty complexType with no sequence.
        /// </summary>
        private void FormComplexTypesDeclarations(System.Xml.XmlTextWriter wsdlWriter, WSDLGenerator.ComplexTypesDetails ctd, bool standAlone) {
            wsdlWriter.WriteStartElement("s", "complexType", null);
            if(standAlone) {
                wsdlWriter.WriteAttributeString("name", ctd.ctName );
            }

            if(((ctd.elementName.Length > 0 && ctd.elementType.Length > 0) ||
                ctd.actualCtName != null && ctd.contentType == ClassExtractor.ClassType.array) == true ) {
                wsdlWriter.WriteStartElement("s", "sequence", null);
                if(ctd.actualCtName != null && ctd.contentType == ClassExtractor.ClassType.array  ) {
                    
                    // An array's sequence holds one repeating element whose name and type key are
                    // both the lowercased element type name, e.g. int32 for ArrayOfInt32.
                    string[] index = {ctd.actualCtName};
                    string[] names = {ctd.actualCtName};
                    this.FormElementTypesDeclaration(wsdlWriter, names, index, true);
                }else{
                    this.FormElementTypesDeclaration(wsdlWriter, ctd.elementName, ctd.elementType, false);
                }
                wsdlWriter.WriteEndElement();
            }
            wsdlWriter.WriteEndElement();
        }
        /// <summary>
        /// Writes one s:element per name, with occurrence bounds from wsdlLookup and a type
        /// attribute made of the lookup's prefix, a colon and its mapped name. Array content uses
        /// the bounds the lookup gives for array. A member whose type key is an array complexType
        /// gets minOccurs 0, so it may be left out.
        /// </summary>
        private void FormElementTypesDeclaration(System.Xml.XmlTextWriter wsdlWriter, string[]elementNames, string[] elementTypes, bool isArray) {
            for(int i=0; i < elementNames.Length; i++) {
                wsdlWriter.WriteStartElement("s", "element", null);
                if(isArray) {
                    wsdlWriter.WriteAttributeString("minOccurs", wsdlLookup.GetMinOccurs("array"));
                    wsdlWriter.WriteAttributeString("maxOccurs", wsdlLookup.GetMaxOccurs("array"));
                    wsdlWriter.WriteAttributeString("name", elementNames[i]);
                }else{
                    // For example, a parameter of type String[] has key ArrayOfString, which
                    // tempComplexCol holds as an array, so its element gets minOccurs 0.
                    if(tempComplexCol.Contains(elementTypes[i]) &&
                        ((WSDLGenerator.ComplexTypesDetails)this.tempComplexCol[elementTypes[i]]).contentType == ClassExtractor.ClassType.array ){
                        wsdlWriter.WriteAttributeString("minOccurs", "0");
                    }else {
                        wsdlWriter.WriteAttributeString("minOccurs", wsdlLookup.GetMinOccurs(elementTypes[i]));
                    }
                    wsdlWriter.WriteAttributeString("maxOccurs", wsdlLookup.GetMaxOccurs(elementTypes[i]));
                    wsdlWriter.WriteAttributeString("name", elementNames[i]);
                }
                wsdlWriter.WriteAttributeString("type", wsdlLookup.GetNSType(elementTypes[i])+":"+wsdlLookup.GetActualName(elementTypes[i]));
                wsdlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Builds one message per webMethodCol entry, so two per web method, and then writes them
        /// all. Each name is the message name, the variant from enumType and In or Out, and
        /// FormPortTypeDeclarations rebuilds the same names to refer to them.
        /// </summary>
        private void GenerateMessageDeclaration2(System.Xml.XmlTextWriter wsdlWriter, WSDLGenerator.WebMethodDetails[] methods) {
            WSDLGenerator.MessageOperation2[] mo = new WSDLGenerator.MessageOperation2[methods.Length];
            WSDLGenerator.MessageOperation2 tempMo;
            string[] enumType = {"Soap", "HttpGet", "HttpPost"};
            int i=0;int p=0;

            foreach(WSDLGenerator.WebMethodDetails xMethod in methods) {
                WSDLGenerator.WebMethodDetails method = xMethod;
                tempMo = new WSDLGenerator.MessageOperation2();
                // message name
                if(method.type == WSDLGenerator.ElementType.input) {
                    // With i at 0 the variant is Soap, so the request of Add becomes AddSoapIn and
                    // its response AddSoapOut.
                    tempMo.messageName = method.methodName + enumType[i]+"In";
                }else {
                    tempMo.messageName = method.methodName + enumType[i]+ "Out";
                }
                // A Soap message has one part, parameters, pointing at the schema element that
                // FormTypesDeclarations wrote for the same entry: the message name for requests,
                // and the message name plus Response for responses.
                if(enumType[i] == "Soap") {
                    tempMo.partName = new string[1];
                    tempMo.partAttType = new string[1];
                    tempMo.partContent = new string[1];
                    tempMo.prefix = new string[1];
                    tempMo.partName[0] =  "parameters";
                    tempMo.partAttType[0] =  "element";
                    if(method.type == WSDLGenerator.ElementType.input) {
                        tempMo.partContent[0] =  method.methodName;
                    }else {
                        tempMo.partContent[0] =  method.methodName +"Response";
                    }
                
                    tempMo.prefix[0] = wsdlLookup.GetNSType(method.methodName);
                }else if(enumType[i] == "HttpGet" || enumType[i] == "HttpPost") {
                    string[] typeCol = method.ctd.elementType;
                    string[] nameCol = method.ctd.elementName;

                    tempMo.partName = new string[typeCol.Length];
                    tempMo.partAttType = new string[typeCol.Length];
                    tempMo.partContent = new string[typeCol.Length];
                    tempMo.prefix = new string[typeCol.Length];

                    if(typeCol.Length == nameCol.Length){
                        for(int j=0; j < typeCol.Length;j++) {
                            tempMo.prefix[j] = wsdlLookup.GetNSType(typeCol[j]);
                            tempMo.partContent[j] = wsdlLookup.GetActualName(typeCol[j]);
                            if(method.type == WSDLGenerator.ElementType.input) {
                                tempMo.partName[j] = nameCol[j];
                                tempMo.partAttType[j] = "type";
                            }else {
                                tempMo.partName[j] = "Body";
                                tempMo.partAttType[j] = "element";
                            }
                        }
                    }
                }
                // p advances once per entry, so mo, sized to methods.Length, is filled exactly.
                mo[p++] = tempMo;
            }
            this.FormMessageDeclaration( wsdlWriter, mo );
        }

        /// <summary>
        /// Each part writes its name plus an attribute named by partAttType, whose value is the
        /// prefix, a colon and partContent, e.g. an element attribute ending in :AddResponse.
        /// </summary>
        private void FormMessageDeclaration(System.Xml.XmlTextWriter wsdlWriter, WSDLGenerator.MessageOperation2[] mo) {
            foreach(WSDLGenerator.MessageOperation2 m in mo)  {
                wsdlWriter.WriteStartElement("wsdl", "message", null);
                wsdlWriter.WriteAttributeString("name", m.messageName);
                for(int i=0; i < m.partName.Length; i++) {
                    wsdlWriter.WriteStartElement("wsdl", "part", null);
                    wsdlWriter.WriteAttributeString("name", m.partName[i]);
                    wsdlWriter.WriteAttributeString(m.partAttType[i], (string)(m.prefix[i]+":"+m.partContent[i]));
                    wsdlWriter.WriteEndElement();
                }
                wsdlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// For each variant, writes a portType named service name plus variant, with one operation
        /// per web method. Response entries are skipped because each input entry already yields
        /// both the input and the output.
        /// </summary>
        private void FormPortTypeDeclarations(System.Xml.XmlTextWriter wsdlWriter, string serviceName, WSDLGenerator.WebMethodDetails[] methods, string[] types) {
            string nsType = wsdlLookup.GetDefaultNS();
            for(int i=0; i < types.Length; i++) {
                wsdlWriter.WriteStartElement("wsdl", "portType", null);
                wsdlWriter.WriteAttributeString("name", (string) (serviceName + types[i]));
                for(int j=0; j < methods.Length; j++) {
                    if(methods[j].type == WSDLGenerator.ElementType.input) {
                        // When MessageName differs from the method name, input and output carry
                        // that name so that operations sharing one method name can be told apart.
                        bool inequal = (methods[j].name != methods[j].methodName);

                        wsdlWriter.WriteStartElement("wsdl", "operation", null);
                        wsdlWriter.WriteAttributeString("name", methods[j].name);
                        wsdlWriter.WriteStartElement("wsdl", "input", null);
                        if(inequal) {
                            wsdlWriter.WriteAttributeString("name",methods[j].methodName);
                        }
                        // Must reproduce the messageName built in GenerateMessageDeclaration2,
                        // prefixed with the default namespace prefix.
                        wsdlWriter.WriteAttributeString("message", (string)(nsType + ":" + methods[j].methodName + types[i]+ "In"));
                        wsdlWriter.WriteEndElement();

                        wsdlWriter.WriteStartElement("wsdl", "output", null);
                        if(inequal) {
                            wsdlWriter.WriteAttributeString("name",methods[j].methodName);
                        }
                        wsdlWriter.WriteAttributeString("message", (string)(nsType + ":" + methods[j].methodName + types[i]+ "Out"));
                        wsdlWriter.WriteEndElement();
                        wsdlWriter.WriteEndElement();
                    }
                }
                wsdlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes one binding per variant that refers to the portType of the same name, then
        /// repeats each operation with binding details. The extension prefix is soap for Soap and
        /// http for HttpGet or HttpPost, compared case-insensitively.
        /// </summary>
        private void FormBindingDeclarations(System.Xml.XmlTextWriter wsdlWriter, string serviceName, WSDLGenerator.WebMethodDetails[] methods, string[] types) {
            string nsType = wsdlLookup.GetDefaultNS();
            for(int x=0;x < types.Length; x++)  {
                string type="";
                wsdlWriter.WriteStartElement("wsdl", "binding", null);
                wsdlWriter.WriteAttributeString("name", (string)(serviceName + types[x]));
                wsdlWriter.WriteAttributeString("type", (string)(nsType + ":" + serviceName + types[x]));
                if(types[x].ToLower() == "soap") {
                    type="soap";
                }else if(types[x].ToLower() == "httpget" || types[x].ToLower() == "httppost" ) {
                    type="http";
                }
                // The soap or http prefix resolves through the declarations made on the root
                // element.
                wsdlWriter.WriteStartElement(type, "binding", null);
                if(types[x].ToLower() == "soap") {
                    wsdlWriter.WriteAttributeString("transport", "http://schemas.xmlsoap.org/soap/http");
                }else if(types[x].ToLower() == "httpget") {
                    wsdlWriter.WriteAttributeString("verb", "GET");
                }else if(types[x].ToLower() == "httppost") {
                    wsdlWriter.WriteAttributeString("verb", "POST");
                }
                wsdlWriter.WriteEndElement();

                for(int j=0; j < methods.Length; j++) {
                    if(methods[j].type == WSDLGenerator.ElementType.input) {
                        wsdlWriter.WriteStartElement("wsdl", "operation", null);
                        wsdlWriter.WriteAttributeString("name", methods[j].name);

                        wsdlWriter.WriteStartElement(type, "operation", null);
                        if(types[x].ToLower() == "soap") {
                            // SOAP operations use document style, with soapAction set to the
                            // target namespace URI followed by the message name.
                            wsdlWriter.WriteAttributeString("soapAction",(string)("http://tempuri.org/" + methods[j].methodName));
                            wsdlWriter.WriteAttributeString("style", "document");
                        }else if(types[x].ToLower() == "httpget" || types[x].ToLower() == "httppost") {
                            wsdlWriter.WriteAttributeString("location",(string)("/" + methods[j].methodName));
                        }
                        wsdlWriter.WriteEndElement();

                        // input declaration
                        wsdlWriter.WriteStartElement("wsdl", "input", null);
                        // The input and output names must match those written in the portType for
                        // the same operation.
                        if(methods[j].name != methods[j].methodName) {
                            wsdlWriter.WriteAttributeString("name",methods[j].methodName);
                        }
                        if(types[x].ToLower() == "soap") {
                            wsdlWriter.WriteStartElement(type, "body", null);
                            // Literal use means the body is the schema element that the message
                            // part names.
                            wsdlWriter.WriteAttributeString("use", "literal");
                        }else if(types[x].ToLower() == "httpget") {
                            wsdlWriter.WriteStartElement(type, "urlEncoded", null);
                        }else if(types[x].ToLower() == "httppost") {
                            wsdlWriter.WriteStartElement("mime","content",null);
                            wsdlWriter.WriteAttributeString("type", "application/x-www-form-urlencoded");
                        }
                        wsdlWriter.WriteEndElement();
                        wsdlWriter.WriteEndElement();

                        // output declaration
                        wsdlWriter.WriteStartElement("wsdl", "output", null);
                        if(methods[j].name != methods[j].methodName) {
                            wsdlWriter.WriteAttributeString("name",methods[j].methodName);
                        }
                        if(types[x].ToLower() == "soap") {
                            wsdlWriter.WriteStartElement(type, "body", null);
                            wsdlWriter.WriteAttributeString("use", "literal");
                        }else if(types[x].ToLower() == "httpget" || types[x].ToLower() == "httppost") {
                            wsdlWriter.WriteStartElement("mime","mimeXml",null);
                            wsdlWriter.WriteAttributeString("part", "Body");
                        }
                        wsdlWriter.WriteEndElement();
                        wsdlWriter.WriteEndElement();
                        wsdlWriter.WriteEndElement();
                    }
                }
                wsdlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes one service with a port per variant. Each port refers to the binding named
        /// service name plus variant and gives requestPath as its address.
        /// </summary>
        private void FormServiceDeclarations(System.Xml.XmlTextWriter wsdlWriter, string serviceName, string[] types, string serviceLoc) {
            string nsType = wsdlLookup.GetDefaultNS();
            wsdlWriter.WriteStartElement("wsdl", "service", null);
            wsdlWriter.WriteAttributeString("name", serviceName);
            foreach(string type in types)  {
                string tempType="";
                wsdlWriter.WriteStartElement("wsdl", "port", null);
                wsdlWriter.WriteAttributeString("name", (string)(serviceName + type));
                wsdlWriter.WriteAttributeString("binding", (string)(nsType + ":" + serviceName + type));
                if(type.ToLower() == "soap" ) {
                    tempType="soap";
                }else if(type.ToLower() == "httpget" || type.ToLower() == "httppost" ) {
                    tempType="http";
                }
                // Same prefix choice as in FormBindingDeclarations, so a Soap port gets a
                // soap:address.
                wsdlWriter.WriteStartElement(tempType, "address", null);
                wsdlWriter.WriteAttributeString("location", serviceLoc);
                wsdlWriter.WriteEndElement();
                wsdlWriter.WriteEndElement();
            }
            wsdlWriter.WriteEndElement();
        }
    }

    #region ClassExtractor

    /// <summary>
    /// Reflects over an object's type to collect its web methods and the type keys they use. All
    /// the work happens in the constructor, so the getters just return what it stored.
    /// </summary>
    public class ClassExtractor {
        private object anObject;
        /// <summary>
        /// MethodRep values, one per qualifying method, in the order GetMethods returns them.
        /// </summary>
        private System.Collections.ArrayList availWebMethod;
        /// <summary>
        /// Maps each type key (a CLR type name, or ArrayOf plus the element name for arrays) to the
        /// System.Type it was first seen with.
        /// </summary>
        private System.Collections.Hashtable complexTypesCol;

        /// <summary>
        /// argNames, argTypes and argActualType are parallel, with one entry per parameter.
        /// argTypes and returnType hold type keys, not CLR names.
        /// </summary>
        public struct MethodRep{
            public string name;
            public string messageName;
            public string returnType;
            public string[] argNames;
            public string[] argTypes;
            public ClassExtractor.ClassType[] argActualType;
            public System.Reflection.MethodInfo methodObject;
            public ClassExtractor.ClassType aClassType;
            public string actualClassType;
        }

        public enum ClassType{
            normal,
            array
        }

        public ClassExtractor(object anObject) {
            this.anObject = anObject;
            this.complexTypesCol = new System.Collections.Hashtable();
            this.availWebMethod = new System.Collections.ArrayList();
            this.retrieveMethods();
        }
        public string WebServiceName { 
            get  
            { 
                // Uses the runtime type's short name, which then names the service, portType,
                // binding and port.
                return this.anObject.GetType().Name;
            } 
        }
        public System.Collections.Hashtable ComplexTypesCol { 
            get  
            { 
                return this.complexTypesCol;
            } 
        }
        /// <summary>
        /// Returns the list as a new array; the MethodRep structs are copied by value.
        /// </summary>
        public MethodRep[] getWebMethods() {
            ClassExtractor.MethodRep[] aColl = new ClassExtractor.MethodRep[this.availWebMethod.Count];
            this.availWebMethod.CopyTo(aColl,0);
            return aColl;
        }
        /// <summary>
        /// Takes the public instance methods declared on the object's own type, excluding inherited
        /// ones. It keeps those with an attribute whose full type name is exactly
        /// System.Web.Services.WebMethodAttribute, and the break keeps one MethodRep per method
        /// even if several attributes match.
        /// </summary>
        public void retrieveMethods(){
            System.Reflection.MethodInfo[] methodInfoCol = this.anObject.GetType().GetMethods(System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.Instance|System.Reflection.BindingFlags.DeclaredOnly);
            foreach(System.Reflection.MethodInfo tempMi in methodInfoCol) {
                object[] caCol = this.retrieveCustomAttributes(tempMi);
                if(caCol.Length > 0) {
                    for(int j = 0; j < caCol.Length; j++)   {
                        if(caCol[j].GetType().FullName.Equals("System.Web.Services.WebMethodAttribute"))    {
                            string retType ="";
                            ClassExtractor.MethodRep methodRep = new ClassExtractor.MethodRep();
                            methodRep.methodObject = tempMi;
                            methodRep.name = tempMi.Name;

                            if(tempMi.ReturnType.IsArray) {
                                methodRep.aClassType = ClassExtractor.ClassType.array;
                                int pos = tempMi.ReturnType.Name.IndexOf("[");
                                if(pos > 0){
                                    // In effect Substring(0, pos): String[] has its bracket at 6,
                                    // so the element name is String and the key is ArrayOfString.
                                    methodRep.actualClassType = tempMi.ReturnType.Name.Substring(0, tempMi.ReturnType.Name.Length-(tempMi.ReturnType.Name.Length-pos));
                                }
                                retType = "ArrayOf"+methodRep.actualClassType;
                            }else {
                                // Non-array returns use the plain type name, e.g. Int32, String or
                                // Void.
                                retType = tempMi.ReturnType.Name;
                                methodRep.aClassType = ClassExtractor.ClassType.normal;
                            }
                            methodRep.returnType = retType;
                            // The return key is registered so that WSDLGenerator can find its
                            // System.Type.
                            this.addComplexTypesCol(retType,tempMi.ReturnType);
                            methodRep.messageName = ((System.Web.Services.WebMethodAttribute)caCol[j]).MessageName ;

                            // retrieve method parameters
                            this.retrieveMethodParameters(tempMi, ref methodRep);

                            this.availWebMethod.Add(methodRep);
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Keeps the first type seen for a key; later types under the same key are ignored.
        /// </summary>
        private void addComplexTypesCol(string key, object aType)
        {
            if(!this.complexTypesCol.ContainsKey(key))
            {
                this.complexTypesCol.Add(key, aType);
            }
        }
        /// <summary>
        /// Filters with inherit set to false, so attributes that appear only on a base declaration
        /// of the method are not returned. The attribute Type is taken from a new attribute
        /// instance.
        /// </summary>
        private object[] retrieveCustomAttributes(System.Reflection.MethodInfo tempMi) {
            System.Attribute storeAttrib = new System.Web.Services.WebMethodAttribute();
            System.Type webMethodAttrib = storeAttrib.GetType();
            return tempMi.GetCustomAttributes(webMethodAttrib,false);
        }

        /// <summary>
        /// Fills the parallel parameter arrays in declaration order and registers each parameter's
        /// type key.
        /// </summary>
        private void retrieveMethodParameters(System.Reflection.MethodInfo tempMi, ref ClassExtractor.MethodRep tempMrep) {
            System.Reflection.ParameterInfo[] paramInfoCol = tempMi.GetParameters();
            tempMrep.argNames = new string[paramInfoCol.Length];
            tempMrep.argTypes = new string[paramInfoCol.Length];
            tempMrep.argActualType = new ClassExtractor.ClassType[paramInfoCol.Length];
            string someValue ="";
            for(int i=0; i<paramInfoCol.Length;i++){
                if(paramInfoCol[i].ParameterType.IsArray) {
                    tempMrep.argActualType[i] = ClassExtractor.ClassType.array;
                    int pos = paramInfoCol[i].ParameterType.Name.IndexOf("[");
                    if(pos > 0){
                        // actualClassType on the MethodRep is reused here, so after an array
                        // parameter it holds that parameter's element name rather than the return
                        // type's.
                        tempMrep.actualClassType = paramInfoCol[i].ParameterType.Name.Substring(0, paramInfoCol[i].ParameterType.Name.Length-(paramInfoCol[i].ParameterType.Name.Length-pos));
                    }
                    someValue = "ArrayOf"+tempMrep.actualClassType;
                }else {
                    tempMrep.argActualType[i] = ClassExtractor.ClassType.normal;
                    someValue = paramInfoCol[i].ParameterType.Name;
                }
                tempMrep.argTypes[i] = someValue;
                tempMrep.argNames[i] = paramInfoCol[i].Name;

                this.addComplexTypesCol(someValue, paramInfoCol[i].ParameterType);
            }
        }
    }
    #endregion
}
