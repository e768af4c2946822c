/*
 * Turns a licence into a set of enabled option flags. UpdateLicence looks for an XML file whose
 * path contains "licenseKey". In emulator mode it searches the current directory; otherwise it
 * tries the user folder and then the factory folder under FlashPath. It then chooses an options
 * string, either from the loaded LicenseKey or from a default, and calls decodeOptions to rebuild
 * ListOptions from that string. HasOption only reflects the most recent decodeOptions call, and it
 * answers false for everything until one has run.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Minenor.LibRegistration
{
   public class MyLicence
   {
        private MinenorMonitoringGlobals minenorMonitoringGlobals;
        /// <summary>
        /// Rebuilt from scratch on each decodeOptions call, and it can hold duplicates:
        /// "asset,demo" adds Asset twice. HasOption only tests membership, so duplicates do not
        /// change its answers.
        /// </summary>
        private List<Minenor.LibElements.SomeEnum.LicOptions> ListOptions;
        /// <summary>
        /// Comma-separated option words. UpdateLicence overwrites it, and it can also be set
        /// directly before calling decodeOptions.
        /// </summary>
        public string options;

        public MyLicence(MinenorMonitoringGlobals _minenorMonitoringGlobals)
        {
            ListOptions = new List<Minenor.LibElements.SomeEnum.LicOptions>();
            options = "";
            minenorMonitoringGlobals = _minenorMonitoringGlobals;
        }

        public bool HasOption(Minenor.LibElements.SomeEnum.LicOptions aLicOption)
        {
            return (ListOptions.Contains(aLicOption));
        }

        /// <summary>
        /// Grants Battery and Asset only. Unlike the demo set, it does not include Plc.
        /// </summary>
        private void SetAsTORNENIA()
        {
            ListOptions.Add(Minenor.LibElements.SomeEnum.LicOptions.Battery);
            ListOptions.Add(Minenor.LibElements.SomeEnum.LicOptions.Asset);
        }

        private void SetAsDemo()
        {
            ListOptions.Add(Minenor.LibElements.SomeEnum.LicOptions.Asset);
            ListOptions.Add(Minenor.LibElements.SomeEnum.LicOptions.Battery);
            ListOptions.Add(Minenor.LibElements.SomeEnum.LicOptions.Plc);
           
        }

        public void decodeOptions()
        {


            // These exact strings mean no options and are compared case-sensitively without
            // trimming. Any other string goes through word matching, where unrecognised words are
            // silently ignored.
            if (options == "none" || options == "" || options == "none, invalid key")
            {
                ListOptions = new List<Minenor.LibElements.SomeEnum.LicOptions>();
                return;
            }


            ListOptions = new List<Minenor.LibElements.SomeEnum.LicOptions>();

            string[] words = options.Split(',');



            if (words.Length > 0)
            {

                foreach (string word in words)
                {


                    // Each word is trimmed and lower-cased before comparison, so " Battery" still
                    // matches.
                    if (word.Trim().ToLower() == "battery")
                    {
                        ListOptions.Add(LibElements.SomeEnum.LicOptions.Battery);

                        continue;
                    }


                    // "asset" also grants Plc, so a later "plc" word is skipped by the Contains
                    // check below.
                    if (word.Trim().ToLower() == "asset")
                    {
                        ListOptions.Add(LibElements.SomeEnum.LicOptions.Asset);
                        ListOptions.Add(LibElements.SomeEnum.LicOptions.Plc);
                        continue;
                    }

                    // "demo" and "gold" are equivalent, and each adds Asset, Battery and Plc.
                    if (word.Trim().ToLower() == "demo" || word.Trim().ToLower() == "gold")
                    {
                        SetAsDemo();
                        continue;
                    }

                    // Plc is added only when absent, so "plc,plc" yields one entry. The check
                    // applies only to this branch: "plc,asset" still ends up with Plc twice.
                    if (word.Trim().ToLower() == "plc" && ListOptions.Contains(LibElements.SomeEnum.LicOptions.Plc) == false)
                    {
                        ListOptions.Add(LibElements.SomeEnum.LicOptions.Plc);
                        continue;
                    }

                    if (word.Trim().ToLower() == "debug")
                    {
                        ListOptions.Add(LibElements.SomeEnum.LicOptions.Debug);
                        continue;
                    }

                    if (word.Trim().ToLower() == "tornenia")
                    {
                        SetAsTORNENIA();
                        continue;
                    }
                    
                    if (word.Trim().ToLower() == "modbus")
                    {
                        ListOptions.Add(LibElements.SomeEnum.LicOptions.Modbus);
                        continue;
                    }

                    if (word.Trim().ToLower() == "underdev")
                    {
                        ListOptions.Add(LibElements.SomeEnum.LicOptions.UnderDev);
                        continue;
                    }

                }
            }


        }



        /// <summary>
        /// Returns the first .xml file whose full path contains "licenseKey", with a case-sensitive
        /// match. The path includes the directory, so it is checked too. Returns "" when the
        /// directory does not exist or no file matches, and callers treat "" as not found.
        /// </summary>
        private string GetLicenceFile(string path)
        {

            string licenceFilename = "";

            if (Directory.Exists(path))
            {

                string[] files = Directory.GetFiles(path, "*.xml");
                if (files.Length > 0)
                {
                    for (int i = 0; i < files.Length; i++)
                    {
                        if (files[i].IndexOf("licenseKey") != -1)
                        {
                            return files[i];
                        }

                    }
                }
            }


            return licenceFilename;
        }

        /// <summary>
        /// Any exception while locating or loading the key is logged through the debug list and
        /// then handled the same as having no key.
        /// </summary>
        public void UpdateLicence()
        {
            LicenseKey licenceKey = null;


            try
            {
                string filename = "";

                if (MinenorStaticVars.mode_emulator)
                {
                    filename = GetLicenceFile(Directory.GetCurrentDirectory());
                }
                else
                {
                    //try in User Directory then Factory Directory

                    filename = GetLicenceFile(MinenorStaticVars.FlashPath + "\\user\\");

                    if (filename == "")
                    {
                        filename = GetLicenceFile(MinenorStaticVars.FlashPath + "\\factory\\");
                    }
                }


                if (filename != "")
                {

                    licenceKey = new LicenseKey(filename);
                }

            }
            catch (Exception e1)
            {
                minenorMonitoringGlobals.debug.AddToList_Exceptions(e1);
            }


            // With no key, the emulator gets battery, asset and plc. PXA255 hardware gets "gold",
            // which is the full demo set, and any other hardware gets nothing.
            if (licenceKey == null)
            {
                if (MinenorStaticVars.mode_emulator)
                {
                    options = "battery,asset,plc";
                }
                else
                {
                    if (MinenorStaticVars.thePXA == MinenorStaticVars.PXA.PXA255)
                    {
                        options = "gold";
                    }
                    else
                    {
                        options = "none";
                    }
                }

                decodeOptions();

                return;
            }




            // A valid key's options apply unconditionally in emulator mode. On hardware they apply
            // only when the key's MAC_Address equals the network connection's MacAddressString.
            if (licenceKey.IsValid())
            {
                if (MinenorStaticVars.mode_emulator == true)
                {
                    options = licenceKey.Options;
                    decodeOptions();
                    return;
                }

                if (licenceKey.MAC_Address == minenorMonitoringGlobals.netConnection.MacAddressString)
                {
                    options = licenceKey.Options;
                    decodeOptions();
                    return;
                }

                options = "none, invalid key";
                decodeOptions();
                return;
            }

            // An invalid key ends with the same empty option list as a MAC mismatch.
            options = "none, invalid key";
            decodeOptions();
        }

   }
}
