/*
 * Reads and writes a deployment description, a Program tree of tasks holding files and items, in
 * an XML file named Deploy.xml inside a given folder. The descriptor holds one Program object.
 * DeSerialize loads it from disk, the Program property exposes or replaces it, and Serialize
 * writes it back over the existing file. Both methods report failure by returning false instead of
 * throwing. The remaining classes define the XML shape that XmlSerializer maps onto these objects.
 */
using System.IO;
using System.Xml.Serialization;

namespace UpdateLib {
	public class Descriptor: IUpdateLib.IDescriptor {
        private Program ds = null;
		private string path = null;
		
		public Descriptor(string filePath) {
			// Plain string concatenation, so the folder must end with a separator: @"C:\app\"
			// gives @"C:\app\Deploy.xml", and "" gives a path relative to the current directory.
			path = filePath+"Deploy.xml";
		}

		public Descriptor() : this("") {}

		/// <summary>
		/// On any failure the previously loaded Program is kept and false is returned.
		/// </summary>
		public bool DeSerialize() {
			try {
				XmlSerializer srl = new XmlSerializer(typeof(Program));
				FileStream fs = new FileStream(path,FileMode.Open);
				ds = (Program) srl.Deserialize(fs);
				fs.Close();
				return true;
			}
			catch {
				return false;
			}
		}

		public Program Program {
			get{return ds;}
			set{ds = value;}
		}

		public bool Serialize() {
			try {
				XmlSerializer srl = new XmlSerializer(typeof(Program));
				// FileMode.Truncate needs the file to exist already, so saving before any
				// Deploy.xml is present returns false.
				FileStream fs = new FileStream(path,FileMode.Truncate);
				srl.Serialize(fs,ds);
				fs.Close();
				return true;
			}
			catch {
				return false;
			}
		}
	}

    /// <summary>
    /// Root wrapper that allows several Program elements side by side in one document.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class NewDataSet {
        
        [System.Xml.Serialization.XmlElementAttribute("Program")]
        public Program[] Items;
    }

    /// <summary>
    /// The version is split into three string attributes and is not parsed as numbers.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Program {
        
        /// <summary>
        /// Tasks are wrapped in a Tasks element, with one Task child for each entry.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Task", typeof(ProgramTasksTask), Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProgramTasksTask[] Tasks;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MajorVersion;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MinorVersion;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BuildNumber;
    }

    public class ProgramTasksTask {
        
        /// <summary>
        /// File and Item elements repeat directly under Task, with no wrapper element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("File", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProgramTasksTaskFile[] File;
        
        [System.Xml.Serialization.XmlElementAttribute("Item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProgramTasksTaskItem[] Item;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Status;
    }

    public class ProgramTasksTaskFile {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Source;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MajorVersion;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MinorVersion;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BuildNumber;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Status;
    }

    /// <summary>
    /// Each Item carries a path, a value name and its data as plain string attributes.
    /// </summary>
    public class ProgramTasksTaskItem {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Path;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ValueName;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ValueData;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Status;
    }
}
