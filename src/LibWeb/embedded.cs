using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Reflection;

namespace Minenor.LibWeb
{
	/// <summary>
	/// a class used to build the requested ressources from web pages
	/// </summary>
	internal static class  Embedded_Ressources
	{
        /// <summary>
        /// the loaded ressources, by name
        /// </summary>
		private static Hashtable theRessources;
		/// <summary>
		/// Runs once, before first use, and keeps every listed file in memory.
		/// </summary>
		static Embedded_Ressources()
		{
			theRessources = new Hashtable();
			string[] listeRessources = {
				  "background_lines.jpg",
				  "background_transparentlines.jpg",
				  "style.css",
				  "style_manual.css",
				  "charts.swf",
				  "lnno.swf",
				  "functions.js",
				  "prototype.js",
				  "redirect.html",
				  "soapclient.js",
				  "upload.html",
                  "manual.xslt",
                  "ES202336_ToXLS.xslt"};

			UTF8Encoding encoding= new UTF8Encoding();
			for(int i=0; i< listeRessources.Length; i++ )
			{
				// Names resolve as "Minenor.LibWeb.ressources." plus the file name. A missing
				// resource gives null and is skipped, so GetRessource later returns null for it.
				Stream stream= Assembly.GetExecutingAssembly().GetManifestResourceStream("Minenor.LibWeb.ressources."+listeRessources[i] );
				if (stream != null)
				{
					byte[] buffer = new byte[stream.Length];
					stream.Read(buffer,0,buffer.Length);
					// Add throws on a duplicate name, and a failure here leaves the whole class
					// unusable, so each list entry must be unique.
					theRessources.Add(listeRessources[i], buffer);
				}
			}
		}
		/// <summary>
		/// a function to retrieve the requested ressource
		/// </summary>
		/// <param name="name">the requested ressource</param>
		/// <returns>the ressource</returns>
		public static byte[] GetRessource(string name)
		{
			// Lookup is case-sensitive, and unknown names give null rather than throwing.
			if (theRessources.Contains(name))
			return (byte[])theRessources[name];
			return null;
		}
		/// <summary>
		/// a function to check if a ressource is available
		/// </summary>
		/// <param name="name">the requested resourse</param>
		/// <returns>return true if the ressource exist</returns>
		public static bool RessourceExist(string name)
		{
			return theRessources.Contains(name);
		}
	}
}
