/*
 * Holds one user-defined translation (its name, ID, namespace list, helper members and Manipulate
 * body), saves and loads it as XML, and turns it into a live ICustomTranslation object.
 * LoadCompileModificationScript builds a class name from Name and UniqueID. It reuses the
 * highest-versioned already-loaded assembly that contains a type of that name, and otherwise
 * compiles one through CSharpTranslationScripting.CreateScript. GetLatestVersion and
 * GetNextVersion scan the loaded assemblies the same way. The four private runtime fields are set
 * only by that load call, are not part of the saved XML, and are left untouched by LoadXML.
 */
using Microsoft.CSharp;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Xml;
using System.Windows;

namespace PriraVik.DataHelper.Translation
{
    /// <summary>
    /// Custom Translation is comprised of XML Helper methods, Name Spaces to utilize and a global custom to manipulate a string.
    /// The global custom script (ManipulateMethod) will default to any XML imports if it throws an error.
    /// </summary>
    [Serializable]
    public class CustomTranslation
    {
        /// <summary>
        /// Suffix for every saved file. SaveFile, LoadByName and the LoadAll search pattern all
        /// depend on it.
        /// </summary>
        public const string FileEnding = "_CustomCodeBasedTranslation.XML";

       /// <summary>
       /// NonSerialized covers binary serialization. These private fields are also outside
       /// XmlSerializer's reach, since it only writes public read/write members.
       /// </summary>
       [NonSerialized()] private bool _ModificationScriptLoaded = false;
       [NonSerialized()] private bool _ModificationScriptEnabled = false;
       [NonSerialized()] private string _ModificationScriptClassName = null;
       [NonSerialized()] private ICustomTranslation _ScriptedModificationObject = null;
       public string Name { get; set; }
       public string UniqueID { get; set; }
        /// <summary>
        /// Helper methods can be used to create a string helper method that you can use within the ManipulateMethod.  This is useful if you have a long concatination formula that it is used over and over again, 
        /// you can blackbox the logic into a method rather then inserting into the final script.  For example.  Say you have declared 
        /// 
        ///string LastName { get; } => {
        ///return FullName.ExctractString("Dear ", ",");//removes the first 5 characters and the last 1 from the full name
        ///}
        /// 
        /// You can then invoke the method in the script like so:
        /// 
        ///public string Manipulate(string input)
        ///{
        ///return input.StringAfterFirstOccurance(" ")+this.LastName;//The last name can and will be casted through the helper method.
        ///}
        /// 
        /// </summary>
        public string HelperMethods { get; set; }
        /// <summary>
        /// The list of namespaces your code helper and manipulate methods will use.  The following libraries are already 
        /// included as to save reoccuring memory allocations.
        /// System
        /// System.Collections.Generic, 
        /// System.Linq, 
        /// System.Text 
        /// System.Reflection 
        /// System.IO 
        /// System.Data 
        /// System.Windows 
        /// System.Net 
        /// PriraVik.DataHelper.ImportTemplate 
        /// PriraVik.DataHelper 
        /// PriraVik.DataHelper.Translation
        /// </summary>
        public string NameSpaces { get; set; }
        /// <summary>
        /// The manipulate method is the translation custom code.  You will pass in a string to be manipulated by your code.  The return object must be a string as well.
        /// A few examples escape special characters like \b,\f,\n,\r,\t,\v.  Please refer to the help file to see how to pull references to the two helper methods or to
        /// leave the complier errput window open and it will provide hints and details about dynamic compiler errors.
        /// </summary>
        public string ManipulateMethod { get; set; }


        /// <summary>
        /// Creates a new CustomTranslation script.
        /// </summary>
        public CustomTranslation()
        {
            Name = "";
           
            // Guid text without hyphens (32 hex digits), so it can be appended directly to the
            // generated class name.
            UniqueID = System.Guid.NewGuid().ToString().Replace("-", "");
            HelperMethods = "";
            // One namespace per line. LoadCompileModificationScript splits on both \n and \r and
            // drops empty entries, so CRLF text and a trailing newline both work.
            NameSpaces = "System\nSystem.IO\nSystem.Text\nSystem.Data\nSystem.Reflection\nSystem.Linq\nSystem.Xml\n";
            ManipulateMethod = "";
        }

