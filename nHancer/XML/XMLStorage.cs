/*
 * Loads and saves an XML profile file of application profile entries, either through the file
 * system or through a service object if useService is set in the constructor. ReadStorage pulls
 * the whole file into memory and patches ampersands and lowercase value attributes in the text
 * before deserializing it into xmlRoot. WriteStorage serializes xmlRoot back and can optionally
 * undo the ampersand escaping. GetAppSettings and SetAppSettings convert between xmlRoot's profile
 * array and AppData.AppDefinition objects, so SetAppSettings must run before WriteStorage for new
 * settings to be written. ActivateFileWatcher starts a watcher that reports outside edits, using
 * ignoreChangedEvent and lastKnownWriteTime, which the read and write paths keep up to date, to
 * skip this storage's own writes.
 */
using System;
using System.Security;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Collections;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace nHancer.XML
{
	public class XMLStorage
	{
    /// <summary>
    /// Disk write time captured at the end of the last ReadStorage or WriteStorage;
    /// fileWatcher_Changed compares it with the current write time to tell unseen edits from known
    /// ones.
    /// </summary>
    public DateTime lastKnownWriteTime;
		/// <summary>
		/// True only while WriteStorage runs, and fileWatcher_Changed does nothing while it is set.
		/// </summary>
		private Boolean ignoreChangedEvent = false;
			
    private string fileName;
    private Boolean extendedScheme;
    /// <summary>
    /// Null when useService was false; ReadStorage and WriteStorage branch on it to choose service
    /// calls or direct FileStream access.
    /// </summary>
    private nHancerServiceRemoting.FileSvc fileService;
    /// <summary>
    /// True only after the last ReadStorage deserialized without an exception; SetAppSettings
    /// checks it before taking the file number from the loaded root.
    /// </summary>
    private Boolean readOk;
    /// <summary>
    /// Cleared at the start of each ReadStorage but not by WriteStorage, so serializer messages
    /// raised while writing are appended to those from the last read.
    /// </summary>
    private List<string> errorList = new List<string>();
    private FileSystemWatcher fileWatcher;

    /// <summary>
    /// Null before any read and after a failed read; SetAppSettings replaces it with a newly built
    /// root.
    /// </summary>
    private NVAppsSchema.FILE xmlRoot;	
		
		//---------

    public XMLStorage(String fileName, Boolean useService, Boolean extendedScheme)
		{
      this.fileName = fileName;
      this.extendedScheme = extendedScheme;
			// Nothing is loaded yet, so ReadStorage must be called before GetAppSettings returns
			// anything.
			this.readOk = false;
			
			if (useService)
			{
        this.fileService = new nHancerServiceRemoting.FileSvc();
			}
			else
			{
				this.fileService = null;
			}	
		}
		
		//---------
		
		public void Dispose()
		{
			// Releases only the watcher; a second call does nothing because the field is set to
			// null.
			if (this.fileWatcher != null)
			{
				this.fileWatcher.Dispose();
				this.fileWatcher = null;
			}
		}
		
		//---------
		
		private void Serializer_UnknownAttribute(object sender, XmlAttributeEventArgs e)
		{
			// Positions refer to the patched text that ReadStorage parses, so columns can differ
			// from the file on disk wherever ampersands were expanded.
			String message = "Unknown Attribute: " + e.Attr.Name + "='" + e.Attr.InnerXml + "' - LineNumber: " + e.LineNumber + " - LinePosition: " + e.LinePosition;
			this.errorList.Add(message);
		}

		private void Serializer_UnknownElement(object sender, XmlElementEventArgs e)
		{
			String message = "Unknown Element: " + e.Element.Name + " - LineNumber: " + e.LineNumber + " - LinePosition: " + e.LinePosition;
			this.errorList.Add(message);
		}
		
		//---------
		
		public DateTime LastWriteTime
		{
			// Read from disk on every call; for a missing file File.GetLastWriteTime returns a
			// fixed placeholder time instead of throwing.
			get { return File.GetLastWriteTime(this.FileName); }
		}

    public Boolean Exists
    {
      get { return File.Exists(this.FileName); }
    }

    public DateTime LastKnownWriteTime
    {
      get { return this.lastKnownWriteTime; }
    }
		
		//---------
		
    public void BackupStorage(String backupFileName)
		{
			// Picks a name not yet taken: if backup.xml exists, backup_1.xml is tried, then
			// backup_2.xml and so on until one is free.
			if (File.Exists(backupFileName + ".xml"))
			{
				int cnt = 1;
				String bfn = backupFileName;
				do
				{
					bfn = String.Format("{0}_{1}", backupFileName, cnt++);
				} while (File.Exists(bfn + ".xml"));

				backupFileName = bfn;
			}
			nHancerMain main = nHancerMain.GetInstance();
			main.trace("Creating backup of original " + this.FileName + " to " + backupFileName + ".xml");
			// CreateNew makes the copy throw rather than overwrite if the chosen name appears in
			// the meantime.
			using (FileStream origStream = new FileStream(this.FileName, FileMode.Open, FileAccess.Read))
			using (FileStream backupStream = new FileStream(backupFileName + ".xml", FileMode.CreateNew, FileAccess.Write))
			{
				// The whole file is copied through one buffer sized from its length.
				int length = (int)origStream.Length;
				byte[] buffer = new byte[length];
				
				origStream.Read(buffer, 0, length);
				backupStream.Write(buffer, 0, length);
			}
		}

		//---------

    public Boolean ReadStorage(Boolean hideError)
		{
      // Reset first so every exit path leaves readOk false and xmlRoot null unless deserialization
      // completes.
      this.readOk = false;
			this.xmlRoot = null;
			errorList.Clear();
			
			// Create a new XmlSerializer instance with the type of the storage schema
			XmlSerializer XmlSer = new XmlSerializer(typeof(NVAppsSchema.FILE));
			XmlSer.UnknownAttribute += new XmlAttributeEventHandler(this.Serializer_UnknownAttribute);
			XmlSer.UnknownElement += new XmlElementEventHandler(this.Serializer_UnknownElement);
			
			StreamReader streamReader = null;
			XmlReader reader = null;
			MemoryStream memStream = null;
			StringReader stringReader = null;
			FileStream filestream = null;
			
			try
			{
				if (this.fileService != null)
				{
					byte[] buffer = this.fileService.readMemStream(this.FileName);
					memStream = new MemoryStream(buffer);
				}
				else
				{
					filestream = new FileStream(this.FileName, FileMode.Open, FileAccess.Read);
					byte[] buffer = new byte[filestream.Length];
					filestream.Read(buffer, 0, (int)filestream.Length);
					memStream = new MemoryStream(buffer);
				}
			
  			streamReader = new StreamReader(memStream);
				StringBuilder sb = new StringBuilder(streamReader.ReadToEnd());
				
				// Escapes each '&' that does not begin &amp;, &lt; or &gt;, so 'A&B' becomes
				// 'A&amp;B' (other entities such as &quot; are escaped too); index++ steps past
				// the '&' just handled, so the one inside the inserted &amp; is not revisited.
				int index = 0;
				while (true)
				{
					String txt = sb.ToString();
					index = txt.IndexOf('&', index);
					if (index == -1)
					{
						break;
					}
					if (!(txt.Substring(index, 5).Equals("&amp;")) && !(txt.Substring(index, 4).Equals("&lt;")) && !(txt.Substring(index, 4).Equals("&gt;")))
					{
						sb.Remove(index, 1);
						sb.Insert(index, "&amp;");
					}
					index++;
				}
				
				// Turns every case-sensitive match of value=" into Value=", anywhere in the text
				// including element content, so the serializer sees the capitalized attribute
				// name; existing Value attributes are not matched.
				index = 0;
				while (true)
				{
					String txt = sb.ToString();
					index = txt.IndexOf("value=\"", index);
					if (index == -1)
					{
						break;
					}
					sb.Remove(index, 7);
					sb.Insert(index, "Value=\"");
					index++;
				}
				
				stringReader = new StringReader(sb.ToString());
				
				// Character checking and schema validation are switched off, and comments,
				// processing instructions and whitespace are dropped before the serializer sees
				// the text.
				XmlReaderSettings xmlSettings = new XmlReaderSettings();
				xmlSettings.CheckCharacters = false;
				xmlSettings.ConformanceLevel = ConformanceLevel.Auto;
				xmlSettings.IgnoreComments = true;
				xmlSettings.IgnoreProcessingInstructions = true;
				xmlSettings.IgnoreWhitespace = true;
				xmlSettings.ValidationFlags = XmlSchemaValidationFlags.None;
				
				reader = XmlReader.Create(stringReader, xmlSettings);
				
				this.xmlRoot = XmlSer.Deserialize(reader) as NVAppsSchema.FILE;						

        this.readOk = true;
			}
			catch (FileNotFoundException)
			{
        // A FileNotFoundException ends the read with false and no message, even when hideError is
        // false.
        this.readOk = false;
			}
			catch (Exception ex)
			{
				// Any other failure, including malformed XML, shows a message box unless hideError
				// is set.
				if (!hideError)
				{
					String error = String.Format(nHancer.Texts.XMLReadError, this.FileName, ex.Message);
					MessageBox.Show(error, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
        this.readOk = false;
			}
			finally
			{
				if (filestream != null)
				{
					filestream.Close();
				}
				if (reader != null)
				{
					reader.Close();
				}
				if (streamReader != null)
				{
					streamReader.Close();
				}
				if (memStream != null)
				{
					memStream.Close();
				}
				if (stringReader != null)
				{
					stringReader.Close();
				}
				// Runs after both success and failure, so the watcher treats the current disk
				// state as already known.
				this.lastKnownWriteTime = this.LastWriteTime;
			}

      return this.readOk;
		}
		
		//---------

    public void WriteStorage(Boolean nVFormat)
		{
			// Create a new XmlSerializer instance with the type of the storage schema
			XmlSerializer XmlSer = new XmlSerializer(typeof(NVAppsSchema.FILE));			
			XmlSer.UnknownAttribute += new XmlAttributeEventHandler(this.Serializer_UnknownAttribute);
			XmlSer.UnknownElement += new XmlElementEventHandler(this.Serializer_UnknownElement);				
			FileStream filestream = null;
			XmlTextWriter writer = null;
			MemoryStream memStream = null;
			StreamReader reader = null;
			StreamWriter strWriter = null;
			
			try
			{
				// A memory stream is needed to write the XML document.
				//Somit wird vor dem Schreiben der XML-Datei auf der Festplatte die XML in den Speicher geschrieben. 
				//Dies hat den Vorteil, dass die XML-Daten vorher noch bearbeitet werden koennen. 
				memStream = new MemoryStream();
				
				//Hier erzeugen wir das XMLTextWriter-Objekt. Dabei uebergeben wir dem Konstruktor das Streamobjekt 
				// und den Zeichensatz, in dem die XML-Datei spaeter geschreiben werden soll. 
				// In diesem Fall UTF-8. Der Zeichensatz muss in der Datei auch so angegeben werden.
				writer = new XmlTextWriter(memStream, Encoding.GetEncoding("utf-8"));
				writer.Formatting = Formatting.Indented;
				writer.Indentation = 1;
				writer.IndentChar = '\t';
				
				XmlSer.Serialize(writer, this.xmlRoot);
				
				// In nVFormat mode every &amp; in the serialized text becomes a bare '&', the
				// reverse of the escaping done on read, and the text is re-encoded as UTF-8
				// without a byte order mark.
				if (nVFormat)
				{
					reader = new StreamReader(memStream);
					// Serialize leaves the position at the end, so the stream is rewound before it
					// is read back.
					memStream.Position = 0;
					StringBuilder sb = new StringBuilder(reader.ReadToEnd());
					
					//entferne die doppelte Codierung bei nVidia Profil-Anwendungen.
					sb.Replace("&amp;", "&");

					// The first stream is replaced, so from here memStream holds the rewritten
					// bytes that the write below uses.
					memStream.Close();
					
					memStream = new MemoryStream();
					strWriter = new StreamWriter(memStream, new UTF8NoPreamble());
					strWriter.Write(sb.ToString());
					strWriter.Flush();				
				}
			
				//wir sagen, dass wir gerade das File schreiben an den FileSytstem-Watcher, damit dieser nicht ein File-Changed-Editor-Happening meldet.
				this.ignoreChangedEvent = true;
				
				if (this.fileService != null)
				{
					// GetBuffer returns the whole internal array, so Length limits the write to
					// the bytes actually produced.
					this.fileService.writeMemStream(this.FileName, memStream.GetBuffer(), 0, (int)memStream.Length);
					this.fileService.setFullAccessToFile(this.FileName);
				}
				else
				{
          // FileMode.Create truncates an existing file before the new content is written.
          filestream = new FileStream(this.FileName, FileMode.Create);
          filestream.Write(memStream.GetBuffer(), 0, (int)memStream.Length);
        }					
			}
			catch (Exception ex)
			{
				// Wraps any failure with the file name and the full inner exception text; the
				// finally block still clears ignoreChangedEvent and refreshes lastKnownWriteTime.
				throw new Exception("Write error. Filename: " + this.FileName + "\nReason: " + ex.ToString(), ex);				
			}
			finally
			{
				if (filestream != null)
				{
					filestream.Close();
				}
				if (writer != null)
				{
					writer.Close();
				}
				if (strWriter != null)
				{
					strWriter.Close();
				}
				if (memStream != null)
				{
					memStream.Close();
				}
				
				this.lastKnownWriteTime = this.LastWriteTime;
				
        this.ignoreChangedEvent = false;
			}
		}
		
		//---------

    public ArrayList GetAppSettings()
		{
			ArrayList appSettings = new ArrayList();
			
			// Returns an empty list when nothing was read; profiles with a null or blank Label are
			// skipped.
			if (this.xmlRoot != null && this.xmlRoot.PROFILESET != null && this.xmlRoot.PROFILESET.PROFILE != null)
			{
				foreach (NVAppsSchema.FILEPROFILESETPROFILE pEntry in this.xmlRoot.PROFILESET.PROFILE)
				{
					if (pEntry.Label != null && pEntry.Label.Trim().Length > 0)
					{
						AppData.AppDefinition appdef = new AppData.AppDefinition(pEntry);
						appSettings.Add(appdef);
					}
				}
			}
			return appSettings;
		}

		//---------
		
    public void SetAppSettings(ArrayList appSettings)
		{
			this.SetAppSettings(appSettings, null);
		}
		
		//---------

    public void SetAppSettings(ArrayList appSettings, XMLStorage baseStorage)
		{
			// In the non-extended scheme the file number comes from this storage's loaded root,
			// else from baseStorage, else a fixed default; in the extended scheme it is always
			// that default.
			String fileNumber = null;
			if (!this.ExtendedScheme)
			{
				if (this.xmlRoot != null && this.ReadOk && this.xmlRoot.FILEINFO != null)
				{
					fileNumber = this.xmlRoot.FILEINFO.Number;
				}
				else if (baseStorage != null && baseStorage.ReadOk && baseStorage.xmlRoot != null && baseStorage.xmlRoot.FILEINFO != null)
				{
					fileNumber = baseStorage.xmlRoot.FILEINFO.Number;
				}
				
				if (fileNumber == null)
				{
					fileNumber = "00000000";
				}
			}
			else
			{
				fileNumber = "00000000";
			}
			
			// The whole root is rebuilt, so nothing from the loaded file survives except the
			// carried-over file number and the profiles rebuilt from appSettings.
			this.xmlRoot = new NVAppsSchema.FILE();
			this.xmlRoot.FILEINFO = new NVAppsSchema.FILEINFO();
			this.xmlRoot.FILEINFO.Number = fileNumber;
			// A Version is written only for the extended scheme.
			if (this.ExtendedScheme)
			{
			  this.xmlRoot.FILEINFO.Version = this.DefaultExtendedSchemeVersion.ToString();
			}
			else
			{
				this.xmlRoot.FILEINFO.Version = null;
			}
			
			this.xmlRoot.PROFILESET = new NVAppsSchema.FILEPROFILESET();
			ArrayList xmlProfileSet = new ArrayList();
			
			foreach (AppData.AppDefinition appDef in appSettings)
			{
				// The boolean flags passed to CreateXMLProfileEntry select what each entry holds;
				// in the non-extended scheme a shadowed definition yields two entries and any
				// other yields one, so the array can be longer than appSettings.
				if (this.ExtendedScheme)
				{
					NVAppsSchema.FILEPROFILESETPROFILE xmlProfileEntry = appDef.CreateXMLProfileEntry(this.ExtendedScheme, true, false, true, false, false);
					xmlProfileSet.Add(xmlProfileEntry);
				}
				else
				{
					if (appDef.Shadowed)
					{
						NVAppsSchema.FILEPROFILESETPROFILE xmlProfileEntryBase = appDef.CreateXMLProfileEntry(this.ExtendedScheme, false, true, false, true, false);
						xmlProfileSet.Add(xmlProfileEntryBase);
						NVAppsSchema.FILEPROFILESETPROFILE xmlProfileEntryAPP = appDef.CreateXMLProfileEntry(this.ExtendedScheme, true, false, true, false, true);
						xmlProfileSet.Add(xmlProfileEntryAPP);
					}
					else
					{
						NVAppsSchema.FILEPROFILESETPROFILE xmlProfileEntryBaseAPP = appDef.CreateXMLProfileEntry(this.ExtendedScheme, true, true, false, false, false);
						xmlProfileSet.Add(xmlProfileEntryBaseAPP);
					}
				}
			}
			
			this.xmlRoot.PROFILESET.PROFILE = xmlProfileSet.ToArray(typeof(NVAppsSchema.FILEPROFILESETPROFILE)) as NVAppsSchema.FILEPROFILESETPROFILE[];
		}
		
		//---------
		
		public void ActivateFileWatcher()
		{
			if (this.fileWatcher == null)
			{
				String directory = Path.GetDirectoryName(this.FileName);
				// Mono's watcher filter matches no '\\' (a plain character of our file names there): let '?' stand for it
				String filter = Path.GetFileName(this.FileName).Replace('\\', '?');
				this.fileWatcher = new FileSystemWatcher(directory, filter);
				// Changed events are marshalled to the main window's thread, so the handler runs
				// on the UI thread.
				this.fileWatcher.SynchronizingObject = nHancerMain.GetInstance().MainWindow;
				this.fileWatcher.NotifyFilter = NotifyFilters.LastWrite;
				this.fileWatcher.Changed += new FileSystemEventHandler(this.fileWatcher_Changed);
				this.fileWatcher.EnableRaisingEvents = true;
			}
		}
		
		//---------
		
		private void fileWatcher_Changed(object sender, FileSystemEventArgs e)
		{
      if (!this.ignoreChangedEvent)
      {
        // Acts only when the disk write time differs from the one recorded by the last read or
        // write.
        if (!LastWriteTime.Equals(this.LastKnownWriteTime))
        {
          nHancerMain.Trace("Profile Change handled!!!");
          // Blocks the UI thread for 500 ms before the change is broadcast.
          System.Threading.Thread.Sleep(500);

          nHancerMain.GetInstance().SendXMLRepositoryChangedEvent(this);
        }
      }
    }
    
    //---------
    
    private class UTF8NoPreamble : UTF8Encoding
    {
      /// <summary>
      /// An empty preamble makes the StreamWriter emit no byte order mark.
      /// </summary>
      public override byte[] GetPreamble() { return new byte[] { }; }
    }

    //---------
    
		public String FileName
		{
			get { return this.fileName; }
		}

		//---------
		
		public Boolean ExtendedScheme
		{
			get { return this.extendedScheme; }
		}
		
		//---------

    public Boolean ReadOk
    {
      get { return this.readOk; }
    }

    //---------

    public int DefaultExtendedSchemeVersion
    {
      // Version number that SetAppSettings writes into extended-scheme files.
      get { return 3; }
    }

    //---------

    public int ActualExtendedSchemeVersion
    {
      get
      {
        // Gives 0 when there is no root or version, or when the text does not parse as a short;
        // for example "3" gives 3 and "x" gives 0.
        int version = 0;
				if (this.xmlRoot != null && this.xmlRoot.FILEINFO != null && this.xmlRoot.FILEINFO.Version != null)
				{
				  try
				  {
				    version = short.Parse(this.xmlRoot.FILEINFO.Version);
				  }
				  catch (Exception)
				  {
				    version = 0;
				  }
				}
				else
				{
					return (0);
				}
				
        return version;
      }
    }
    
    //---------

    public List<string> ErrorList
    {
      // Returns the live list rather than a copy, so its contents change with the next read or
      // write.
      get { return this.errorList; }
    }
	}
}
