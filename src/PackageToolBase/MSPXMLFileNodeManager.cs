using System.Xml;

namespace TELVEVIO.CCW.MSP.PackageToolBase
{
    /// <summary>
    /// Finds nodes and values in an XML file by their names.
    /// </summary>
    public class MSPXMLFileNodeManager : IMSPXMLFileNodeManager
    {
        /// <summary>
        /// Gets the descendants of a node that have the given name.
        /// </summary>
        /// <param name="node">The element.</param>
        /// <param name="name">The node name.</param>
        /// <returns>The descendants, in document order.</returns>
        public XmlNodeList GetNodeListByNodeName(XmlNode node, string name)
        {
            return ((XmlElement)node).GetElementsByTagName(name);
        }

        /// <summary>
        /// Gets the first child of a node that has the given name.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="name">The child name.</param>
        /// <returns>The child, or null when there is none.</returns>
        public XmlNode GetChildNodeByName(XmlNode node, string name)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.Name == name)
                {
                    return child;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the text of the first child of a node that has the given name.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="name">The child name.</param>
        /// <returns>The child's text, or null when there is no such child.</returns>
        public string GetChildValueByName(XmlNode node, string name)
        {
            XmlNode child = GetChildNodeByName(node, name);
            return child == null ? null : child.InnerText;
        }

        /// <summary>
        /// Gets the value of an attribute of a node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="name">The attribute name.</param>
        /// <returns>The attribute's value, or null when there is no such attribute.</returns>
        public string GetAttributeValue(XmlNode node, string name)
        {
            XmlNode attribute = node.Attributes == null ? null : node.Attributes.GetNamedItem(name);
            return attribute == null ? null : attribute.Value;
        }
    }
}