       public bool ModificationScriptLoaded
       {
           get { return _ModificationScriptLoaded; }          
       }
       public bool ModificationScriptEnabled
       {
           get
           {
               return _ModificationScriptEnabled;
           }
       }
       public string ModificationScriptClassName
       {
           get
           {
               return _ModificationScriptClassName;
           }
       }
       public ICustomTranslation ScriptedModificationObject
       {
           get
           {
               return _ScriptedModificationObject;
           }
       }
       /// <summary>
       /// Returns the latest loaded version of this custom built translation
       /// </summary>
       /// <returns></returns>
       public Version GetLatestVersion()
       {
           Version latest = new Version(0, 0,0,0);

           // Uses the same class-name rule as LoadCompileModificationScript: Name without spaces
           // or hyphens, then UniqueID without hyphens. Example: Name 'My Tx-1' gives 'MyTx1'
           // followed by the 32-digit ID.
           string name = this.Name.Replace(" ","").Replace("-","")  + this.UniqueID.Replace("-", "");
           // Only assemblies whose name contains the ASSEMBLY_NAME prefix are searched. The break
           // stops at the first matching type, so each assembly contributes its version at most
           // once.
           foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().Where(k => k.GetName().Name.Contains("PriraVikCustomTranslation_")))
           {
               foreach (Type t in a.GetTypes())
               {
                   if (t.Name == name)
                   {
                      Version tv = a.GetName().Version;                     
                       if(tv>latest)
                       {
                           latest = tv;
                       }
                       break;
                   }
               }
           }
           return latest;
       }

       /// <summary>
       /// Finds the highest loaded version exactly as GetLatestVersion does, then steps one past
       /// it.
       /// </summary>
       public Version GetNextVersion()
       {
           Version latest = new Version(0, 0, 0, 0);

           string name = this.Name.Replace(" ","").Replace("-", "") + this.UniqueID.Replace("-", "");
           foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().Where(k => k.GetName().Name.Contains("PriraVikCustomTranslation_")))
           {
               foreach (Type t in a.GetTypes())
               {
                   if (t.Name == name)
                   {
                      Version tv =   a.GetName().Version;
                       if (tv > latest)
                       {
                           latest = tv;
                       }
                       break;
                   }
               }
           }


