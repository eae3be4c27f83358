/*
 * XML-serialisable shape of config.xml, read and written by Config when From is 0. Element names
 * follow the field names, and the root must use the config.xsd namespace declared below.
 */
using System.Xml.Serialization;

[XmlRoot(Namespace = "http://tempuri.org/config.xsd", IsNullable = false)]
[XmlType(Namespace = "http://tempuri.org/config.xsd")]
public class config {
    public string idgrupy;
    public string idklienta;
    public string execname;
    public string servicename;
    public string webservice;
}

[XmlRoot("NewDataSet", Namespace = "http://tempuri.org/config.xsd", IsNullable = false)]
[XmlType(Namespace = "http://tempuri.org/config.xsd")]
public class NewDataSet1 {
    [XmlElement("config")]
    public config[] Items;
}
