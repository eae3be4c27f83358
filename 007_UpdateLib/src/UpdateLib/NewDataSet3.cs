/*
 * XML root wrapper that deserializes repeated "info" elements into Items.
 */
namespace UpdateLib
{
  [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
  public class NewDataSet3 {
    [System.Xml.Serialization.XmlElementAttribute("info")]
    public info[] Items;
  }
}
