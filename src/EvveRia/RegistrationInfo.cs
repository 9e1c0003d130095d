/*
 * Holds six settings as child elements of a small XML document and stores them in one fixed file,
 * with every byte XOR-ed with 0xFF on both write and read so the same step restores the text.
 * load() must run before any property or save(), because load() is the only place doc is created.
 * When the file does not exist, load() starts from a default record whose numbers are -1 and whose
 * flag is false. The properties read and write children by position 0 to 5, not by tag name, so
 * the order of elements in the record matters.
 */
namespace EvveRia {
    
    using System;
    using System.IO;
    using System.Xml;
    using System.Text;
    using System.Reflection;

	public class RegistrationInfo {
		private byte[] data;
		private XmlDocument doc;
		/// <summary>
		/// A fixed path used by both load() and save().
		/// </summary>
		private string sFileName = "\\Windows\\ss";

		public RegistrationInfo() {
		}

		public String getCurDir(){
			return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		}

		public void load() {
			doc = new XmlDocument();
			doc.XmlResolver = null;
			string dataStr;
			try {
				FileStream f = new FileStream( sFileName, FileMode.Open, FileAccess.Read );
				data = new byte[f.Length];
				f.Read(data,0,(int) f.Length);
				// XOR with 0xFF flips every bit, and save() applies the same step, so each byte
				// comes back: 0x41 becomes 0xBE and 0xBE becomes 0x41.
				for (int i = 0; i < data.Length; i++) {
					data[i] = (byte) (data[i] ^ 0xFF); 
				}
				dataStr = new ASCIIEncoding().GetString( data, 0, data.Length );
				f.Close();		
			} catch (FileNotFoundException) {
			  // Only a missing file falls back to these defaults; other read errors, and malformed
			  // text passed to LoadXml below, go to the caller.
			  dataStr = "<R><U>-1</U><E>-1</E><A>-1</A><B>-1</B><C>-1</C><I>false</I></R>";
			}		
			doc.LoadXml(dataStr);
		}

		public void save() {
			// Writes only the root element, so no XML declaration is kept, and FileMode.Create
			// replaces the whole file.
			string dataStr = doc.DocumentElement.OuterXml;
			data = new ASCIIEncoding().GetBytes(dataStr);
			for (int i = 0; i < data.Length; i++) {
				data[i] = (byte) (data[i] ^ 0xFF); 
			}
			FileStream f = new FileStream( sFileName, FileMode.Create, FileAccess.Write );
			f.Write(data,0,data.Length);
			f.Close();		
		}

		public long UsageTime {
			get {
				// Parse throws if the element text is not a whole number.
				return Int64.Parse(doc.DocumentElement.ChildNodes[0].InnerText);
			}
			set {
				doc.DocumentElement.ChildNodes[0].InnerText = Convert.ToString(value);
			}
		}

		public long ExpiryTime {
			get {
				return Int64.Parse(doc.DocumentElement.ChildNodes[1].InnerText);
			}
			set {
				doc.DocumentElement.ChildNodes[1].InnerText = Convert.ToString(value);
			}
		}

		public int AppVersion {
			get {
				return Int32.Parse(doc.DocumentElement.ChildNodes[2].InnerText);
			}
			set {
				doc.DocumentElement.ChildNodes[2].InnerText = Convert.ToString(value);
			}
		}

		public int AppStatus {
			get {
				return Int32.Parse(doc.DocumentElement.ChildNodes[3].InnerText);
			}
			set {
				doc.DocumentElement.ChildNodes[3].InnerText = Convert.ToString(value);
			}
		}

		public string RegistrationCode {
			get {
				return doc.DocumentElement.ChildNodes[4].InnerText;
			}
			set {
				doc.DocumentElement.ChildNodes[4].InnerText = value;
			}
		}

		public bool IsRegistered {
			get {
				return Boolean.Parse(doc.DocumentElement.ChildNodes[5].InnerText);
			}
			set {
				doc.DocumentElement.ChildNodes[5].InnerText = Convert.ToString(value);
			}
		}
	}
}
