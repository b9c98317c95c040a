using System.Xml;

namespace TELVEVIO.CCW.MSP.PackageToolBase
{
    /// <summary>
    /// Finds nodes and values in an XML file.
    /// </summary>
    public interface IMSPXMLFileNodeManager
    {
        /// <summary>
        /// Gets the descendants of a node that have the given name.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="name">The node name.</param>
        /// <returns>The descendants, in document order.</returns>
        XmlNodeList GetNodeListByNodeName(XmlNode node, string name);

        /// <summary>
        /// Gets the first child of a node that has the given name.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="name">The child name.</param>
        /// <returns>The child, or null when there is none.</returns>
        XmlNode GetChildNodeByName(XmlNode node, string name);

        /// <summary>
        /// Gets the text of the first child of a node that has the given name.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="name">The child name.</param>
        /// <returns>The child's text, or null when there is no such child.</returns>
        string GetChildValueByName(XmlNode node, string name);

        /// <summary>
        /// Gets the value of an attribute of a node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="name">The attribute name.</param>
        /// <returns>The attribute's value, or null when there is no such attribute.</returns>
        string GetAttributeValue(XmlNode node, string name);
    }
}
