// soapclient.js: no generated page calls a SOAP client function. The SOAP service is described by <service>.asmx (WSDL on GET).
