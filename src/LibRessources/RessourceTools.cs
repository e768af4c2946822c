using System;
using System.IO;
using System.Reflection;
using Minenor.LibDebug;

namespace Minenor.LibRessources
{
    public static class RessourceTools
    {
        // writes the embedded resource (e.g. Minenor.LibRessources.minenor_libscpp.dll) into the file
        public static void ExtractResourceToFile(string resourceName, string filename, MinenorDebug debug)
        {
            try
            {
                using (Stream resource = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
                {
                    if (resource == null)
                    {
                        debug.AddToList_Exceptions("Resource not found: " + resourceName);
                        return;
                    }
                    using (FileStream file = new FileStream(filename, FileMode.Create, FileAccess.Write))
                        resource.CopyTo(file);
                }
            }
            catch (Exception e)
            {
                debug.AddToList_Exceptions(e);
            }
        }
    }
}
