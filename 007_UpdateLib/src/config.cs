/*
 * XML-serializable shapes for a config document: a NewDataSet root holding repeated config
 * elements. Each config carries five public string fields, which XmlSerializer maps to child
 * elements of the same names.
 */
using System.Xml.Serialization;


[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/config.xsd")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/config.xsd", IsNullable=false)]
public partial class config {
    
    public string idgrupy;
    
    public string idklienta;
    
    public string execname;
    
    public string servicename;
    
    public string webservice;
}

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/config.xsd")]
[System.Xml.Serialization.XmlRootAttribute("NewDataSet", Namespace="http://tempuri.org/config.xsd", IsNullable=false)]
public partial class NewDataSet1 {
    
    [System.Xml.Serialization.XmlElementAttribute("config")]
    public config[] Items;
}