          var major= latest.Major;
          var minor = latest.Minor;
          var build = latest.Build;
          var revision = latest.Revision;
          revision++;
          if (revision > 9) {
              build++;
              revision = 0;
          }
          if(build>9)
          {
              minor++;
              build = 0;
          }
          if(minor>9)
          {
              major++;
              minor = 0;
          }
            return new Version(major, minor, build, revision);
       }
        /// <summary>
        /// Should be loaded prior to compiling and validating with the other objects to include in the same object model.  Please
        /// refer to the help file for more specific directions.
        /// </summary>
        /// <param name="types">List of all object types the generated object code should be able to use.</param>
        public void LoadCompileModificationScript(Type[] types)
       {
           try
           {
               // Set first, so it reads true even when the script is empty or compiling fails.
               // ModificationScriptEnabled is the flag that says a usable object exists.
               _ModificationScriptLoaded = true;
               // An empty script compiles nothing and leaves the object disabled.
               if (ManipulateMethod == null || ManipulateMethod.Trim() == "")
               {

               }
               else
               {

                   CSharpTranslationScripting scrip = new CSharpTranslationScripting();
                   Type foundType=null;
               
                   List<TranslationLoaded> txloaded = new List<TranslationLoaded>();
                   string name = this.Name.Replace(" ","").Replace("-", "") + this.UniqueID.Replace("-", "");

                   // A type already loaded in this AppDomain under the same class name is reused
                   // rather than recompiled. Edits to ManipulateMethod therefore don't take effect
                   // while such an assembly is loaded.
                   foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().Where(k=>k.GetName().Name.Contains("PriraVikCustomTranslation_")))
                   {
                       foreach(Type t in a.GetTypes())
                       {
                           if(t.Name==name)
                           {
                               TranslationLoaded tl = new TranslationLoaded();
                               tl.type = t;
                               tl.version = a.GetName().Version;
                               txloaded.Add(tl);
                               break;
                           }
                       }
                   }

                  // Highest assembly version first. Assemblies compiled with the same version tie.
                  txloaded = txloaded.OrderByDescending(k=>k.version).ToList();
                  if(txloaded.Count>0)
                  {
                      foundType = txloaded[0].type;
                  }

                   if (foundType == null)
                   {

                       var nsitems = NameSpaces.Split(new string[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
                       // No version is passed, so every new compile gets CreateScript's default of
                       // 0.0.0.1. Compile failures arrive as an exception and end up in the catch
                       // below.
                       var cs = scrip.CreateScript(name, this.UniqueID, this.Name, this.ManipulateMethod, types, nsitems, this.HelperMethods);
                       this._ModificationScriptClassName = cs.ClassName;
                       object o = Activator.CreateInstance(cs.assemblyType);
                       // Enabled only when the created object implements ICustomTranslation.
                       // Otherwise the class name is recorded but the object stays unset.
                       if (o is ICustomTranslation)
                       {
                           this._ScriptedModificationObject = (o as ICustomTranslation);
                           this._ModificationScriptEnabled = true;
                       }
                   }
                   else
                   {
                       _ModificationScriptClassName = name;
                       object o = Activator.CreateInstance(foundType);
                       if (o is ICustomTranslation)
                       {
                           this._ScriptedModificationObject = (o as ICustomTranslation);
                           this._ModificationScriptEnabled = true;
                       }
                   }


               }
           }
           catch(Exception e)
           {
               // Every failure, including compile errors from CreateScript, becomes one exception
               // that carries only the inner message text. The loaded flag stays true, and the
               // object stays as it was before the call.
               throw new Exception("Error loading custom modification script.  Modification script will be disabled.\n" + e.Message.ToString());
           }
       }
        /// <summary>
        /// Saves the translation to a the XML file format given a specified path.  The file name convention follows the Name property and the "_CustomCodeBasedTranslation.XML".  Please
        /// use the LoadFile method with the same extention to deserialize the translation if you want it back in memory.
        /// </summary>
        /// <param name="path">The folder path, will overwrite a file the same name if the file exists.</param>
        public void SaveFile(string path)
        {
            // A trailing backslash is added so the file name concatenates onto the folder. The
            // file name is Name exactly as entered plus FileEnding, so two translations with the
            // same Name share one file.
            if (!path.EndsWith(@"\"))
            {
                path += @"\";
            }
            string fileName = path + this.Name + FileEnding;

            // Any existing file is removed before the new XML is written.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
            File.WriteAllText(fileName, this.GetXML());
            FileSecurity.AdjustReadWriteFile(fileName);
        }
        /// <summary>
        /// Loads all the translations from the specified path that follows the naming conversion.  (_CustomCodeBasedTranslation.XML)
        /// </summary>
        /// <param name="path">The folder path to search for translation files.</param>
        /// <returns>List<CustomTranslation></returns>
        public List<CustomTranslation> LoadAll(string path)
        {
            if (!path.EndsWith(@"\"))
            {
                path += @"\";
            }
            List<CustomTranslation> trans = new List<CustomTranslation>();
            // Each file is loaded into a fresh instance, and files that fail to read or
            // deserialize are skipped silently. This instance itself is not changed.
            foreach (string fileName in Directory.GetFiles(path, "*_CustomCodeBasedTranslation.XML"))
            {
                try
                {
                    CustomTranslation ct = new CustomTranslation();
                    ct.LoadFile(fileName);
                    trans.Add(ct);
                }
                catch (Exception)
                {
                }
            }
            return trans;
        }
        /// <summary>
        /// Loads an XML file that has been saved in the file system.
        /// </summary>
        /// <param name="fileName">The full path file name to be deserialized.</param>
        public void LoadFile(string fileName)
        {
            string xml = File.ReadAllText(fileName);
            this.LoadXML(xml);
        }
        /// <summary>
        /// Loads in a file name that follow the naming convention or not.
        /// </summary>
        /// <param name="name">File Name</param>
        /// <param name="path">Folder Path</param>
        public void LoadByName(string name, string path)
        {
            if (!path.EndsWith(@"\"))
            {
                path += @"\";
            }
            // FileEnding is always appended, so name must be the Name part only, not a full file
            // name.
            string fileName = path + name + FileEnding;
            var xml = File.ReadAllText(fileName);
            this.LoadXML(xml);
        }
        /// <summary>
        /// Serialized the current object as a string.
        /// </summary>
        /// <returns>string</returns>
        public string GetXML()
        {
            string xml = "";
            XmlSerializer xs = new XmlSerializer(typeof(CustomTranslation));
            using(MemoryStream memoryStream = new MemoryStream())
            {
                // Serialize leaves the stream at its end. Resetting Position to 0 is what lets
                // ReadToEnd return the XML instead of an empty string.
                xs.Serialize(memoryStream, this);
                memoryStream.Position = 0;
                using(StreamReader sr = new StreamReader(memoryStream))
                {
                    xml = sr.ReadToEnd();
                }
            }
                return xml;
        }
        /// <summary>
        /// Deserializes an XML string into the current custom translation object.
        /// </summary>
        /// <param name="xml">The serialized xml string.</param>
        public void LoadXML(string xml)
        {
            XmlSerializer xs = new XmlSerializer(typeof(CustomTranslation));
            using(StringReader sr = new StringReader(xml))
            {
                // XmlSerializer builds a separate object, so its five persisted properties are
                // copied onto this one. The runtime fields keep their values, so a previously
                // loaded script object is not cleared.
                var item = (CustomTranslation)xs.Deserialize(sr);
                this.HelperMethods = item.HelperMethods;
                this.ManipulateMethod =item.ManipulateMethod;
                this.Name =item.Name;
                this.NameSpaces =item.NameSpaces;
                this.UniqueID=item.UniqueID;
            }
        }

        /// <summary>
        /// Pairs a matching type with its assembly version so candidates can be sorted by version.
        /// </summary>
        private struct TranslationLoaded
        {
            public Type type { get; set; }
            public Version version { get; set; }
        }

    }
}
